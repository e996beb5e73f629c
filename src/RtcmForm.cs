using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// The RTCM (correction source) settings window: one control for each value RtcmData parses,
    /// lists as combo boxes, ranges as NumericUpDowns, serial numbers and option texts as read-only
    /// text boxes. main_parent creates it once, fills it from the polled RTCM block and shows or
    /// raises it from the toolbar.
    /// </summary>
    public class RtcmForm : Form
    {
        #region variables
        /// <summary>
        /// The old RTCM settings id; the new one (from 3.2.0) is FILE_ID_NEW.
        /// </summary>
        public const int file_id = 2;
        private const int FILE_ID_NEW = 130;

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
        private RtcmData data = new RtcmData();
        private byte[] dataToSend = new byte[1026];
        private List<string> rangeErrList = new List<string>();

        private TableLayoutPanel tableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panelButtons;
        private Button buttonApply;
        private Button buttonCancel;
        private ComboBox comboBoxSource;
        private ComboBox comboBoxVersion;
        private TextBox textBoxSourceOptions;
        private TextBox textBoxVersionOptions;
        private ComboBox comboBoxExtBaud;
        private TextBox textBoxMarinestarSN;
        private NumericUpDown numericUpDownMarinestarFreq;
        private ComboBox comboBoxMarinestarBaud;
        private NumericUpDown numericUpDownRadioFreq;
        private ComboBox comboBoxRadioSpacing;
        private ComboBox comboBoxRadioCompat;
        private TextBox textBoxTerrastarSN;
        private ComboBox comboBoxTerrastarAutoManual;
        private ComboBox comboBoxTerrastarChannel;
        private ComboBox comboBoxAtlasAutoManual;
        private NumericUpDown numericUpDownAtlasFreq;
        private ComboBox comboBoxAtlasBaud;
        private ComboBox comboBoxSteadyline;
        private NumericUpDown numericUpDownSteadylinePeriod;
        /// <summary>
        /// The controls in the order of RtcmData's error list: one entry per parsed value, none
        /// for the option texts and serial numbers.
        /// </summary>
        private Control[] errControls;
        #endregion

        public RtcmForm()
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
        /// Called from the link thread with a received RTCM block. An out-of-range value is
        /// replaced by its minimum or the first entry of its list and reported in rangeErrList
        /// (Parser), which colours its control red on the next refresh.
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
        /// is pending (changed false); then sets changed, as GpsForm does. An unreadable number
        /// returns false and leaves the later controls as initForm left them.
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
                    showCombo(comboBoxSource, data.rtcmSource);
                    showCombo(comboBoxVersion, data.rtcmVersion);
                    showText(textBoxSourceOptions, data.rtcmSourceOptions);
                    showText(textBoxVersionOptions, data.rtcmVersionOptions);
                    showCombo(comboBoxExtBaud, data.rtcmExtBaud);
                    showText(textBoxMarinestarSN, data.marinestarSN);
                    showCombo(comboBoxMarinestarBaud, data.marinestarBaud);
                    showCombo(comboBoxRadioSpacing, data.internalRadioSpacing);
                    showCombo(comboBoxRadioCompat, data.internalRadioCompat);
                    showText(textBoxTerrastarSN, data.terrastarSN);
                    showCombo(comboBoxTerrastarAutoManual, data.terrastarAutoManual);
                    showCombo(comboBoxTerrastarChannel, data.terrastarManualChannel);
                    showCombo(comboBoxAtlasAutoManual, data.atlasAutoManual);
                    showCombo(comboBoxAtlasBaud, data.atlasBaud);
                    showCombo(comboBoxSteadyline, data.rtcmSteadyline);
                    if (!showNumeric(numericUpDownMarinestarFreq, data.marinestarFreq)
                        || !showNumeric(numericUpDownRadioFreq, data.internalRadioFreq)
                        || !showNumeric(numericUpDownAtlasFreq, data.atlasFreq)
                        || !showNumeric(numericUpDownSteadylinePeriod, data.rtcmSteadylinePeriod))
                    {
                        return false;
                    }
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
        /// Writes the editable controls into data and builds the frame for id; returns its length,
        /// 0 when there is nothing to send. Serial numbers and option texts are not written back.
        /// </summary>
        private int updateSettingsFromGUI(int id)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return 0; }
            try
            {
                if (id != file_id && id != FILE_ID_NEW) { return 0; }
                takeCombo(comboBoxSource, ref data.rtcmSource);
                takeCombo(comboBoxVersion, ref data.rtcmVersion);
                takeCombo(comboBoxExtBaud, ref data.rtcmExtBaud);
                takeNumeric(numericUpDownMarinestarFreq, ref data.marinestarFreq);
                takeCombo(comboBoxMarinestarBaud, ref data.marinestarBaud);
                takeNumeric(numericUpDownRadioFreq, ref data.internalRadioFreq);
                takeCombo(comboBoxRadioSpacing, ref data.internalRadioSpacing);
                takeCombo(comboBoxRadioCompat, ref data.internalRadioCompat);
                takeCombo(comboBoxTerrastarAutoManual, ref data.terrastarAutoManual);
                takeCombo(comboBoxTerrastarChannel, ref data.terrastarManualChannel);
                takeCombo(comboBoxAtlasAutoManual, ref data.atlasAutoManual);
                takeNumeric(numericUpDownAtlasFreq, ref data.atlasFreq);
                takeCombo(comboBoxAtlasBaud, ref data.atlasBaud);
                takeCombo(comboBoxSteadyline, ref data.rtcmSteadyline);
                takeNumeric(numericUpDownSteadylinePeriod, ref data.rtcmSteadylinePeriod);
                return data.makeFrame(ref dataToSend);
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// Every control disabled and empty, combos filled with their lists and spinners given
        /// their ranges from data; the show methods enable those with a value.
        /// </summary>
        private void initForm()
        {
            initCombo(comboBoxSource, data.rtcmSource_list);
            initCombo(comboBoxVersion, data.rtcmVersion_list);
            initCombo(comboBoxExtBaud, data.rtcmExtBaud_list);
            initCombo(comboBoxMarinestarBaud, data.marinestarBaud_list);
            initCombo(comboBoxRadioSpacing, data.internalRadioSpacing_list);
            initCombo(comboBoxRadioCompat, data.internalRadioCompat_list);
            initCombo(comboBoxTerrastarAutoManual, data.terrastarAutoManual_list);
            initCombo(comboBoxTerrastarChannel, data.terrastarManualChannel_list);
            initCombo(comboBoxAtlasAutoManual, data.atlasAutoManual_list);
            initCombo(comboBoxAtlasBaud, data.atlasBaud_list);
            initCombo(comboBoxSteadyline, data.rtcmSteadylineEn_list);
            initNumeric(numericUpDownMarinestarFreq, data.marinestarFreq_low, data.marinestarFreq_high, data.marinestarFreq_inc);
            initNumeric(numericUpDownRadioFreq, data.internalRadioFreq_low, data.internalRadioFreq_high, data.internalRadioFreq_inc);
            initNumeric(numericUpDownAtlasFreq, data.atlasFreq_low, data.atlasFreq_high, data.atlasFreq_inc);
            initNumeric(numericUpDownSteadylinePeriod, data.rtcmSteadylinePeriod_low, data.rtcmSteadylinePeriod_high, data.rtcmSteadylinePeriod_inc);
            foreach (TextBox box in new TextBox[] { textBoxSourceOptions, textBoxVersionOptions, textBoxMarinestarSN, textBoxTerrastarSN })
            {
                box.Enabled = false;
                box.Text = "";
            }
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

        /// <summary>
        /// Range and step as parsed; the decimal places follow the step (0.0001 gives 4). Minimum
        /// comes before Maximum, as in GpsForm.
        /// </summary>
        private static void initNumeric(NumericUpDown box, double low, double high, double inc)
        {
            box.Enabled = false;
            box.Minimum = (decimal)low;
            box.Maximum = (decimal)high;
            box.Increment = (decimal)inc;
            box.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)inc);
        }

        /// <summary>
        /// False for a value that does not read as a number; an empty one leaves the box disabled.
        /// </summary>
        private static bool showNumeric(NumericUpDown box, string value)
        {
            if (value.Length == 0) { return true; }
            decimal d;
            if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) { return false; }
            box.Value = Math.Round(d, box.DecimalPlaces);
            box.Enabled = true;
            return true;
        }

        /// <summary>
        /// A disabled spinner (no value received) keeps the stored value.
        /// </summary>
        private static void takeNumeric(NumericUpDown box, ref string value)
        {
            if (box.Enabled)
                value = Math.Round(box.Value, box.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
        }

        private static void showText(TextBox box, string value)
        {
            box.Text = value;
            box.Enabled = value.Length > 0;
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

        private NumericUpDown newNumeric(string name)
        {
            NumericUpDown box = new NumericUpDown();
            box.Name = name;
            box.ValueChanged += new EventHandler(valueChanged);
            return box;
        }

        private static TextBox newText(string name)
        {
            TextBox box = new TextBox();
            box.Name = name;
            box.ReadOnly = true;
            box.BackColor = SystemColors.Window;
            box.TabStop = false;
            return box;
        }

        private static TableLayoutPanel newTable(string name, Point location)
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Name = name;
            table.Location = location;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return table;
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
            table.Size = new Size(396, table.RowCount * 31);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel1 = newTable("tableLayoutPanel1", new Point(3, 3));
            tableLayoutPanel2 = newTable("tableLayoutPanel2", new Point(405, 3));
            panelButtons = new Panel();
            buttonApply = new Button();
            buttonCancel = new Button();
            comboBoxSource = newCombo("comboBoxSource");
            comboBoxVersion = newCombo("comboBoxVersion");
            textBoxSourceOptions = newText("textBoxSourceOptions");
            textBoxVersionOptions = newText("textBoxVersionOptions");
            comboBoxExtBaud = newCombo("comboBoxExtBaud");
            textBoxMarinestarSN = newText("textBoxMarinestarSN");
            numericUpDownMarinestarFreq = newNumeric("numericUpDownMarinestarFreq");
            comboBoxMarinestarBaud = newCombo("comboBoxMarinestarBaud");
            numericUpDownRadioFreq = newNumeric("numericUpDownRadioFreq");
            comboBoxRadioSpacing = newCombo("comboBoxRadioSpacing");
            comboBoxRadioCompat = newCombo("comboBoxRadioCompat");
            textBoxTerrastarSN = newText("textBoxTerrastarSN");
            comboBoxTerrastarAutoManual = newCombo("comboBoxTerrastarAutoManual");
            comboBoxTerrastarChannel = newCombo("comboBoxTerrastarChannel");
            comboBoxAtlasAutoManual = newCombo("comboBoxAtlasAutoManual");
            numericUpDownAtlasFreq = newNumeric("numericUpDownAtlasFreq");
            comboBoxAtlasBaud = newCombo("comboBoxAtlasBaud");
            comboBoxSteadyline = newCombo("comboBoxSteadyline");
            numericUpDownSteadylinePeriod = newNumeric("numericUpDownSteadylinePeriod");
            errControls = new Control[] {
                comboBoxSource, comboBoxVersion, comboBoxExtBaud, numericUpDownMarinestarFreq,
                comboBoxMarinestarBaud, numericUpDownRadioFreq, comboBoxRadioSpacing,
                comboBoxRadioCompat, comboBoxTerrastarAutoManual, comboBoxTerrastarChannel,
                comboBoxAtlasAutoManual, numericUpDownAtlasFreq, comboBoxAtlasBaud,
                comboBoxSteadyline, numericUpDownSteadylinePeriod };
            tableLayoutPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            // The frequencies are in MHz and the period in seconds; RtcmData parses no units.
            addRow(tableLayoutPanel1, "RTCM source", comboBoxSource);
            addRow(tableLayoutPanel1, "RTCM version", comboBoxVersion);
            addRow(tableLayoutPanel1, "Source options", textBoxSourceOptions);
            addRow(tableLayoutPanel1, "Version options", textBoxVersionOptions);
            addRow(tableLayoutPanel1, "External RTCM baud", comboBoxExtBaud);
            addRow(tableLayoutPanel1, "Steadyline", comboBoxSteadyline);
            addRow(tableLayoutPanel1, "Steadyline period (s)", numericUpDownSteadylinePeriod);
            addRow(tableLayoutPanel1, "Internal radio frequency (MHz)", numericUpDownRadioFreq);
            addRow(tableLayoutPanel1, "Internal radio spacing", comboBoxRadioSpacing);
            addRow(tableLayoutPanel1, "Internal radio compatibility", comboBoxRadioCompat);
            addRow(tableLayoutPanel2, "Marinestar serial number", textBoxMarinestarSN);
            addRow(tableLayoutPanel2, "Marinestar frequency (MHz)", numericUpDownMarinestarFreq);
            addRow(tableLayoutPanel2, "Marinestar baud", comboBoxMarinestarBaud);
            addRow(tableLayoutPanel2, "Terrastar serial number", textBoxTerrastarSN);
            addRow(tableLayoutPanel2, "Terrastar auto/manual", comboBoxTerrastarAutoManual);
            addRow(tableLayoutPanel2, "Terrastar manual channel", comboBoxTerrastarChannel);
            addRow(tableLayoutPanel2, "Atlas auto/manual", comboBoxAtlasAutoManual);
            addRow(tableLayoutPanel2, "Atlas frequency (MHz)", numericUpDownAtlasFreq);
            addRow(tableLayoutPanel2, "Atlas baud", comboBoxAtlasBaud);

            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(tableLayoutPanel1, 0, 0);
            tableLayoutPanel.Controls.Add(tableLayoutPanel2, 1, 0);
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Size = new Size(804, 319);

            buttonCancel.Location = new Point(600, 8);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(72, 25);
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            buttonApply.Enabled = false;
            buttonApply.Location = new Point(700, 8);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(72, 25);
            buttonApply.Text = "Apply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);

            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonApply);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(804, 48);

            AcceptButton = buttonApply;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            CancelButton = buttonCancel;
            ClientSize = new Size(804, 369);
            Controls.Add(tableLayoutPanel);
            Controls.Add(panelButtons);
            Font = new Font("Microsoft Sans Serif", 9F);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RtcmForm";
            Text = "RTCM";
            FormClosing += new FormClosingEventHandler(Form_FormClosing);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
