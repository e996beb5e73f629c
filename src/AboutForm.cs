using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// Shows the unit's version block (model, serial numbers, firmware and contacts) as a
    /// two-column table, and hands the firmware versions to main_parent for the other forms.
    /// </summary>
    public class AboutForm : Form
    {
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;

        private const int MAX_WAIT_ENTER_LOCK_MS = 500;
        private const int ROW_HEIGHT = 24;

        /// <summary>
        /// The block arrives on the network thread and is shown on the UI thread, so every access
        /// to data goes through lockData.
        /// </summary>
        private ReaderWriterLockSlim lockData = new ReaderWriterLockSlim();
        private AboutData data = new AboutData();
        private TableBuilder tableBuilder = new TableBuilder(ROW_HEIGHT);

        public const int file_id = Utility.ABOUT_FILE_ID;

        /// <summary>
        /// Set by main_parent when the block is invalidated and cleared when a new one has been
        /// parsed; timerTick_Tick refreshes the table and the versions only while it is false.
        /// </summary>
        public bool changed = true;

        public AboutForm()
        {
            InitializeComponent();
            resetForm();
        }

        /// <summary>
        /// Clears the data and shows the "Not Updated" placeholder. False on a lock timeout.
        /// </summary>
        public bool resetForm()
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                data.resetToDefault();
                return tableBuilder.updateForm(tableLayoutPanel, data.buildString());
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        public bool getUpdateFlag()
        {
            // A lock timeout also returns false, so the block is then requested again.
            if (!lockData.TryEnterReadLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                return data.updated;
            }
            finally
            {
                lockData.ExitReadLock();
            }
        }

        public bool setUpdateFlag(bool updated)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                data.updated = updated;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
            return true;
        }

        /// <summary>
        /// The firmware version (line 0) and the HF and LF sounder firmware (lines 11 and 12, from
        /// 3.1.14 on). All three are empty before a block has been parsed or on a lock timeout.
        /// </summary>
        public void getVersions(out string software, out string es1, out string es2)
        {
            software = es1 = es2 = string.Empty;
            if (!lockData.TryEnterReadLock(MAX_WAIT_ENTER_LOCK_MS)) { return; }
            try
            {
                software = data.firmware_version;
                es1 = data.ES1_firmware;
                es2 = data.ES2_firmware;
            }
            finally
            {
                lockData.ExitReadLock();
            }
        }

        /// <summary>
        /// Parses the version block. Any other id returns false without touching data.
        /// </summary>
        public bool updateSettingsFromFile(byte id, string file)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                if (id != file_id) { return false; }
                data.updateValues(file);
                return data.updated;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// Fills the table from data; before a block has been parsed it shows the placeholder.
        /// </summary>
        public bool updateGUIFromSettings(int id)
        {
            if (id != file_id) { return false; }
            if (!lockData.TryEnterReadLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                // As in GpsForm, a refresh sets changed again, so main_parent redraws the table
                // and hands the versions on once per received block, not on every tick.
                changed = true;
                return tableBuilder.updateForm(tableLayoutPanel, data.buildString());
            }
            finally
            {
                lockData.ExitReadLock();
            }
        }

        /// <summary>
        /// Closing only hides the window; main_parent keeps this instance and shows it again.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            // Sized to its rows, so the last row is not stretched; the form scrolls instead.
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(8);
            this.tableLayoutPanel.RowCount = 0;
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(480, 400);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "AboutForm";
            this.Text = "ABOUT";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
