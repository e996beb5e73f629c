/*
 * Shows the GNSS settings held in one GpsData object on a Windows Forms window and sends edited
 * settings back to the device as a frame. Incoming settings are parsed into data by
 * updateSettingsFromFile under the write lock. updateGUIFromSettings then copies them onto the
 * controls under the read lock, but only while data.updated is set and changed is false. User
 * edits set changed and turn the Apply button red. Apply copies the controls back into data,
 * builds a frame in dataToSend, sends it and clears the updated flag. Every access to data through
 * the lock waits at most MAX_WAIT_ENTER_LOCK_MS, and the public methods return false on timeout
 * instead of blocking.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    public class GpsForm : Form
    {

        
        /// <summary>
        /// Re-entrancy guard for MessageBox_Show. It is true while one box is open, so a second
        /// error raised during that time is dropped instead of stacking another dialog.
        /// </summary>
        private bool messageBoxBeginDisplayed;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label5;
        private Label label6;
        private Label label0;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label8;
        private Label label9;
        private ComboBox comboBoxGpsEn;
        private ComboBox comboBoxGpsSource;
        private NumericUpDown numericUpDownHeight;
        private ComboBox comboBoxVTG;
        private ComboBox comboBoxZDA;
        private ComboBox comboBoxGST;
        private ComboBox comboBoxGSV;
        private ComboBox comboBoxRMC;
        protected Button buttonApply;
        private Panel panelButtons;
        private Button buttonCancel;
        private TextBox textBoxGpsType;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label labelElevMask;
        private Label labelAntHeight;
        private Label label17;
        private Label label18;
        private Label label19;
        private TextBox textBoxIntBaud;
        private ComboBox comboBoxGlide;
        private ComboBox comboBoxExtBaud;
        private ComboBox comboBoxRAW;
        private ComboBox comboBoxGSA;
        private ComboBox comboBoxGGA;
        private TextBox textBoxSN;
        private TextBox textBoxIP;
        private NumericUpDown numericUpDownMask;
        private TextBox textBoxFirmware;
        private Label label7;
        private TableLayoutPanel tableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label16;
        private TextBox textBoxPort;

        /// <summary>
        /// Timeout in milliseconds for every TryEnterReadLock and TryEnterWriteLock on lockData.
        /// When it runs out, the caller gets false and data is not touched.
        /// </summary>
        private const int MAX_WAIT_ENTER_LOCK_MS = 500;

        public string getGpsPort() { return data.rawTCPPort; }
        public string getGpsIpAddress() { return data.ipAddress; }

        public string GetGNSSEn { get { return data.gpsEn; } }

        /// <summary>
        /// MessageBox.Show is modal and keeps pumping messages, so this method can be re-entered
        /// while a box is still open. The flag makes that nested call return at once.
        /// </summary>
        private void MessageBox_Show(string msg)
        {
            if (messageBoxBeginDisplayed) { return; }
            messageBoxBeginDisplayed = true;
            MessageBox.Show(msg);
            messageBoxBeginDisplayed = false;
        }

        /// <summary>
        /// Guards data, which is written by updateSettingsFromFile, resetForm, setUpdateFlag,
        /// updateSettingsFromGUI and Cancel, and read by getUpdateFlag and updateGUIFromSettings.
        /// Any change to data should go through it with the same timeout pattern.
        /// </summary>
        private ReaderWriterLockSlim lockData = new ReaderWriterLockSlim();

        /// <summary>
        /// Holds the single copy of the settings, their allowed ranges and the option lists. Both
        /// the controls and the outgoing frame are built from it.
        /// </summary>
        GpsData data = new GpsData();

        /// <summary>
        /// Reused output buffer of 1026 bytes. data.makeFrame fills it in buttonApply_Click and
        /// returns the number of bytes to send.
        /// </summary>
        private byte[] dataToSend = new byte[1026];

        /// <summary>
        /// Per-field error texts filled by data.updateValues. Position 0 is the text shown in the
        /// error box, and each position is mapped to one control by updateRangeErrColor.
        /// </summary>
        private List<String> rangeErrList = new List<string>();
        /// <summary>
        /// The old GNSS settings id; the new one (from 3.2.0) is Topic.CFGU.
        /// </summary>
        public const int file_id = Topic.CFG;

        /// <summary>
        /// Public flag that is true while edits are pending and right after the GUI was loaded.
        /// updateGUIFromSettings does nothing while it is true, so Cancel, a successful Apply or
        /// outside code must clear it before new settings appear.
        /// </summary>
        public bool changed = true;
        private string softwareVersion = string.Empty;

        /// <summary>
        /// InitializeComponent has to run first, because resetForm configures and disables the
        /// controls it creates.
        /// </summary>
        public GpsForm()
        {
            InitializeComponent();
            resetForm();

        }

       
        /// <summary>
        /// The version string decides three things. It controls whether Apply is enabled at all,
        /// whether edits are highlighted red, and whether Apply tries Topic.CFGU before Topic.CFG.
        /// The same version is passed on to data.
        /// </summary>
        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
            data.setVersion(s_ver);

            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                buttonApply.Enabled = true;
            }
          
            else
            {
                buttonApply.Enabled = false;
            }
          
           
        }

        /// <summary>
        /// Rebuilds every control from the ranges and lists in data and leaves them all disabled
        /// and empty. updateGUIFromSettings then enables only the ones that have a value. The
        /// caller must already hold lockData.
        /// </summary>
        private void initForm()
        {
            numericUpDownHeight.Enabled = false;
            // Limits, step and decimal places of the spinner come from data, so a range change in
            // data reshapes the control on the next call. DecimalPlaces is derived from the
            // increment by Parser.getNumDecimalsPlaces.
            numericUpDownHeight.Minimum = (decimal)data.gpsAntHeightRange_low;
            numericUpDownHeight.Maximum = (decimal)data.gpsAntHeightRange_high;
            numericUpDownHeight.Increment = (decimal)data.gpsAntHeightRange_inc;
            numericUpDownHeight.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)data.gpsAntHeightRange_inc);
            labelAntHeight.Text = String.Format("Antenna height ({0}):", data.gpsAntHeight_units);

            numericUpDownMask.Enabled = false;
            numericUpDownMask.Minimum = (decimal)data.gpsMaskRange_low;
            numericUpDownMask.Maximum = (decimal)data.gpsMaskRange_high;
            numericUpDownMask.Increment = (decimal)data.gpsMaskRange_inc;
            numericUpDownMask.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)data.gpsMaskRange_inc);
            labelElevMask.Text = String.Format("Elevation mask ({0}):", data.gpsMaskRange_units);

            // Each combo is cleared and refilled from its data list. If a list is empty, the combo
            // ends up with no items, which updateGUIFromSettings handles by adding the stored
            // value as the only item.
            comboBoxGpsEn.Enabled = false;
            comboBoxGpsEn.Text = "";
            comboBoxGpsEn.Items.Clear();
            comboBoxGpsEn.Items.AddRange(data.gpsEn_list.ToArray());

            comboBoxGlide.Enabled = false;
            comboBoxGlide.Text = "";
            comboBoxGlide.Items.Clear();
            comboBoxGlide.Items.AddRange(data.novatelGlide_list.ToArray());

            comboBoxGpsSource.Enabled = false;
            comboBoxGpsSource.Text = "";
            comboBoxGpsSource.Items.Clear();
            comboBoxGpsSource.Items.AddRange(data.gpsSource_list.ToArray());

            comboBoxGGA.Enabled = false;
            comboBoxGGA.Text = "";
            comboBoxGGA.Items.Clear();
            comboBoxGGA.Items.AddRange(data.GGA_list.ToArray());
            comboBoxVTG.Enabled = false;
            comboBoxVTG.Text = "";
            comboBoxVTG.Items.Clear();
            comboBoxVTG.Items.AddRange(data.VTG_list.ToArray());
            comboBoxZDA.Enabled = false;
            comboBoxZDA.Text = "";
            comboBoxZDA.Items.Clear();
            comboBoxZDA.Items.AddRange(data.ZDA_list.ToArray());
            comboBoxGST.Enabled = false;
            comboBoxGST.Text = "";
            comboBoxGST.Items.Clear();
            comboBoxGST.Items.AddRange(data.GST_list.ToArray());
            comboBoxGSV.Enabled = false;
            comboBoxGSV.Text = "";
            comboBoxGSV.Items.Clear();
            comboBoxGSV.Items.AddRange(data.GSV_list.ToArray());
            comboBoxRMC.Enabled = false;
            comboBoxRMC.Text = "";
            comboBoxRMC.Items.Clear();
            comboBoxRMC.Items.AddRange(data.RMC_list.ToArray());

            comboBoxGSA.Enabled = false;
            comboBoxGSA.Text = "";
            comboBoxGSA.Items.Clear();
            comboBoxGSA.Items.AddRange(data.GSA_list.ToArray());
            comboBoxRAW.Enabled = false;
            comboBoxRAW.Text = "";
            comboBoxRAW.Items.Clear();
            comboBoxRAW.Items.AddRange(data.RAW_list.ToArray());

            comboBoxExtBaud.Enabled = false;
            comboBoxExtBaud.Text = "";
            comboBoxExtBaud.Items.Clear();
            comboBoxExtBaud.Items.AddRange(data.gpsExtBaud_list.ToArray());

            // The text boxes get no item list. They only show device-reported strings and are
            // enabled when a value exists.
            textBoxGpsType.Enabled = false;
            textBoxGpsType.Text = "";
            textBoxIntBaud.Enabled = false;
            textBoxIntBaud.Text = "";
            textBoxIP.Enabled = false;
            textBoxIP.Text = "";
            textBoxSN.Enabled = false;
            textBoxSN.Text = "";
            textBoxFirmware.Enabled = false;
            textBoxFirmware.Text = "";
            textBoxPort.Enabled = false;
            textBoxPort.Text = "";
            // These two lines re-enable the layout and Cancel. resetForm turns both off again
            // right after calling initForm, while updateGUIFromSettings leaves them on.
            tableLayoutPanel.Enabled = true;
            buttonCancel.Enabled = true;
        }

        /// <summary>
        /// Puts data back to defaults and blanks the window under the write lock. It returns false
        /// and changes nothing if the lock is not free within the timeout.
        /// </summary>
        public bool resetForm()
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                data.resetToDefault();
                initForm();
                clearColor();
                clearErrorColor();
                // This runs after initForm, which had enabled the panel and Cancel, so a reset
                // form stays locked until settings are loaded.
                tableLayoutPanel.Enabled = false;
                buttonCancel.Enabled = false;
                return true;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// A lock timeout returns false, which the caller cannot tell apart from a flag that really
        /// is false.
        /// </summary>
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

        /// <summary>
        /// Returns true only when the flag was written. It returns false on a lock timeout.
        /// </summary>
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
        /// Parses a received settings text into data. It accepts only Topic.CFG and Topic.CFGU and
        /// returns false for any other id. On success it returns data.updated, which tells whether
        /// the GUI has new values to show.
        /// </summary>
        public bool updateSettingsFromFile(byte id, string file)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                if (id == Topic.CFG || id == Topic.CFGU)
                {
                    // The list is cleared first so that the error colouring only reflects this
                    // parse. data.updateValues then refills it.
                    rangeErrList.Clear();
                    if (data.updateValues(id, file, rangeErrList) == false)
                    {
                        // The error box is only shown while the window is visible. It opens while
                        // the write lock is still held, so other callers time out and get false
                        // until the box is closed.
                        if (Visible)
                        {
                            MessageBox_Show("Notice, Error!!!\nGNSS Settings not applied\n" + rangeErrList[0]);
                        }
                        return false;
                    }
                    return data.updated;
                }
                return false;
            }
            finally
            {
                lockData.ExitWriteLock();
            }
        }

        /// <summary>
        /// Copies data onto the controls under the read lock. It returns true only for a valid id,
        /// with data.updated set, changed false, and both spinner values parsed and accepted.
        /// </summary>
        public bool updateGUIFromSettings(int id)
        {
            if (!lockData.TryEnterReadLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                if (id == Topic.CFG || id == Topic.CFGU)
                {
                    // Setting SelectedItem below fires valueChanged for each combo. That is why
                    // changed is set and the colours are reset at the end of this block.
                    if (data.updated && !changed)
                    {
                        try
                        {
                            initForm();
                            if (data.gpsType.Length > 0)
                            {
                                textBoxGpsType.Text = data.gpsType;
                                textBoxGpsType.Enabled = true;
                            }
                            if (data.gpsIntBaud.Length > 0)
                            {
                                textBoxIntBaud.Text = data.gpsIntBaud;
                                textBoxIntBaud.Enabled = true;
                            }
                            if (data.ipAddress.Length > 0)
                            {
                                textBoxIP.Text = data.ipAddress;
                                textBoxIP.Enabled = true;
                            }
                            if (data.gpsSN.Length > 0)
                            {
                                textBoxSN.Text = data.gpsSN;
                                textBoxSN.Enabled = true;
                            }
                            if (data.gnss_frmware.Length > 0)
                            {
                                textBoxFirmware.Text = data.gnss_frmware;
                                textBoxFirmware.Enabled = true;
                            }
                            if (data.rawTCPPort.Length > 0)
                            {
                                textBoxPort.Text = data.rawTCPPort;
                                textBoxPort.Enabled = true;
                            }
                            // The same pattern repeats for every combo. With a filled item list,
                            // the stored value is selected. With an empty list, the value is added
                            // as the only item so it can still be shown. An empty stored value
                            // leaves the combo disabled.
                            if (comboBoxGpsEn.Items != null && data.gpsEn.Length > 0)
                            {
                                if (comboBoxGpsEn.Items.Count > 0)
                                {
                                    comboBoxGpsEn.SelectedItem = data.gpsEn;
                                    comboBoxGpsEn.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGpsEn.Items.Add(data.gpsEn);
                                    comboBoxGpsEn.SelectedItem = data.gpsEn;
                                    comboBoxGpsEn.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGpsEn.Enabled = false;
                            }

                            if (comboBoxGpsSource.Items != null && data.gpsSource.Length > 0)
                            {
                                if (comboBoxGpsSource.Items.Count > 0)
                                {
                                    comboBoxGpsSource.SelectedItem = data.gpsSource;
                                    comboBoxGpsSource.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGpsSource.Items.Add(data.gpsSource);
                                    comboBoxGpsSource.SelectedItem = data.gpsSource;
                                    comboBoxGpsSource.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGpsSource.Enabled = false;
                            }
                            if (comboBoxGGA.Items != null && data.GGA.Length > 0)
                            {
                                if (comboBoxGGA.Items.Count > 0)
                                {
                                    comboBoxGGA.SelectedItem = data.GGA;
                                    comboBoxGGA.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGGA.Items.Add(data.GGA);
                                    comboBoxGGA.SelectedItem = data.GGA;
                                    comboBoxGGA.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGGA.Enabled = false;
                            }
                            if (comboBoxVTG.Items != null && data.VTG.Length > 0)
                            {
                                if (comboBoxVTG.Items.Count > 0)
                                {
                                    comboBoxVTG.SelectedItem = data.VTG;
                                    comboBoxVTG.Enabled = true;
                                }
                                else
                                {
                                    comboBoxVTG.Items.Add(data.VTG);
                                    comboBoxVTG.SelectedItem = data.VTG;
                                    comboBoxVTG.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxVTG.Enabled = false;
                            }
                            if (comboBoxZDA.Items != null && data.ZDA.Length > 0)
                            {
                                if (comboBoxZDA.Items.Count > 0)
                                {
                                    comboBoxZDA.SelectedItem = data.ZDA;
                                    comboBoxZDA.Enabled = true;
                                }
                                else
                                {
                                    comboBoxZDA.Items.Add(data.ZDA);
                                    comboBoxZDA.SelectedItem = data.ZDA;
                                    comboBoxZDA.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxZDA.Enabled = false;
                            }
                            if (comboBoxGST.Items != null && data.GST.Length > 0)
                            {
                                if (comboBoxGST.Items.Count > 0)
                                {
                                    comboBoxGST.SelectedItem = data.GST;
                                    comboBoxGST.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGST.Items.Add(data.GST);
                                    comboBoxGST.SelectedItem = data.GST;
                                    comboBoxGST.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGST.Enabled = false;
                            }
                            if (comboBoxGSV.Items != null && data.GSV.Length > 0)
                            {
                                if (comboBoxGSV.Items.Count > 0)
                                {
                                    comboBoxGSV.SelectedItem = data.GSV;
                                    comboBoxGSV.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGSV.Items.Add(data.GSV);
                                    comboBoxGSV.SelectedItem = data.GSV;
                                    comboBoxGSV.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGSV.Enabled = false;
                            }
                            if (comboBoxRMC.Items != null && data.RMC.Length > 0)
                            {
                                if (comboBoxRMC.Items.Count > 0)
                                {
                                    comboBoxRMC.SelectedItem = data.RMC;
                                    comboBoxRMC.Enabled = true;
                                }
                                else
                                {
                                    comboBoxRMC.Items.Add(data.RMC);
                                    comboBoxRMC.SelectedItem = data.RMC;
                                    comboBoxRMC.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxRMC.Enabled = false;
                            }
                            if (comboBoxGSA.Items != null && data.GSA.Length > 0)
                            {
                                if (comboBoxGSA.Items.Count > 0)
                                {
                                    comboBoxGSA.SelectedItem = data.GSA;
                                    comboBoxGSA.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGSA.Items.Add(data.GSA);
                                    comboBoxGSA.SelectedItem = data.GSA;
                                    comboBoxGSA.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGSA.Enabled = false;
                            }
                            if (comboBoxRAW.Items != null && data.RAW.Length > 0)
                            {
                                if (comboBoxRAW.Items.Count > 0)
                                {
                                    comboBoxRAW.SelectedItem = data.RAW;
                                    comboBoxRAW.Enabled = true;
                                }
                                else
                                {
                                    comboBoxRAW.Items.Add(data.RAW);
                                    comboBoxRAW.SelectedItem = data.RAW;
                                    comboBoxRAW.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxRAW.Enabled = false;
                            }
                            if (comboBoxExtBaud.Items != null && data.gpsExtBaud.Length > 0)
                            {
                                if (comboBoxExtBaud.Items.Count > 0)
                                {
                                    comboBoxExtBaud.SelectedItem = data.gpsExtBaud;
                                    comboBoxExtBaud.Enabled = true;
                                }
                                else
                                {
                                    comboBoxExtBaud.Items.Add(data.gpsExtBaud);
                                    comboBoxExtBaud.SelectedItem = data.gpsExtBaud;
                                    comboBoxExtBaud.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxExtBaud.Enabled = false;
                            }
                            if (comboBoxGlide.Items != null && data.novatelGlide.Length > 0)
                            {
                                if (comboBoxGlide.Items.Count > 0)
                                {
                                    comboBoxGlide.SelectedItem = data.novatelGlide;
                                    comboBoxGlide.Enabled = true;
                                }
                                else
                                {
                                    comboBoxGlide.Items.Add(data.novatelGlide);
                                    comboBoxGlide.SelectedItem = data.novatelGlide;
                                    comboBoxGlide.Enabled = true;
                                }
                            }
                            else
                            {
                                comboBoxGlide.Enabled = false;
                            }
                            int int_val;
                            decimal dec_val;
                            // A value containing "." is parsed as an invariant decimal and rounded
                            // to the spinner's DecimalPlaces. For example, "1.234" with 2 places
                            // becomes 1.23. A value without "." is parsed as an integer, so "15"
                            // becomes 15.
                            if (data.gpsMaskRange.Length > 0)
                            {
                                if (data.gpsMaskRange.Contains("."))
                                {
                                    // A failed parse returns false part-way through. The controls
                                    // set so far keep their new values, and changed is not
                                    // updated.
                                    if (decimal.TryParse(data.gpsMaskRange, NumberStyles.Number, CultureInfo.InvariantCulture, out dec_val))
                                        numericUpDownMask.Value = Math.Round(dec_val, this.numericUpDownMask.DecimalPlaces);
                                    else
                                        return false;
                                }
                                else
                                {
                                    if (Int32.TryParse(data.gpsMaskRange, out int_val))
                                        numericUpDownMask.Value = int_val;
                                    else
                                        return false;
                                }
                                numericUpDownMask.Enabled = true;
                            }
                            else
                            {
                                numericUpDownMask.Enabled = false;
                            }
                            // Assigning a Value outside Minimum or Maximum makes NumericUpDown
                            // throw ArgumentOutOfRangeException. The catch below turns that into a
                            // false result.
                            if (data.gpsAntHeightRange.Length > 0)
                            {
                                if (data.gpsAntHeightRange.Contains("."))
                                {
                                    if (decimal.TryParse(data.gpsAntHeightRange, NumberStyles.Number, CultureInfo.InvariantCulture, out dec_val))
                                        numericUpDownHeight.Value = Math.Round(dec_val, this.numericUpDownHeight.DecimalPlaces);
                                    else
                                        return false;
                                }
                                else
                                {
                                    if (Int32.TryParse(data.gpsAntHeightRange, out int_val))
                                        numericUpDownHeight.Value = int_val;
                                    else
                                        return false;
                                }
                                numericUpDownHeight.Enabled = true;
                            }
                            else
                            {
                                numericUpDownHeight.Enabled = false;
                            }
                            // This order undoes the side effects of the selections above. changed
                            // is left true, clearColor resets the Apply button that valueChanged
                            // turned red, and updateRangeErrColor overwrites each control's red
                            // with the parse result.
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
                }
                return false;
            }
            finally
            {
                lockData.ExitReadLock();
            }
        }

        /// <summary>
        /// Colours each control by its position in rangeErrList: 0 GNSS enable, 1 source, 2 type, 3
        /// to 8 GGA, VTG, ZDA, GST, GSV and RMC, 10 GSA, 11 RAW, 12 internal baud, 13 external
        /// baud, 14 mask, 15 height and 16 comboBoxGlide. A non-empty entry turns the control red.
        /// A missing or empty entry turns it black, so a short list is handled by the Count checks.
        /// </summary>
        private void updateRangeErrColor()
        {
            if (rangeErrList.Count > 0 && rangeErrList[0].Length > 0)
            {
                comboBoxGpsEn.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGpsEn.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 1 && rangeErrList[1].Length > 0)
            {
                comboBoxGpsSource.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGpsSource.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 2 && rangeErrList[2].Length > 0)
            {
                textBoxGpsType.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                textBoxGpsType.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 3 && rangeErrList[3].Length > 0)
            {
                comboBoxGGA.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGGA.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 4 && rangeErrList[4].Length > 0)
            {
                comboBoxVTG.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxVTG.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 5 && rangeErrList[5].Length > 0)
            {
                comboBoxZDA.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxZDA.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 6 && rangeErrList[6].Length > 0)
            {
                comboBoxGST.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGST.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 7 && rangeErrList[7].Length > 0)
            {
                comboBoxGSV.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGSV.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 8 && rangeErrList[8].Length > 0)
            {
                comboBoxRMC.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxRMC.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 10 && rangeErrList[10].Length > 0)
            {
                comboBoxGSA.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGSA.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 11 && rangeErrList[11].Length > 0)
            {
                comboBoxRAW.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxRAW.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 12 && rangeErrList[12].Length > 0)
            {
                textBoxIntBaud.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                textBoxIntBaud.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 13 && rangeErrList[13].Length > 0)
            {
                comboBoxExtBaud.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxExtBaud.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 14 && rangeErrList[14].Length > 0)
            {
                numericUpDownMask.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                numericUpDownMask.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 15 && rangeErrList[15].Length > 0)
            {
                numericUpDownHeight.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                numericUpDownHeight.ForeColor = System.Drawing.Color.Black;
            }
            if (rangeErrList.Count > 16 && rangeErrList[16].Length > 0)
            {
                comboBoxGlide.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                comboBoxGlide.ForeColor = System.Drawing.Color.Black;
            }
        }


        /// <summary>
        /// Resets only the Apply button. The per-control colours are handled by clearErrorColor and
        /// updateRangeErrColor.
        /// </summary>
        private void clearColor()
        {
            buttonApply.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Sets every control that updateRangeErrColor or valueChanged can colour back to black.
        /// The serial number, IP, firmware and port boxes are not included.
        /// </summary>
        public void clearErrorColor()
        {
            comboBoxGpsEn.ForeColor = System.Drawing.Color.Black;
            comboBoxGpsSource.ForeColor = System.Drawing.Color.Black;
            textBoxGpsType.ForeColor = System.Drawing.Color.Black;
            comboBoxGGA.ForeColor = System.Drawing.Color.Black;
            comboBoxVTG.ForeColor = System.Drawing.Color.Black;
            comboBoxZDA.ForeColor = System.Drawing.Color.Black;
            comboBoxGST.ForeColor = System.Drawing.Color.Black;
            comboBoxGSV.ForeColor = System.Drawing.Color.Black;
            comboBoxRMC.ForeColor = System.Drawing.Color.Black;
            comboBoxGSA.ForeColor = System.Drawing.Color.Black;
            comboBoxRAW.ForeColor = System.Drawing.Color.Black;
            textBoxIntBaud.ForeColor = System.Drawing.Color.Black;
            comboBoxExtBaud.ForeColor = System.Drawing.Color.Black;
            numericUpDownMask.ForeColor = System.Drawing.Color.Black;
            numericUpDownHeight.ForeColor = System.Drawing.Color.Black;
            comboBoxGlide.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Copies the controls back into data under the write lock. It returns false on a lock
        /// timeout, an id other than Topic.CFG or Topic.CFGU, any exception, or while
        /// ScreenData.loggingState is "LOGGING" or "PAUSE".
        /// </summary>
        private bool updateSettingsFromGUI(int id)
        {
            if (!lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { return false; }
            try
            {
                if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE") { return false; }
                if (id == Topic.CFG || id == Topic.CFGU)
                {
                    try
                    {
                        // Only non-empty texts overwrite data. A blank box keeps the value already
                        // stored instead of clearing it.
                        if (textBoxGpsType.Text.Length > 0)
                            data.gpsType = textBoxGpsType.Text;
                        if (textBoxIntBaud.Text.Length > 0)
                            data.gpsIntBaud = textBoxIntBaud.Text;
                        if (textBoxIP.Text.Length > 0)
                            data.ipAddress = textBoxIP.Text;
                        if (textBoxSN.Text.Length > 0)
                            data.gpsSN = textBoxSN.Text;
                        if (textBoxFirmware.Text.Length > 0)
                            data.gnss_frmware = textBoxFirmware.Text;
                        if (textBoxPort.Text.Length > 0)
                            data.rawTCPPort = textBoxPort.Text;


                        // Combo values are written only when an item is selected. The cast
                        // requires the items to be strings, as the data lists supply. A non-string
                        // item would throw, and the catch below turns that into false.
                        if ((comboBoxGpsEn.SelectedItem != null) && ((string)comboBoxGpsEn.SelectedItem).Length > 0)
                            data.gpsEn = (string)comboBoxGpsEn.SelectedItem;
                        if ((comboBoxGpsSource.SelectedItem != null) && ((string)comboBoxGpsSource.SelectedItem).Length > 0)
                            data.gpsSource = (string)comboBoxGpsSource.SelectedItem;
                        if ((comboBoxGGA.SelectedItem != null) && ((string)comboBoxGGA.SelectedItem).Length > 0)
                            data.GGA = (string)comboBoxGGA.SelectedItem;
                        if ((comboBoxVTG.SelectedItem != null) && ((string)comboBoxVTG.SelectedItem).Length > 0)
                            data.VTG = (string)comboBoxVTG.SelectedItem;
                        if ((comboBoxZDA.SelectedItem != null) && ((string)comboBoxZDA.SelectedItem).Length > 0)
                            data.ZDA = (string)comboBoxZDA.SelectedItem;
                        if ((comboBoxGST.SelectedItem != null) && ((string)comboBoxGST.SelectedItem).Length > 0)
                            data.GST = (string)comboBoxGST.SelectedItem;
                        if ((comboBoxGSV.SelectedItem != null) && ((string)comboBoxGSV.SelectedItem).Length > 0)
                            data.GSV = (string)comboBoxGSV.SelectedItem;
                        if ((comboBoxRMC.SelectedItem != null) && ((string)comboBoxRMC.SelectedItem).Length > 0)
                            data.RMC = (string)comboBoxRMC.SelectedItem;
                        if ((comboBoxGSA.SelectedItem != null) && ((string)comboBoxGSA.SelectedItem).Length > 0)
                            data.GSA = (string)comboBoxGSA.SelectedItem;
                        if ((comboBoxRAW.SelectedItem != null) && ((string)comboBoxRAW.SelectedItem).Length > 0)
                            data.RAW = (string)comboBoxRAW.SelectedItem;
                        if ((comboBoxExtBaud.SelectedItem != null) && ((string)comboBoxExtBaud.SelectedItem).Length > 0)
                            data.gpsExtBaud = (string)comboBoxExtBaud.SelectedItem;
                        if ((comboBoxGlide.SelectedItem != null) && ((string)comboBoxGlide.SelectedItem).Length > 0)
                            data.novatelGlide = (string)comboBoxGlide.SelectedItem;


                        // Disabled spinners never write back, so a value that was never loaded
                        // stays as stored. The result is formatted with a decimal point, the same
                        // way TryParse reads it.
                        if (numericUpDownMask.Enabled)
                            data.gpsMaskRange = Math.Round(numericUpDownMask.Value, this.numericUpDownMask.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                        if (numericUpDownHeight.Enabled)
                            data.gpsAntHeightRange = Math.Round(numericUpDownHeight.Value, this.numericUpDownHeight.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return false;
            }
            finally
            {
                lockData.ExitWriteLock();
            }

        }
    

        /// <summary>
        /// Marks edits as pending. For 3.2.0 or newer it also turns Apply and the sender red. The
        /// cast means it may only be attached to events raised by controls.
        /// </summary>
        private void selectedIndexChanged(object sender, EventArgs e)
        {
            changed = true;
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                buttonApply.ForeColor = System.Drawing.Color.Red;
                ((Control)sender).ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Wired to every combo's SelectedIndexChanged and to both spinners' ValueChanged. Because
        /// of that, changes made in code by initForm and updateGUIFromSettings also reach it. Below
        /// 3.2.0 it only sets changed.
        /// </summary>
        private void valueChanged(object sender, EventArgs e)
        {
            changed = true;
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                buttonApply.ForeColor = System.Drawing.Color.Red;
                ((Control)sender).ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Clears data.updated if the lock is free within the timeout, but always clears changed
        /// and the colours. The controls keep their edited values until the next
        /// updateGUIFromSettings call, which now runs as soon as a new update sets data.updated.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (lockData.TryEnterWriteLock(MAX_WAIT_ENTER_LOCK_MS)) { 
                try
                {
                    data.updated = false;
                }
                finally
                {
                    lockData.ExitWriteLock();
                }
            }
            changed = false;
            clearColor();
            clearErrorColor();
        }

        /// <summary>
        /// The baud check only warns and does not stop the apply. For example, a selected "9600"
        /// shows the warning and "115200" does not. A selection that does not parse as an integer
        /// skips the check.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            int baud_val = 0;
            if (comboBoxExtBaud.SelectedItem != null && int.TryParse(comboBoxExtBaud.SelectedItem.ToString(), out baud_val))
            {
                if (baud_val < 38000) {
                    string message = "GNSS baud rates less than 38400 bps are not recommended" + System.Environment.NewLine + System.Environment.NewLine;
                    string caption = "MIRAZO Connect Warning";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning);
                }    
            }
            // When ScreenData.fileError is "1", nothing is sent. Pending edits are dropped from
            // the flags and colours, but the controls keep their values.
            if (ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                changed = false;
                clearColor();
                clearErrorColor();
            }
            else
            {
                // The same logging check is also made inside updateSettingsFromGUI. Here it only
                // adds the user message and resets the pending state.
                if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
                {
                    string message = "Stop logging and try again";
                    string caption = "MIRAZO Connect Warning";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result;

                    result = MessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning);
                    changed = false;
                    clearColor();
                    clearErrorColor();
                }
                else
                {
                    if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
                    {
                        // The || short-circuits, so the Topic.CFG call only runs when the
                        // Topic.CFGU call fails. Both ids take the same path in
                        // updateSettingsFromGUI, so the retry mainly covers a lock timeout or an
                        // exception.
                        if (updateSettingsFromGUI(Topic.CFGU) || updateSettingsFromGUI(Topic.CFG))
                        {
                            // makeFrame writes the frame into the shared dataToSend buffer and
                            // returns its length. The buffer and the length are then passed on
                            // together to Utility for sending.
                            Int32 dataLen = data.makeFrame(ref dataToSend);
                            Utility.SendFileToEvlatec(ref dataToSend, dataLen);
                            // Clearing updated after a send means a fresh settings update must
                            // arrive before updateGUIFromSettings repaints. If
                            // updateSettingsFromGUI fails, none of this runs and the red
                            // highlights stay.
                            setUpdateFlag(false);
                            changed = false;
                            clearColor();
                            clearErrorColor();
                        }
                    }
                    else
                    {
                        if (updateSettingsFromGUI(Topic.CFG))
                        {
                            Int32 dataLen = data.makeFrame(ref dataToSend);
                            Utility.SendFileToEvlatec(ref dataToSend, dataLen);
                            setUpdateFlag(false);
                            changed = false;
                            clearColor();
                            clearErrorColor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing is cancelled and the window is only hidden. The same instance, with its data and
        /// lock, stays alive and can be shown again.
        /// </summary>
        private void Form_FormClosing(Object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        /// <summary>
        /// Designer dispose pattern. components is disposed only when it was created, and the
        /// controls are then released through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two ten-row tables of label and value pairs inside a two-column outer table, with
        /// the Cancel and Apply buttons docked at the bottom. Apply starts disabled until
        /// setVersion enables it. Apply is the AcceptButton, so Enter clicks it, and Cancel is the
        /// CancelButton, so Escape clicks it. All value text boxes are read-only, so only the
        /// combos and spinners can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GpsForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label0 = new Label();
            this.comboBoxGpsEn = new ComboBox();
            this.label1 = new Label();
            this.comboBoxGpsSource = new ComboBox();
            this.label3 = new Label();
            this.comboBoxGGA = new ComboBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.comboBoxVTG = new ComboBox();
            this.comboBoxZDA = new ComboBox();
            this.comboBoxGST = new ComboBox();
            this.comboBoxGSV = new ComboBox();
            this.comboBoxRMC = new ComboBox();
            this.comboBoxGSA = new ComboBox();
            this.comboBoxRAW = new ComboBox();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label2 = new Label();
            this.textBoxGpsType = new TextBox();
            this.label19 = new Label();
            this.comboBoxGlide = new ComboBox();
            this.numericUpDownMask = new NumericUpDown();
            this.textBoxIntBaud = new TextBox();
            this.textBoxFirmware = new TextBox();
            this.comboBoxExtBaud = new ComboBox();
            this.label7 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.labelElevMask = new Label();
            this.labelAntHeight = new Label();
            this.label17 = new Label();
            this.label18 = new Label();
            this.textBoxSN = new TextBox();
            this.numericUpDownHeight = new NumericUpDown();
            this.textBoxIP = new TextBox();
            this.panelButtons = new Panel();
            this.buttonCancel = new Button();
            this.buttonApply = new Button();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label16 = new Label();
            this.textBoxPort = new TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label0, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGpsEn, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGpsSource, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGGA, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxVTG, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxZDA, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGST, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGSV, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxRMC, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxGSA, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxRAW, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 9);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(399, 341);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(396, 310);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // label0
            // 
            this.label0.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label0.AutoSize = true;
            this.label0.Location = new System.Drawing.Point(3, 8);
            this.label0.Name = "label0";
            this.label0.Size = new System.Drawing.Size(41, 15);
            this.label0.TabIndex = 5;
            this.label0.Text = "GNSS";
            // 
            // comboBoxGpsEn
            // 
            this.comboBoxGpsEn.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGpsEn.Enabled = false;
            this.comboBoxGpsEn.FormattingEnabled = true;
            this.comboBoxGpsEn.Location = new System.Drawing.Point(153, 4);
            this.comboBoxGpsEn.Name = "comboBoxGpsEn";
            this.comboBoxGpsEn.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGpsEn.TabIndex = 21;
            this.comboBoxGpsEn.TabStop = false;
            this.comboBoxGpsEn.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "Source";
            // 
            // comboBoxGpsSource
            // 
            this.comboBoxGpsSource.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGpsSource.Enabled = false;
            this.comboBoxGpsSource.FormattingEnabled = true;
            this.comboBoxGpsSource.Location = new System.Drawing.Point(153, 35);
            this.comboBoxGpsSource.Name = "comboBoxGpsSource";
            this.comboBoxGpsSource.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGpsSource.TabIndex = 22;
            this.comboBoxGpsSource.TabStop = false;
            this.comboBoxGpsSource.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "GGA";
            // 
            // comboBoxGGA
            // 
            this.comboBoxGGA.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGGA.Enabled = false;
            this.comboBoxGGA.FormattingEnabled = true;
            this.comboBoxGGA.Location = new System.Drawing.Point(153, 66);
            this.comboBoxGGA.Name = "comboBoxGGA";
            this.comboBoxGGA.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGGA.TabIndex = 44;
            this.comboBoxGGA.TabStop = false;
            this.comboBoxGGA.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 101);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 15);
            this.label8.TabIndex = 19;
            this.label8.Text = "VTG";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 132);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(30, 15);
            this.label9.TabIndex = 20;
            this.label9.Text = "ZDA";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 163);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "GST";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 15);
            this.label5.TabIndex = 3;
            this.label5.Text = "GSV";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 225);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 15);
            this.label6.TabIndex = 4;
            this.label6.Text = "RMC";
            // 
            // comboBoxVTG
            // 
            this.comboBoxVTG.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxVTG.Enabled = false;
            this.comboBoxVTG.FormattingEnabled = true;
            this.comboBoxVTG.Location = new System.Drawing.Point(153, 97);
            this.comboBoxVTG.Name = "comboBoxVTG";
            this.comboBoxVTG.Size = new System.Drawing.Size(240, 23);
            this.comboBoxVTG.TabIndex = 24;
            this.comboBoxVTG.TabStop = false;
            this.comboBoxVTG.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxZDA
            // 
            this.comboBoxZDA.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxZDA.Enabled = false;
            this.comboBoxZDA.FormattingEnabled = true;
            this.comboBoxZDA.Location = new System.Drawing.Point(153, 128);
            this.comboBoxZDA.Name = "comboBoxZDA";
            this.comboBoxZDA.Size = new System.Drawing.Size(240, 23);
            this.comboBoxZDA.TabIndex = 25;
            this.comboBoxZDA.TabStop = false;
            this.comboBoxZDA.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxGST
            // 
            this.comboBoxGST.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGST.Enabled = false;
            this.comboBoxGST.FormattingEnabled = true;
            this.comboBoxGST.Location = new System.Drawing.Point(153, 159);
            this.comboBoxGST.Name = "comboBoxGST";
            this.comboBoxGST.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGST.TabIndex = 27;
            this.comboBoxGST.TabStop = false;
            this.comboBoxGST.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxGSV
            // 
            this.comboBoxGSV.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGSV.Enabled = false;
            this.comboBoxGSV.FormattingEnabled = true;
            this.comboBoxGSV.Location = new System.Drawing.Point(153, 190);
            this.comboBoxGSV.Name = "comboBoxGSV";
            this.comboBoxGSV.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGSV.TabIndex = 28;
            this.comboBoxGSV.TabStop = false;
            this.comboBoxGSV.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxRMC
            // 
            this.comboBoxRMC.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.comboBoxRMC.Enabled = false;
			this.comboBoxRMC.FormattingEnabled = true;
            this.comboBoxRMC.Location = new System.Drawing.Point(153, 221);
            this.comboBoxRMC.Name = "comboBoxRMC";
            this.comboBoxRMC.Size = new System.Drawing.Size(240, 23);
            this.comboBoxRMC.TabIndex = 30;
            this.comboBoxRMC.TabStop = false;
            this.comboBoxRMC.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxGSA
            // 
            this.comboBoxGSA.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGSA.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxGSA.Enabled = false;
            this.comboBoxGSA.FormattingEnabled = true;
            this.comboBoxGSA.Location = new System.Drawing.Point(153, 253);
            this.comboBoxGSA.Name = "comboBoxGSA";
            this.comboBoxGSA.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGSA.TabIndex = 46;
            this.comboBoxGSA.TabStop = false;
            this.comboBoxGSA.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxRAW
            // 
            this.comboBoxRAW.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxRAW.Enabled = false;
            this.comboBoxRAW.FormattingEnabled = true;
            this.comboBoxRAW.Location = new System.Drawing.Point(153, 284);
            this.comboBoxRAW.Name = "comboBoxRAW";
            this.comboBoxRAW.Size = new System.Drawing.Size(240, 23);
            this.comboBoxRAW.TabIndex = 47;
            this.comboBoxRAW.TabStop = false;
            this.comboBoxRAW.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 256);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(31, 15);
            this.label11.TabIndex = 34;
            this.label11.Text = "GSA";
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 287);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 15);
            this.label12.TabIndex = 35;
            this.label12.Text = "RAW";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Type";
            // 
            // textBoxGpsType
            // 
            this.textBoxGpsType.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxGpsType.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxGpsType.Enabled = false;
            this.textBoxGpsType.Location = new System.Drawing.Point(153, 129);
            this.textBoxGpsType.Name = "textBoxGpsType";
            this.textBoxGpsType.ReadOnly = true;
            this.textBoxGpsType.Size = new System.Drawing.Size(240, 21);
            this.textBoxGpsType.TabIndex = 32;
            this.textBoxGpsType.TabStop = false;
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(3, 287);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(87, 15);
            this.label19.TabIndex = 42;
            this.label19.Text = "NovAtel GLIDE";
            // 
            // comboBoxGlide
            // 
            this.comboBoxGlide.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxGlide.Enabled = false;
            this.comboBoxGlide.FormattingEnabled = true;
            this.comboBoxGlide.Location = new System.Drawing.Point(153, 283);
            this.comboBoxGlide.Name = "comboBoxGlide";
            this.comboBoxGlide.Size = new System.Drawing.Size(240, 23);
            this.comboBoxGlide.TabIndex = 25;
            this.comboBoxGlide.TabStop = false;
            this.comboBoxGlide.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // numericUpDownMask
            // 
            this.numericUpDownMask.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericUpDownMask.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownMask.Enabled = false;
            this.numericUpDownMask.Location = new System.Drawing.Point(153, 67);
            this.numericUpDownMask.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.numericUpDownMask.Name = "numericUpDownMask";
            this.numericUpDownMask.Size = new System.Drawing.Size(240, 21);
            this.numericUpDownMask.TabIndex = 54;
            this.numericUpDownMask.TabStop = false;
            this.numericUpDownMask.ValueChanged += new EventHandler(this.valueChanged);
            // 
            // textBoxIntBaud
            // 
            this.textBoxIntBaud.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxIntBaud.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxIntBaud.Enabled = false;
            this.textBoxIntBaud.Location = new System.Drawing.Point(153, 5);
            this.textBoxIntBaud.Name = "textBoxIntBaud";
            this.textBoxIntBaud.ReadOnly = true;
            this.textBoxIntBaud.Size = new System.Drawing.Size(240, 21);
            this.textBoxIntBaud.TabIndex = 53;
            this.textBoxIntBaud.TabStop = false;
            // 
            // textBoxFirmware
            // 
            this.textBoxFirmware.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxFirmware.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFirmware.Enabled = false;
            this.textBoxFirmware.Location = new System.Drawing.Point(153, 191);
            this.textBoxFirmware.Name = "textBoxFirmware";
            this.textBoxFirmware.ReadOnly = true;
            this.textBoxFirmware.Size = new System.Drawing.Size(240, 21);
            this.textBoxFirmware.TabIndex = 52;
            this.textBoxFirmware.TabStop = false;
            // 
            // comboBoxExtBaud
            // 
            this.comboBoxExtBaud.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxExtBaud.Enabled = false;
            this.comboBoxExtBaud.FormattingEnabled = true;
            this.comboBoxExtBaud.Location = new System.Drawing.Point(153, 35);
            this.comboBoxExtBaud.Name = "comboBoxExtBaud";
            this.comboBoxExtBaud.Size = new System.Drawing.Size(240, 23);
            this.comboBoxExtBaud.TabIndex = 49;
            this.comboBoxExtBaud.TabStop = false;
            this.comboBoxExtBaud.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 194);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 15);
            this.label7.TabIndex = 17;
            this.label7.Text = "GNSS firmware";
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(116, 15);
            this.label13.TabIndex = 36;
            this.label13.Text = "Internal GNSS baud";
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 39);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(120, 15);
            this.label14.TabIndex = 37;
            this.label14.Text = "External GNSS baud";
            // 
            // labelElevMask
            // 
            this.labelElevMask.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelElevMask.AutoSize = true;
            this.labelElevMask.Location = new System.Drawing.Point(3, 70);
            this.labelElevMask.Name = "labelElevMask";
            this.labelElevMask.Size = new System.Drawing.Size(106, 15);
            this.labelElevMask.TabIndex = 38;
            this.labelElevMask.Text = "Elevation mask (°)";
            // 
            // labelAntHeight
            // 
            this.labelAntHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelAntHeight.AutoSize = true;
            this.labelAntHeight.Location = new System.Drawing.Point(3, 101);
            this.labelAntHeight.Name = "labelAntHeight";
            this.labelAntHeight.Size = new System.Drawing.Size(111, 15);
            this.labelAntHeight.TabIndex = 39;
            this.labelAntHeight.Text = "Antenna height (m)";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(3, 225);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(102, 15);
            this.label17.TabIndex = 40;
            this.label17.Text = "GNSS IP address";
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(3, 163);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(120, 15);
            this.label18.TabIndex = 41;
            this.label18.Text = "GNSS serial number";
            // 
            // textBoxSN
            // 
            this.textBoxSN.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxSN.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSN.Enabled = false;
            this.textBoxSN.Location = new System.Drawing.Point(153, 160);
            this.textBoxSN.Name = "textBoxSN";
            this.textBoxSN.ReadOnly = true;
            this.textBoxSN.Size = new System.Drawing.Size(240, 21);
            this.textBoxSN.TabIndex = 43;
            this.textBoxSN.TabStop = false;
            // 
            // numericUpDownHeight
            // 
            this.numericUpDownHeight.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericUpDownHeight.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownHeight.DecimalPlaces = 2;
            this.numericUpDownHeight.Enabled = false;
            this.numericUpDownHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownHeight.Location = new System.Drawing.Point(153, 98);
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Size = new System.Drawing.Size(240, 21);
            this.numericUpDownHeight.TabIndex = 23;
            this.numericUpDownHeight.TabStop = false;
            this.numericUpDownHeight.ValueChanged += new EventHandler(this.valueChanged);
            // 
            // textBoxIP
            // 
            this.textBoxIP.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxIP.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxIP.Location = new System.Drawing.Point(153, 222);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.ReadOnly = true;
            this.textBoxIP.Size = new System.Drawing.Size(240, 21);
            this.textBoxIP.TabIndex = 51;
            this.textBoxIP.TabStop = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 321);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new Padding(0, 0, 23, 0);
            this.panelButtons.Size = new System.Drawing.Size(804, 48);
            this.panelButtons.TabIndex = 31;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(600, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 25);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
			this.buttonApply.Location = new System.Drawing.Point(700, 8);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.RightToLeft = RightToLeft.Yes;
			this.buttonApply.Size = new System.Drawing.Size(72, 25);
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel2, 1, 0);
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.MaximumSize = new System.Drawing.Size(804, 347);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(804, 319);
			this.tableLayoutPanel.TabIndex = 32;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.textBoxGpsType, 1, 4);
			this.tableLayoutPanel2.Controls.Add(this.label2, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.textBoxIP, 1, 7);
			this.tableLayoutPanel2.Controls.Add(this.label17, 0, 7);
			this.tableLayoutPanel2.Controls.Add(this.comboBoxGlide, 1, 9);
			this.tableLayoutPanel2.Controls.Add(this.label19, 0, 9);
			this.tableLayoutPanel2.Controls.Add(this.label13, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.textBoxIntBaud, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label14, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.comboBoxExtBaud, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelElevMask, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.numericUpDownMask, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.labelAntHeight, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.numericUpDownHeight, 1, 3);
			this.tableLayoutPanel2.Controls.Add(this.label18, 0, 5);
			this.tableLayoutPanel2.Controls.Add(this.textBoxSN, 1, 5);
			this.tableLayoutPanel2.Controls.Add(this.label16, 0, 8);
			this.tableLayoutPanel2.Controls.Add(this.textBoxPort, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.textBoxFirmware, 1, 6);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(405, 3);
			this.tableLayoutPanel2.MaximumSize = new System.Drawing.Size(399, 310);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 10;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(396, 310);
			this.tableLayoutPanel2.TabIndex = 2;
			// 
			// label16
			// 
			this.label16.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(3, 256);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(95, 15);
			this.label16.TabIndex = 55;
			this.label16.Text = "GNSS RAW port";
			// 
			// textBoxPort
			// 
			this.textBoxPort.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.textBoxPort.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxPort.Enabled = false;
			this.textBoxPort.Location = new System.Drawing.Point(153, 253);
			this.textBoxPort.Name = "textBoxPort";
			this.textBoxPort.ReadOnly = true;
			this.textBoxPort.Size = new System.Drawing.Size(240, 21);
			this.textBoxPort.TabIndex = 56;
			this.textBoxPort.TabStop = false;
			// 
			// GpsForm
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(804, 369);
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.panelButtons);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(820, 434);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 200);
			this.Name = "GpsForm";
			this.Text = "GNSS";
			this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

        }
    }
}
