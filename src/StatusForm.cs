using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// Shows the unit's diagnostics (voltages, temperatures, charge) as a two-column table.
    /// main_parent asks for a new block while the window is open and redraws it in between.
    /// </summary>
    public class StatusForm : Form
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
        private StatusData data = new StatusData();
        private TableBuilder tableBuilder = new TableBuilder(ROW_HEIGHT);

        public const int file_id = Utility.STATUS_FILE_ID;

        /// <summary>
        /// The id timerTick_Tick requests the home screen with.
        /// </summary>
        public const byte HOME_SCREEN_REQUEST = Utility.HOME_SCREEN_REPLY;

        /// <summary>
        /// Set by main_parent when the block is invalidated and cleared when a new one has been
        /// parsed.
        /// </summary>
        public bool changed = true;

        public StatusForm()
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
        /// Parses the diagnostics block. Any other id returns false without touching data.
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
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(8);
            this.tableLayoutPanel.RowCount = 0;
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // StatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(400, 260);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "StatusForm";
            this.Text = "DIAGNOSTICS";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
