/*
 * Lets the user enter the unit's IP address and command port in a modal dialog, preset by
 * initializeSettings. OK checks both fields before it closes the dialog, while Cancel or Escape
 * closes it through buttonCancel's DialogResult and leaves networkIP and networkPort unchanged.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// Modal dialog for the unit's IP address and command port. After OK, networkIP and
    /// networkPort hold what was entered; Cancel leaves them as preset.
    /// </summary>
    public class connection : Form
    {
        #region variables
        public string networkIP;
        public int networkPort;

        private Label labelIP;
        private Label labelPort;
        private TextBox textBoxIP;
        private TextBox textBoxPort;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        #region constructor
        public connection()
        {
            InitializeComponent();
        }
        #endregion

        #region initializeSettings
        /// <summary>
        /// Presets the fields, and the results, with the saved address and port.
        /// </summary>
        public void initializeSettings(string ip, int port)
        {
            // The results are set here too, so a cancelled dialog hands back the saved values.
            networkIP = ip;
            networkPort = port;
            textBoxIP.Text = ip;
            textBoxPort.Text = port.ToString();
        }
        #endregion

        #region buttonOK_Click
        /// <summary>
        /// The dialog closes only on an address IPAddress can read and a port from 1 to 65535;
        /// otherwise the field at fault is selected and the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            IPAddress address;
            int port;

            if (!IPAddress.TryParse(textBoxIP.Text.Trim(), out address))
            {
                textBoxIP.Focus();
                textBoxIP.SelectAll();
                return;
            }

            // Port 0 and anything above IPEndPoint.MaxPort (65535) are refused, as is non-numeric
            // text.
            if (!int.TryParse(textBoxPort.Text.Trim(), out port) || port < 1 || port > IPEndPoint.MaxPort)
            {
                textBoxPort.Focus();
                textBoxPort.SelectAll();
                return;
            }

            networkIP = textBoxIP.Text.Trim();
            networkPort = port;
            // Setting DialogResult closes the modal dialog and returns OK to ShowDialog.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.labelIP = new Label();
            this.labelPort = new Label();
            this.textBoxIP = new TextBox();
            this.textBoxPort = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(12, 18);
            this.labelIP.Name = "labelIP";
            this.labelIP.Text = "IP address:";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(110, 15);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(160, 21);
            this.textBoxIP.TabIndex = 0;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(12, 50);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Command port:";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(110, 47);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(70, 21);
            this.textBoxPort.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(110, 85);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(195, 85);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // connection
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(286, 124);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.textBoxIP);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "connection";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
