using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// Raw GNSS console: saves the TCP stream from the GNSS receiver's raw port into a file chosen
    /// when the window is opened, and shows the reader's status and the bytes saved.
    /// </summary>
    public class ConsoleRawForm : Form
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelAddressName;
        private Label labelAddress;
        private Label labelFileName;
        private Label labelFile;
        private Label labelStatusName;
        private Label labelStatus;
        private Label labelSizeName;
        private Label labelSize;

        /// <summary>
        /// The reader ends within its 5 s connect and receive timeouts once asked to stop.
        /// </summary>
        private const int MAX_WAIT_READER_STOP_MS = 6000;

        #region constructor
        /// <summary>
        /// The reader raises its static events without a null check, so the handlers are attached
        /// once here, before init can start it.
        /// </summary>
        public ConsoleRawForm()
        {
            InitializeComponent();
            ThreadRawReader.msg_async += new MessageHandler(onReaderStatus);
            ThreadRawReader.len_async += new LenHandler(onSavedLength);
        }
        #endregion

        #region init, stop, CleanUp
        /// <summary>
        /// Asks for the file to save into and starts the reader on the GNSS address and raw port.
        /// Without a file nothing is started.
        /// </summary>
        public void init(string ip, int port)
        {
            labelAddress.Text = ip + ":" + port;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = "Save raw GNSS data to";
                dialog.Filter = "Raw data (*.bin)|*.bin|All files (*.*)|*.*";
                dialog.FileName = "raw_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bin";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    startSaving(dialog.FileName, ip, port);
                }
                else
                {
                    labelFile.Text = "-";
                    labelStatus.Text = "Not saving";
                }
            }
        }

        /// <summary>
        /// The reader ignores start while a previous run has not ended, so that run is stopped and
        /// waited for first. The reader appends to path.
        /// </summary>
        private void startSaving(string path, string ip, int port)
        {
            ThreadRawReader.stop();
            DateTime end = DateTime.Now.AddMilliseconds(MAX_WAIT_READER_STOP_MS);
            while (!ThreadRawReader.Stopped && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            labelAddress.Text = ip + ":" + port;
            labelFile.Text = path;
            labelSize.Text = "0 bytes";
            labelStatus.Text = "Starting";
            ThreadRawReader.start(path, ip, port);
        }

        public void stop()
        {
            ThreadRawReader.stop();
        }

        public void CleanUp()
        {
            ThreadRawReader.stop();
        }
        #endregion

        #region reader events
        /// <summary>
        /// The reader's events arrive on its own thread and are passed to the UI thread. Nothing is
        /// shown before the window has a handle or after it is disposed.
        /// </summary>
        private void runOnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }

        private void onReaderStatus(string message)
        {
            runOnUi(() => labelStatus.Text = message);
        }

        private void onSavedLength(long len)
        {
            runOnUi(() => labelSize.Text = len + " bytes");
        }
        #endregion

        #region closing
        /// <summary>
        /// Closing hides the window and stops the saving, as the RAW button does; the RAW button
        /// shows it again and init starts a new saving run.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
            stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelAddressName = new Label();
            this.labelAddress = new Label();
            this.labelFileName = new Label();
            this.labelFile = new Label();
            this.labelStatusName = new Label();
            this.labelStatus = new Label();
            this.labelSizeName = new Label();
            this.labelSize = new Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelAddressName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelAddress, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelFileName, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelFile, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelStatusName, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelStatus, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelSizeName, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelSize, 1, 3);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            // 
            // labelAddressName
            // 
            this.labelAddressName.Anchor = AnchorStyles.Left;
            this.labelAddressName.AutoSize = true;
            this.labelAddressName.Name = "labelAddressName";
            this.labelAddressName.Text = "GNSS address";
            // 
            // labelAddress
            // 
            this.labelAddress.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelAddress.AutoEllipsis = true;
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Text = "-";
            // 
            // labelFileName
            // 
            this.labelFileName.Anchor = AnchorStyles.Left;
            this.labelFileName.AutoSize = true;
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Text = "File";
            // 
            // labelFile
            // 
            this.labelFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelFile.AutoEllipsis = true;
            this.labelFile.Name = "labelFile";
            this.labelFile.Text = "-";
            // 
            // labelStatusName
            // 
            this.labelStatusName.Anchor = AnchorStyles.Left;
            this.labelStatusName.AutoSize = true;
            this.labelStatusName.Name = "labelStatusName";
            this.labelStatusName.Text = "Status";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Not saving";
            // 
            // labelSizeName
            // 
            this.labelSizeName.Anchor = AnchorStyles.Left;
            this.labelSizeName.AutoSize = true;
            this.labelSizeName.Name = "labelSizeName";
            this.labelSizeName.Text = "Saved";
            // 
            // labelSize
            // 
            this.labelSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelSize.Name = "labelSize";
            this.labelSize.Text = "0 bytes";
            // 
            // ConsoleRawForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(480, 124);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 160);
            this.Name = "ConsoleRawForm";
            this.Text = "Raw GNSS console";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
