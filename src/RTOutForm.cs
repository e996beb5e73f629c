/*
 * A Windows Forms dialog that shows and edits real-time output settings held in one RTOutData
 * object, with a reader-writer lock guarding that object. Settings arrive through
 * updateSettingsFromFile, which parses them into data and collects per-field range errors.
 * updateGUIFromSettings then copies them into the controls, but only while data.updated is set and
 * changed is false. Apply copies the controls back into data and, for software 3.2.0 or newer,
 * builds a frame and sends it. Cancel clears the updated flag, and closing the window only hides
 * it so the same instance is reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace QUALABEX
{
    public class RTOutForm : Form
    {
        /// <summary>
        /// Both ids pass the id checks in the update methods. Apply tries 226 first when the
        /// version is at least 3.2.0, and otherwise uses 98.
        /// </summary>
        private const byte PID_RTOUT = 98;
        private const byte PID_ACTIVATE_RTOUT = 226;

        private bool messageBoxBeginDisplayed = false;
        /// <summary>
        /// Drops a message while another box from this method is still open. MessageBox.Show is
        /// modal, so without the flag a re-entrant call on the UI thread could stack a second
        /// notice on top of the first.
        /// </summary>
        private void MessageBox_Show(String msg)
        {
            if (messageBoxBeginDisplayed)
                return;

            messageBoxBeginDisplayed = true;

            System.Windows.Forms.MessageBox.Show(msg);

            messageBoxBeginDisplayed = false;
        }

        private IContainer components = null;
        private Panel panelButtons;
        private Button buttonCancel;
        private Button buttonApply;
        private TableLayoutPanel tableLayoutPanel;
        private Label label0;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label8;
        private Label label9;
        private ComboBox comboBoxFormat;
        private ComboBox comboBoxPrefix;
        private ComboBox comboBoxBT;
        private ComboBox comboBoxEthernet;
        private ComboBox comboBoxSerialBaud;
        private TextBox textBoxIP;
        private TextBox textBoxPort;

        /// <summary>
        /// Every use takes this lock with a 500 ms timeout and reports false on timeout instead of
        /// blocking the UI thread.
        /// </summary>
        private ReaderWriterLockSlim lockData = new ReaderWriterLockSlim();
        private RTOutData data = new RTOutData();
        /// <summary>
        /// Filled by data.makeFrame, which returns how many leading bytes of the buffer are to be
        /// sent.
        /// </summary>
        private byte[]  dataToSend = new byte[1026];
        /// <summary>
        /// Filled by data.updateValues. Entry i maps to a control in updateRangeErrColor (0 serial,
        /// 1 BT, 2 Ethernet, 3 format, 4 prefix), and a non-empty string marks that field as out of
        /// range.
        /// </summary>
        private List<string> rangeErrList  = new List<string>();

        /// <summary>
        /// The old RT output id; the new one (from 3.2.0) is 226.
        /// </summary>
        public const int file_id = 98;

        /// <summary>
        /// Starts true, so updateGUIFromSettings leaves the controls alone until Cancel or Apply
        /// clears it.
        /// </summary>
        public bool changed = true;
        private  string softwareVersion = string.Empty;

        public RTOutForm()
        {
            // resetForm disables the table and Cancel, so the dialog stays inert until settings
            // are loaded into it.
            InitializeComponent();
            resetForm();
        }

        /// <summary>
        /// Apply stays enabled only for 3.2.0 or newer. The same version string also selects the
        /// red change markers and the frame send.
        /// </summary>
        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
            data.setVersion(s_ver);

            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
                this.buttonApply.Enabled = true;
            else
                this.buttonApply.Enabled = false;
        }
    
        /// <summary>
        /// Reloads each combo's choices from the lists in data and clears and disables every field.
        /// Callers run it while holding lockData, because it reads data.
        /// </summary>
        private void initForm()
        {
            comboBoxFormat.Enabled = false;
            comboBoxFormat.Text = "";
            comboBoxFormat.Items.Clear();
            comboBoxFormat.Items.AddRange(data.realTimeFormat_list.ToArray());

            comboBoxPrefix.Enabled = false;
            comboBoxPrefix.Text = "";
            comboBoxPrefix.Items.Clear();
            comboBoxPrefix.Items.AddRange(data.posTimePrefix_list.ToArray());

            comboBoxSerialBaud.Enabled = false;
            comboBoxSerialBaud.Text = "";
            comboBoxSerialBaud.Items.Clear();
            comboBoxSerialBaud.Items.AddRange(data.serialBaud_list.ToArray());

            comboBoxBT.Enabled = false;
            comboBoxBT.Text = "";
            comboBoxBT.Items.Clear();
            comboBoxBT.Items.AddRange(data.blueTooth_list.ToArray());

            comboBoxEthernet.Enabled = false;
            comboBoxEthernet.Text = "";
            comboBoxEthernet.Items.Clear();
            comboBoxEthernet.Items.AddRange(data.ethernet_list.ToArray());

            textBoxIP.Enabled = false;
            textBoxIP.Text = "";

            textBoxPort.Enabled = false;
            textBoxPort.Text = "";

            tableLayoutPanel.Enabled = true;
            buttonCancel.Enabled = true;
        }
        
        /// <summary>
        /// Returns false and changes nothing if the write lock is not free within 500 ms. initForm
        /// re-enables the table and Cancel, so the two lines after it disable them again.
        /// </summary>
        public bool resetForm()
        {
            bool RetFlag = false;
            if (lockData.TryEnterWriteLock(500))
            {
                try
                {
                    data.resetToDefault();
                    initForm();
                    clearColor();
                    clearErrorColor();
                    tableLayoutPanel.Enabled = false;
                    buttonCancel.Enabled = false;
                }
                finally
                {
                    lockData.ExitWriteLock();
                }
                RetFlag = true;
            }
            return RetFlag;
        }

        /// <summary>
        /// A lock timeout also returns false, so the caller cannot tell a timeout apart from "not
        /// updated".
        /// </summary>
        public bool getUpdateFlag()
        {
            if (lockData.TryEnterReadLock(500))
            {
                bool  rVal = false;
                try
                {
                    rVal = data.updated;
                }
                finally
                {
                    lockData.ExitReadLock();
                }
                return rVal;
            }
            else
                return false;
        }

        public bool setUpdateFlag(bool updated)
        {
            if (lockData.TryEnterWriteLock(500))
            {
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
            else
                return false;
        }

        public string GetFormat
        {
            get { return data.realTimeFormat; }
        }

        public string GetEthEn
        {
            get { return data.ethernet; }
        }
        
        /// <summary>
        /// Accepts only the two RT-OUT ids. On success it returns data.updated, so a parse that
        /// leaves updated unset also returns false. On failure the notice joins the error strings
        /// with no separator, and it is shown only while the form is visible.
        /// </summary>
        public bool updateSettingsFromFile(byte id, string file)
        {
            if (lockData.TryEnterWriteLock(500))
            {
                bool  rVal = false;
                string notice = null;
                try
                {
                    if (id == PID_RTOUT || id == PID_ACTIVATE_RTOUT)
                    {
                        rangeErrList.Clear();

                        if (data.updateValues(id, file, rangeErrList))
                            rVal = data.updated;
                        else
                        {
                            if (this.Visible)
                                notice = "Notice, Error!!!\nRT-OUT Settings not applied\n" + string.Concat(rangeErrList);

                            rVal = false;
                        }
                    }
                    else
                        rVal = false;
                }
                finally
                {
                    lockData.ExitWriteLock();
                }
                // Shown once the lock is released, so the box keeps no other user of the data
                // waiting.
                if (notice != null)
                    MessageBox_Show(notice);
                return rVal;
            }
            else
                return false;
        }

        /// <summary>
        /// Copies data into the controls under the read lock. It returns false when data is not
        /// updated, when changed is still true, or when any step throws; the finally still releases
        /// the lock in that last case.
        /// </summary>
        public bool updateGUIFromSettings(int id)
        {
            bool  rVal = false;
            if (lockData.TryEnterReadLock(500))
            {
                try
                {
                    if (id == PID_RTOUT || id == PID_ACTIVATE_RTOUT)
                    {
                        if (data.updated && !changed)
                        {
                            try
                            {
                                initForm();

                                if (data.ethernetIP.Length > 0)
                                {
                                    textBoxIP.Text = data.ethernetIP;
                                    textBoxIP.Enabled = true;
                                }

                                if (data.ethernetPort.Length > 0)
                                {
                                    textBoxPort.Text = data.ethernetPort;
                                    textBoxPort.Enabled = true;
                                }

                                // When the combo holds choices, the stored value is selected from
                                // them. When the list is empty, the value is added as the only
                                // item, so it can still be shown and selected.
                                if (comboBoxFormat.Items != null && data.realTimeFormat.Length > 0)
                                {
                                    if (comboBoxFormat.Items.Count > 0)
                                    {
                                        comboBoxFormat.SelectedItem = data.realTimeFormat;
                                        comboBoxFormat.Enabled = true;
                                    }
                                    else
                                    {
                                        comboBoxFormat.Items.Add(data.realTimeFormat);
                                        comboBoxFormat.SelectedItem = data.realTimeFormat;
                                        comboBoxFormat.Enabled = true;
                                    }
                                }
                                else
                                    comboBoxFormat.Enabled = false;

                                if (comboBoxPrefix.Items != null && data.posTimePrefix.Length > 0)
                                {
                                    if (comboBoxPrefix.Items.Count > 0)
                                    {
                                        comboBoxPrefix.SelectedItem = data.posTimePrefix;
                                        comboBoxPrefix.Enabled = true;
                                    }
                                    else
                                    {
                                        comboBoxPrefix.Items.Add(data.posTimePrefix);
                                        comboBoxPrefix.SelectedItem = data.posTimePrefix;
                                        comboBoxPrefix.Enabled = true;
                                    }
                                }
                                else
                                    comboBoxPrefix.Enabled = false;

                                if (comboBoxSerialBaud.Items != null && data.serialBaud.Length > 0)
                                {
                                    if (comboBoxSerialBaud.Items.Count > 0)
                                    {
                                        comboBoxSerialBaud.SelectedItem = data.serialBaud;
                                        comboBoxSerialBaud.Enabled = true;
                                    }
                                    else
                                    {
                                        comboBoxSerialBaud.Items.Add(data.serialBaud);
                                        comboBoxSerialBaud.SelectedItem = data.serialBaud;
                                        comboBoxSerialBaud.Enabled = true;
                                    }
                                }
                                else
                                    comboBoxSerialBaud.Enabled = false;

                                if (comboBoxBT.Items != null && data.blueTooth.Length > 0)
                                {
                                    if (comboBoxBT.Items.Count > 0)
                                    {
                                        comboBoxBT.SelectedItem = data.blueTooth;
                                        comboBoxBT.Enabled = true;
                                    }
                                    else
                                    {
                                        comboBoxBT.Items.Add(data.blueTooth);
                                        comboBoxBT.SelectedItem = data.blueTooth;
                                        comboBoxBT.Enabled = true;
                                    }
                                }
                                else
                                    comboBoxBT.Enabled = false;

                                if (comboBoxEthernet.Items != null && data.ethernet.Length > 0)
                                {
                                    if (comboBoxEthernet.Items.Count > 0)
                                    {
                                        comboBoxEthernet.SelectedItem = data.ethernet;
                                        comboBoxEthernet.Enabled = true;
                                    }
                                    else
                                    {
                                        comboBoxEthernet.Items.Add(data.ethernet);
                                        comboBoxEthernet.SelectedItem = data.ethernet;
                                        comboBoxEthernet.Enabled = true;
                                    }
                                }
                                else
                                    comboBoxEthernet.Enabled = false;

                                // Setting SelectedItem raises SelectedIndexChanged, which runs
                                // valueChanged and may turn Apply and the combo red. clearColor
                                // resets Apply, and updateRangeErrColor then recolors every combo
                                // from the range errors. Leaving changed true blocks further
                                // refreshes until Cancel or Apply.
                                changed = true;
                                clearColor();
                                updateRangeErrColor();
                                rVal = true;
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }
                    }
                    else
                        rVal = false;
                }
                finally
                {
                    lockData.ExitReadLock();
                }
                return rVal;
            }
            return rVal;
        }

        /// <summary>
        /// Copies only non-empty values, so a blank box or a missing selection keeps the value
        /// already in data. A selected item that is not a string makes the cast throw, and the
        /// method returns false. The id only gates entry, since both ids take the same path.
        /// </summary>
        private bool updateSettingsFromGUI(int id)
        {
            bool  rVal = false;
            if (lockData.TryEnterWriteLock(500))
            {
                try
                {
                    if (id == PID_RTOUT || id == PID_ACTIVATE_RTOUT)
                    {
                        try
                        {
                            if (textBoxIP.Text.Length > 0)
                                data.ethernetIP = textBoxIP.Text;

                            if (textBoxPort.Text.Length > 0)
                                data.ethernetPort = textBoxPort.Text;

                            if (comboBoxFormat.SelectedItem != null && ((string)comboBoxFormat.SelectedItem).Length > 0)
                                data.realTimeFormat = (string)comboBoxFormat.SelectedItem;

                            if (comboBoxPrefix.SelectedItem != null && ((string)comboBoxPrefix.SelectedItem).Length > 0)
                                data.posTimePrefix = (string)comboBoxPrefix.SelectedItem;

                            if (comboBoxSerialBaud.SelectedItem != null && ((string)comboBoxSerialBaud.SelectedItem).Length > 0)
                                data.serialBaud = (string)comboBoxSerialBaud.SelectedItem;

                            if (comboBoxBT.SelectedItem != null && ((string)comboBoxBT.SelectedItem).Length > 0)
                                data.blueTooth = (string)comboBoxBT.SelectedItem;

                            if (comboBoxEthernet.SelectedItem != null && ((string)comboBoxEthernet.SelectedItem).Length > 0)
                                data.ethernet = (string)comboBoxEthernet.SelectedItem;

                            rVal = true;
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    else
                        rVal = false;
                }
                finally
                {
                    lockData.ExitWriteLock();
                }

                return rVal;
            }
            return rVal;
        }

        /// <summary>
        /// Missing entries count as no error. For example, ["", "x", ""] colors only the BT combo
        /// red; format and prefix stay black because the count is 3.
        /// </summary>
        private void updateRangeErrColor()
        {
            if (rangeErrList.Count > 0 && rangeErrList[0].Length > 0)
                comboBoxSerialBaud.ForeColor = Color.Red;
            else
                comboBoxSerialBaud.ForeColor = Color.Black;

            if (rangeErrList.Count > 1 && rangeErrList[1].Length > 0)
                comboBoxBT.ForeColor = Color.Red;
            else
                comboBoxBT.ForeColor = Color.Black;

            if (rangeErrList.Count > 2 && rangeErrList[2].Length > 0)
                comboBoxEthernet.ForeColor = Color.Red;
            else
                comboBoxEthernet.ForeColor = Color.Black;

            if (rangeErrList.Count > 3 && rangeErrList[3].Length > 0)
                comboBoxFormat.ForeColor = Color.Red;
            else
                comboBoxFormat.ForeColor = Color.Black;

            if (rangeErrList.Count> 4 && rangeErrList[4].Length > 0)
                comboBoxPrefix.ForeColor = Color.Red;
            else
                comboBoxPrefix.ForeColor = Color.Black;
        }

        public void clearColor()
        {
            buttonApply.ForeColor = Color.Black;
        }

        public void clearErrorColor()
        {
            comboBoxSerialBaud.ForeColor = Color.Black;
            comboBoxBT.ForeColor = Color.Black;
            comboBoxEthernet.ForeColor = Color.Black;
            comboBoxFormat.ForeColor = Color.Black;
            comboBoxPrefix.ForeColor = Color.Black;
        }

        private  void selectedIndexChanged(object sender, EventArgs e)
        {
            valueChanged(sender, e);
        }

        /// <summary>
        /// Marks the form as edited for every version, but colors the sender and Apply red only
        /// from 3.2.0. The sender must be a Control.
        /// </summary>
        private  void valueChanged(object sender, EventArgs e)
        {
            changed = true;

            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                buttonApply.ForeColor = Color.Red;
                (sender as Control).ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Clears data.updated, so updateGUIFromSettings does nothing until a new file update sets
        /// it again. changed, colors and the Apply marker are reset even if the lock times out.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (lockData.TryEnterWriteLock(500))
            {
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
        /// A fileError of "1" blocks Apply entirely and discards the pending edit markers.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                changed = false;
                clearColor();
                clearErrorColor();
                return;
            }

            // && binds tighter than ||, so for 3.2.0+ the copy is tried with 226 and, if that
            // returns false, again with 98. Older versions go straight to 98. The frame is built
            // and sent only for 3.2.0 or newer.
            if ((Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") && updateSettingsFromGUI(PID_ACTIVATE_RTOUT) || updateSettingsFromGUI(PID_RTOUT)))
            {
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
                {
                    int  bufSize = data.makeFrame(ref dataToSend);
                    Utility.SendFileToEvlatec(ref dataToSend, bufSize);
                }
                setUpdateFlag(false);
                changed = false;
                clearColor();
                clearErrorColor();
            }
        }

        /// <summary>
        /// Cancelling the close keeps the instance and its controls alive for the next time it is
        /// shown; resources are released only through Dispose.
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

        /// <summary>
        /// Builds a 7-row grid with 31 px rows and a 150 px label column. Every combo's
        /// SelectedIndexChanged is wired to valueChanged. The IP and port boxes are read-only, so
        /// those values are only displayed and then copied back on Apply. Apply starts disabled
        /// until setVersion enables it. Enter triggers Apply and Escape triggers Cancel through
        /// AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RTOutForm));
            this.panelButtons = new Panel();
            this.buttonCancel = new Button();
            this.buttonApply = new Button();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.label0 = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.comboBoxFormat = new ComboBox();
            this.comboBoxPrefix = new ComboBox();
            this.comboBoxSerialBaud = new ComboBox();
            this.comboBoxBT = new ComboBox();
            this.comboBoxEthernet = new ComboBox();
            this.textBoxIP = new TextBox();
            this.textBoxPort = new TextBox();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 229);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(424, 47);
            this.panelButtons.TabIndex = 31;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(213, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(72, 25);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new Point(313, 8);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.RightToLeft = RightToLeft.Yes;
            this.buttonApply.Size = new Size(72, 25);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.label0, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.label8, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.label9, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.comboBoxFormat, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxPrefix, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSerialBaud, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.comboBoxBT, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.comboBoxEthernet, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxIP, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.textBoxPort, 1, 6);
            this.tableLayoutPanel.Location = new Point(3, 3);
            this.tableLayoutPanel.MaximumSize = new Size(417, 217);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.Size = new Size(417, 217);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // label0
            // 
            this.label0.Anchor = AnchorStyles.Left;
            this.label0.AutoSize = true;
            this.label0.Location = new Point(3, 8);
            this.label0.Name = "label0";
            this.label0.Size = new Size(65, 15);
            this.label0.TabIndex = 5;
            this.label0.Text = "RT Format";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "POS NMEA prefix";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 70);
            this.label2.Name = "label2";
            this.label2.Size = new Size(45, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "RS232";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 101);
            this.label3.Name = "label3";
            this.label3.Size = new Size(22, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "BT";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 194);
            this.label4.Name = "label4";
            this.label4.Size = new Size(78, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "Ethernet Port";
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(3, 132);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 15);
            this.label8.TabIndex = 19;
            this.label8.Text = "Ethernet";
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(3, 163);
            this.label9.Name = "label9";
            this.label9.Size = new Size(67, 15);
            this.label9.TabIndex = 20;
            this.label9.Text = "Ethernet IP";
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxFormat.BackColor = SystemColors.Window;
            this.comboBoxFormat.Enabled = false;
            this.comboBoxFormat.FormattingEnabled = true;
            this.comboBoxFormat.Location = new Point(153, 5);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new Size(261, 23);
            this.comboBoxFormat.TabIndex = 21;
            this.comboBoxFormat.TabStop = false;
            this.comboBoxFormat.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxPrefix
            // 
            this.comboBoxPrefix.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxPrefix.Enabled = false;
            this.comboBoxPrefix.FormattingEnabled = true;
            this.comboBoxPrefix.Location = new Point(153, 36);
            this.comboBoxPrefix.Name = "comboBoxPrefix";
            this.comboBoxPrefix.Size = new Size(261, 23);
            this.comboBoxPrefix.TabIndex = 22;
            this.comboBoxPrefix.TabStop = false;
            this.comboBoxPrefix.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxSerialBaud
            // 
            this.comboBoxSerialBaud.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxSerialBaud.Enabled = false;
            this.comboBoxSerialBaud.FormattingEnabled = true;
            this.comboBoxSerialBaud.Location = new Point(153, 67);
            this.comboBoxSerialBaud.Name = "comboBoxSerialBaud";
            this.comboBoxSerialBaud.Size = new Size(261, 23);
            this.comboBoxSerialBaud.TabIndex = 34;
            this.comboBoxSerialBaud.TabStop = false;
            this.comboBoxSerialBaud.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxBT
            // 
            this.comboBoxBT.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxBT.Enabled = false;
            this.comboBoxBT.FormattingEnabled = true;
            this.comboBoxBT.Location = new Point(153, 98);
            this.comboBoxBT.Name = "comboBoxBT";
            this.comboBoxBT.Size = new Size(261, 23);
            this.comboBoxBT.TabIndex = 25;
            this.comboBoxBT.TabStop = false;
            this.comboBoxBT.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // comboBoxEthernet
            // 
            this.comboBoxEthernet.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxEthernet.Enabled = false;
            this.comboBoxEthernet.FormattingEnabled = true;
            this.comboBoxEthernet.Location = new Point(153, 129);
            this.comboBoxEthernet.Name = "comboBoxEthernet";
            this.comboBoxEthernet.Size = new Size(261, 23);
            this.comboBoxEthernet.TabIndex = 27;
            this.comboBoxEthernet.TabStop = false;
            this.comboBoxEthernet.SelectedIndexChanged += new EventHandler(this.valueChanged);
            // 
            // textBoxIP
            // 
            this.textBoxIP.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxIP.BackColor = SystemColors.Window;
            this.textBoxIP.Enabled = false;
            this.textBoxIP.Location = new Point(153, 160);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.ReadOnly = true;
            this.textBoxIP.Size = new Size(261, 21);
            this.textBoxIP.TabIndex = 35;
            this.textBoxIP.TabStop = false;
            // 
            // textBoxPort
            // 
            this.textBoxPort.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPort.BackColor = SystemColors.Window;
            this.textBoxPort.Enabled = false;
            this.textBoxPort.Location = new Point(153, 191);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.ReadOnly = true;
            this.textBoxPort.Size = new Size(261, 21);
            this.textBoxPort.TabIndex = 36;
            this.textBoxPort.TabStop = false;
            // 
            // RTOutForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(424, 276);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.panelButtons);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new Size(440, 315);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(440, 315);
            this.Name = "RTOutForm";
            this.Text = "RTOUT";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
   }
}
