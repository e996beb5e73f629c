using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// The display settings window: position format and the speed, distance and temperature units
    /// of the unit's screen, the four values DisplayData parses. main_parent creates it once, fills
    /// it from the polled display block and shows or raises it from the toolbar.
    /// </summary>
    public class DisplayForm : Form
    {
        #region variables
        /// <summary>
        /// The old display settings id; the new one (from 3.2.0) is FILE_ID_NEW.
        /// </summary>
        public const int file_id = 99;
        private const int FILE_ID_NEW = 227;

        private const int MAX_WAIT_ENTER_LOCK_MS = 500;

        /// <summary>
        /// Starts true, so no refresh from incoming settings happens until updataDataToRegisters,
        /// Apply or Cancel clears it; a refresh sets it again, so edits are never overwritten.
        /// </summary>
        public bool changed = true;

        private bool messageBoxBeginDisplayed;
        private string softwareVersion = string.Empty;

        private ReaderWriterLockSlim lockData = new ReaderWriterLockSlim();
        /// <summary>
        /// All access to data goes through lockData.
        /// </summary>
        private DisplayData data = new DisplayData();
        private byte[] dataToSend = new byte[1026];
        private List<string> rangeErrList = new List<string>();

        private TableLayoutPanel tableLayoutPanel;
        private Panel panelButtons;
        private Button buttonApply;
        private Button buttonCancel;
        private ComboBox comboBoxPosFormat;
        private ComboBox comboBoxSpeedUnit;
        private ComboBox comboBoxDistUnit;
        private ComboBox comboBoxTempUnit;
        /// <summary>
        /// The controls in the order of DisplayData's error list: one entry per parsed value.
        /// </summary>
        private Control[] errControls;
        #endregion

        public DisplayForm()
        {
            InitializeComponent();
            resetForm();
        }

        private void MessageBox_Show(string msg)
        {
            // MessageBox.Show pumps messages, so a second call could arrive while one is open; it
            // is dropped instead of stacking boxes.
            if (messageBoxBeginDisplayed) { return; }
            messageBoxBeginDisplayed = true;
            MessageBox.Show(msg);
            messageBoxBeginDisplayed = false;
        }

        /// <summary>
        /// Apply is enabled only from 3.2.0 on, as in GpsForm; edits are marked only then.
        /// </summary>
        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
            data.setVersion(s_ver);
            buttonApply.Enabled = Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0");
        }

        #region flags
        public bool resetForm()
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                data.resetToDefault();
                initForm();
                clearColor();
                clearErrorColor();
                // Nothing can be edited before settings have been received.
                tableLayoutPanel.Enabled = false;
                buttonCancel.Enabled = false;
                return true;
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
                return true;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }
        #endregion

        #region settings to and from the controls
        /// <summary>
        /// Called from the link thread with a received display block. An out-of-range value is
        /// replaced by the first entry of its list and reported in rangeErrList (Parser), which
        /// colours its control red on the next refresh.
        /// </summary>
        public bool updateSettingsFromFile(byte id, string text)
        {
            if (id != file_id && id != FILE_ID_NEW) { return false; }
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                rangeErrList.Clear();
                return data.updateValues(id, text, rangeErrList) && data.updated;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// Fills the controls from the last received block, only when one has arrived and no edit
        /// is pending (changed false); then sets changed, as GpsForm does.
        /// </summary>
        public bool updateGUIFromSettings(int id)
        {
            if (id != file_id && id != FILE_ID_NEW) { return false; }
            if (!lockData.TryEnterReadLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                if (!data.updated || changed) { return false; }
                try
                {
                    initForm();
                    showCombo(comboBoxPosFormat, data.posFormat);
                    showCombo(comboBoxSpeedUnit, data.speedUnit);
                    showCombo(comboBoxDistUnit, data.distUnit);
                    showCombo(comboBoxTempUnit, data.tempUnit);
                    // Filling fired valueChanged; drop its marks, keep the range errors.
                    changed = true;
                    clearColor();
                    updateRangeErrColor();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                lockData.ExitReadLock();
            }
        }

        /// <summary>
        /// Writes the selections into data and builds the frame for id; returns its length, 0 when
        /// there is nothing to send.
        /// </summary>
        private int updateSettingsFromGUI(int id)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return 0; }
            try
            {
                if (id != file_id && id != FILE_ID_NEW) { return 0; }
                takeCombo(comboBoxPosFormat, ref data.posFormat);
                takeCombo(comboBoxSpeedUnit, ref data.speedUnit);
                takeCombo(comboBoxDistUnit, ref data.distUnit);
                takeCombo(comboBoxTempUnit, ref data.tempUnit);
                return data.makeFrame(ref dataToSend);
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// Every combo disabled and filled with its list from data; showCombo enables those with a
        /// value.
        /// </summary>
        private void initForm()
        {
            initCombo(comboBoxPosFormat, data.posFormat_list);
            initCombo(comboBoxSpeedUnit, data.speedUnit_list);
            initCombo(comboBoxDistUnit, data.distUnit_list);
            initCombo(comboBoxTempUnit, data.tempUnit_list);
            tableLayoutPanel.Enabled = true;
            buttonCancel.Enabled = true;
        }

        private static void initCombo(ComboBox box, List<string> list)
        {
            box.Enabled = false;
            box.Items.Clear();
            box.Items.AddRange(list.ToArray());
        }

        /// <summary>
        /// A value without a list becomes the only item, as in GpsForm; an empty one leaves the box
        /// disabled.
        /// </summary>
        private static void showCombo(ComboBox box, string value)
        {
            if (value.Length == 0) { return; }
            if (box.Items.Count == 0) { box.Items.Add(value); }
            box.SelectedItem = value;
            box.Enabled = true;
        }

        private static void takeCombo(ComboBox box, ref string value)
        {
            if (box.SelectedItem != null && ((string)box.SelectedItem).Length > 0)
                value = (string)box.SelectedItem;
        }
        #endregion

        #region colours
        private void updateRangeErrColor()
        {
            for (int i = 0; i < errControls.Length; i++)
            {
                bool err = i < rangeErrList.Count && rangeErrList[i].Length > 0;
                errControls[i].ForeColor = err ? Color.Red : Color.Black;
            }
        }

        private void clearColor()
        {
            buttonApply.ForeColor = Color.Black;
        }

        private void clearErrorColor()
        {
            foreach (Control c in errControls) { c.ForeColor = Color.Black; }
        }

        /// <summary>
        /// Marks Apply and the edited control red until Apply or Cancel; changed keeps incoming
        /// settings from overwriting the edit.
        /// </summary>
        private void valueChanged(object sender, EventArgs e)
        {
            changed = true;
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                buttonApply.ForeColor = Color.Red;
                ((Control)sender).ForeColor = Color.Red;
            }
        }
        #endregion

        #region buttons
        /// <summary>
        /// As GpsForm: the block counts as not received, so the timer asks the unit for it again
        /// and the reply repaints the window with the unit's values.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            setUpdateFlag(false);
            changed = false;
            clearColor();
            clearErrorColor();
        }

        /// <summary>
        /// Refused while the unit is logging or paused: the marks are dropped and nothing is sent.
        /// Otherwise the frame goes out with the id of the firmware and the block is asked again.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
            {
                MessageBox_Show("Stop logging and try again");
                changed = false;
                clearColor();
                clearErrorColor();
                return;
            }
            int id = Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") ? FILE_ID_NEW : file_id;
            int dataLen = updateSettingsFromGUI(id);
            if (dataLen > 0)
            {
                Utility.SendFileToEvlatec(ref dataToSend, dataLen);
                setUpdateFlag(false);
                changed = false;
                clearColor();
                clearErrorColor();
            }
        }

        /// <summary>
        /// Closing only hides the window; the same instance is shown again.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }
        #endregion

        #region InitializeComponent
        private ComboBox newCombo(string name)
        {
            ComboBox box = new ComboBox();
            box.Name = name;
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.SelectedIndexChanged += new EventHandler(valueChanged);
            return box;
        }

        private static void addRow(TableLayoutPanel table, string text, Control control)
        {
            Label label = new Label();
            label.Anchor = AnchorStyles.Left;
            label.AutoSize = true;
            label.Text = text;
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            control.Enabled = false;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            table.Controls.Add(label, 0, table.RowCount);
            table.Controls.Add(control, 1, table.RowCount);
            table.RowCount++;
        }

        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            panelButtons = new Panel();
            buttonApply = new Button();
            buttonCancel = new Button();
            comboBoxPosFormat = newCombo("comboBoxPosFormat");
            comboBoxSpeedUnit = newCombo("comboBoxSpeedUnit");
            comboBoxDistUnit = newCombo("comboBoxDistUnit");
            comboBoxTempUnit = newCombo("comboBoxTempUnit");
            errControls = new Control[] { comboBoxPosFormat, comboBoxSpeedUnit, comboBoxDistUnit, comboBoxTempUnit };
            tableLayoutPanel.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            addRow(tableLayoutPanel, "Position format", comboBoxPosFormat);
            addRow(tableLayoutPanel, "Speed units", comboBoxSpeedUnit);
            addRow(tableLayoutPanel, "Distance units", comboBoxDistUnit);
            addRow(tableLayoutPanel, "Temperature units", comboBoxTempUnit);
            tableLayoutPanel.Location = new Point(3, 3);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Size = new Size(396, 124);

            buttonCancel.Location = new Point(213, 8);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(72, 25);
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            buttonApply.Enabled = false;
            buttonApply.Location = new Point(303, 8);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(72, 25);
            buttonApply.Text = "Apply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);

            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonApply);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(402, 48);

            AcceptButton = buttonApply;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            CancelButton = buttonCancel;
            ClientSize = new Size(402, 178);
            Controls.Add(tableLayoutPanel);
            Controls.Add(panelButtons);
            Font = new Font("Microsoft Sans Serif", 9F);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DisplayForm";
            Text = "DISPLAY";
            FormClosing += new FormClosingEventHandler(Form_FormClosing);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
