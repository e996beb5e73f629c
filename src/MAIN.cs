/*
 * Displays the unit's home-screen state and turns button presses into a one-byte pending command.
 * labelReportText copies the HomeScreenData values into their labels and derives isRTOut and the
 * button images from the logging state text. The buttons and turn_off only overwrite cmd, so a
 * later press replaces a command not yet acknowledged. The state methods recolour one label,
 * viewer mode switches the whole button panel off or on, and a close is always turned into a hide.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// The home screen, an MDI child shown at start. It shows HomeScreenData, the versions and the
    /// link state, and queues the logging and shutdown commands that main_parent.timerTick_Tick
    /// sends on every tick until the unit answers with Ack; after a Nack it is sent again.
    /// </summary>
    public class MAIN : Form
    {
        #region variables
        /// <summary>
        /// Set by main_parent when the unit answers Ack or Nack; cmd is the queued command (0 for
        /// none), sent again on every tick until acknowledged.
        /// </summary>
        public bool ack = false;
        public bool nack = false;
        /// <summary>
        /// Holds one command only: pressing REC and then STOP before an Ack leaves only
        /// LOGGING_STOP queued.
        /// </summary>
        public byte cmd = 0;

        /// <summary>
        /// True while the unit reports logging or paused logging; the Off button refuses shutdown
        /// then.
        /// </summary>
        public bool isRTOut = false;

        private Label labelState;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelLogging;
        private Label labelRTOut;
        private Label labelPosQuality;
        private Label labelTime;
        private Label labelEasting;
        private Label labelNorthing;
        private Label labelDepthA;
        private Label labelDepthB;
        private Label labelBattery;
        private Label labelDepthACaption;
        private Label labelDepthBCaption;
        private Label labelMessages;
        private FlowLayoutPanel panelButtons;
        private Button buttonREC;
        private Button buttonPAUSE;
        private Button buttonSTOP;
        private Label labelVersion;
        private Label labelReport;
        #endregion

        #region constructor
        public MAIN()
        {
            InitializeComponent();
            // Fills every label from the current HomeScreenData and sets the first button images
            // and isRTOut, with an empty report line.
            labelReportText("");
        }
        #endregion

        #region labelReportText
        /// <summary>
        /// Shows text as the report line and refreshes the home-screen values. The logging
        /// button of the reported state shows its _g image.
        /// </summary>
        public void labelReportText(string text)
        {
            labelReport.Text = text;

            labelLogging.Text = HomeScreenData.loggingState;
            labelRTOut.Text = HomeScreenData.rtoutputState;
            labelPosQuality.Text = HomeScreenData.posQuality;
            labelTime.Text = HomeScreenData.time;
            labelEasting.Text = HomeScreenData.easting;
            labelNorthing.Text = HomeScreenData.northing;
            // A depthPrefix of "m" gives captions like "Depth A (m):"; an empty prefix gives plain
            // "Depth A:".
            string prefix = HomeScreenData.depthPrefix == "" ? "" : " (" + HomeScreenData.depthPrefix + ")";
            labelDepthACaption.Text = "Depth A" + prefix + ":";
            labelDepthBCaption.Text = "Depth B" + prefix + ":";
            labelDepthA.Text = HomeScreenData.depthA;
            labelDepthB.Text = HomeScreenData.depthB;
            labelBattery.Text = HomeScreenData.battery;
            labelMessages.Text = HomeScreenData.strMessages;

            // The comparisons are exact and case-sensitive, so any loggingState other than
            // "LOGGING" or "PAUSE" counts as neither, which sets isRTOut false.
            bool logging = HomeScreenData.loggingState == "LOGGING";
            bool paused = HomeScreenData.loggingState == "PAUSE";
            isRTOut = logging || paused;

            buttonREC.Image = logging ? Properties.Resources.REC_g : Properties.Resources.REC_b;
            buttonPAUSE.Image = paused ? Properties.Resources.pause_g : Properties.Resources.pause_b;
            // STOP reverses the rule of the other two buttons: it shows stop_g only when the state
            // is neither logging nor paused.
            buttonSTOP.Image = isRTOut ? Properties.Resources.stop_b : Properties.Resources.stop_g;
        }
        #endregion

        #region setVersion
        public void setVersion(string software, string es1, string es2)
        {
            // For example, setVersion("1.2", "A", "B") shows "Software 1.2   ES1 A   ES2 B".
            labelVersion.Text = String.Format("Software {0}   ES1 {1}   ES2 {2}", software, es1, es2);
        }
        #endregion

        #region link state
        /// <summary>
        /// One: the settings were received. Two: the unit is alive (its time advances). Three: the
        /// link is lost. The blank images cannot show it, so a coloured label does.
        /// </summary>
        public void pictureBoxStateOne()
        {
            setState(Color.Gold, "Settings received");
        }

        public void pictureBoxStateTwo()
        {
            setState(Color.LimeGreen, "Unit alive");
        }

        public void pictureboxstateThree()
        {
            setState(Color.Red, "Link lost");
        }

        /// <summary>
        /// Only the colour and text change. The grey "Not connected" look set in
        /// InitializeComponent is never restored by these methods.
        /// </summary>
        private void setState(Color color, string text)
        {
            labelState.BackColor = color;
            labelState.Text = text;
        }
        #endregion

        #region commands
        private void buttonREC_Click(object sender, EventArgs e)
        {
            // The logging buttons queue their command whatever the reported state is; none of them
            // checks isRTOut.
            cmd = Utility.LOGGING_START;
        }

        private void buttonPAUSE_Click(object sender, EventArgs e)
        {
            cmd = Utility.LOGGING_PAUSE;
        }

        private void buttonSTOP_Click(object sender, EventArgs e)
        {
            cmd = Utility.LOGGING_STOP;
        }

        public void turn_off()
        {
            // turn_off does not consult isRTOut itself, so it queues SHUTDOWN even while logging.
            cmd = Utility.SHUTDOWN;
        }
        #endregion

        #region viewer mode
        /// <summary>
        /// Viewer mode sends nothing, so the command buttons are off while it lasts.
        /// </summary>
        public void viewerModeEnable()
        {
            // Disabling the panel disables all three buttons inside it. cmd is not cleared, so a
            // command queued before viewer mode stays set.
            panelButtons.Enabled = false;
        }

        public void viewerModeDisable()
        {
            panelButtons.Enabled = true;
        }
        #endregion

        #region Form_FormClosing
        /// <summary>
        /// Closing only hides the form, as the settings windows do; main_parent keeps using it.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelled for every CloseReason, unlike a close that checks for UserClosing, so the
            // form object and its fields outlive each close.
            e.Cancel = true;
            Visible = false;
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Puts the caption in column 0 and a new bold value label in column 1 of the row, and
        /// returns the value label so the caller can keep a field for it.
        /// </summary>
        private Label addRow(Label caption, int row)
        {
            Label value = new Label();
            value.AutoSize = true;
            value.Anchor = AnchorStyles.Left;
            value.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.tableLayoutPanel.Controls.Add(caption, 0, row);
            this.tableLayoutPanel.Controls.Add(value, 1, row);
            return value;
        }

        private Label captionLabel(string caption)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            return label;
        }

        /// <summary>
        /// Buttons are built with their _b images; labelReportText swaps them to the _g variant
        /// when their state is reported.
        /// </summary>
        private Button commandButton(string text, Image image, EventHandler click)
        {
            Button button = new Button();
            button.Image = image;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.Size = new Size(120, 48);
            button.Text = text;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Builds a two-column table of nine fixed 26-pixel rows. The two Depth caption labels are
        /// kept in fields so labelReportText can rewrite them with the depth prefix.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelState = new Label();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panelButtons = new FlowLayoutPanel();
            this.labelMessages = new Label();
            this.labelVersion = new Label();
            this.labelReport = new Label();
            this.tableLayoutPanel.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelState
            // 
            this.labelState.BackColor = Color.Gray;
            this.labelState.Dock = DockStyle.Top;
            this.labelState.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(400, 32);
            this.labelState.Text = "Not connected";
            this.labelState.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(8, 4, 8, 4);
            this.tableLayoutPanel.RowCount = 9;
            for (int i = 0; i < 9; i++)
                this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.Size = new Size(400, 244);
            this.labelLogging = addRow(captionLabel("Logging:"), 0);
            this.labelRTOut = addRow(captionLabel("RT output:"), 1);
            this.labelPosQuality = addRow(captionLabel("Position quality:"), 2);
            this.labelTime = addRow(captionLabel("Time:"), 3);
            this.labelEasting = addRow(captionLabel("Easting:"), 4);
            this.labelNorthing = addRow(captionLabel("Northing:"), 5);
            this.labelDepthACaption = captionLabel("Depth A:");
            this.labelDepthBCaption = captionLabel("Depth B:");
            this.labelDepthA = addRow(this.labelDepthACaption, 6);
            this.labelDepthB = addRow(this.labelDepthBCaption, 7);
            this.labelBattery = addRow(captionLabel("Battery:"), 8);
            // 
            // labelMessages
            // 
            this.labelMessages.Dock = DockStyle.Top;
            this.labelMessages.Name = "labelMessages";
            this.labelMessages.Padding = new Padding(12, 0, 8, 0);
            this.labelMessages.Size = new Size(400, 40);
            // 
            // panelButtons
            // 
            this.buttonREC = commandButton("REC", Properties.Resources.REC_b, this.buttonREC_Click);
            this.buttonPAUSE = commandButton("PAUSE", Properties.Resources.pause_b, this.buttonPAUSE_Click);
            this.buttonSTOP = commandButton("STOP", Properties.Resources.stop_b, this.buttonSTOP_Click);
            this.panelButtons.Controls.Add(this.buttonREC);
            this.panelButtons.Controls.Add(this.buttonPAUSE);
            this.panelButtons.Controls.Add(this.buttonSTOP);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new Padding(8, 4, 8, 4);
            this.panelButtons.Size = new Size(400, 62);
            // 
            // labelVersion
            // 
            this.labelVersion.Dock = DockStyle.Bottom;
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Padding = new Padding(12, 0, 8, 0);
            this.labelVersion.Size = new Size(400, 22);
            // 
            // labelReport
            // 
            this.labelReport.Dock = DockStyle.Bottom;
            this.labelReport.ForeColor = Color.Red;
            this.labelReport.Name = "labelReport";
            this.labelReport.Padding = new Padding(12, 0, 8, 0);
            this.labelReport.Size = new Size(400, 22);
            // 
            // MAIN
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(400, 444);
            // Docked controls are laid out from the last added, so the top ones go in reverse.
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelMessages);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.labelReport);
            this.Controls.Add(this.labelVersion);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MAIN";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "HOME";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
