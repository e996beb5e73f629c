/*
 * Shows six sensor settings (heave, tide and compass enable and baud) in combo boxes backed by one
 * SensorsData object, which a ReaderWriterLockSlim guards together with the per-field error list.
 * A settings file is parsed into the data by updateSettingsFromFile under the write lock.
 * updateGUIFromSettings then refills the boxes from the data, but only when the data is marked
 * updated and no user edit is pending (changed is false). Edits mark the form changed and turn
 * controls red. Apply copies the selections back into the data and, on software version 3.2.0 or
 * later, builds a frame and sends it; Cancel drops the pending state. Closing only hides the form,
 * so its data lives on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    public partial class SensorsForm : Form
    {
        private bool messageBoxBeginDisplayed = false;
        /// <summary>
        /// Guards against re-entry: a message that arrives while a box from this method is still
        /// open is dropped rather than stacked on top of it.
        /// </summary>
        private void MessageBox_Show(string msg)
        {
            if (this.messageBoxBeginDisplayed == true)
            {
                return;
            }
            this.messageBoxBeginDisplayed = true;
            MessageBox.Show(msg);
            this.messageBoxBeginDisplayed = false;
        }

        /// <summary>
        /// Every locked method below waits at most 500 ms and returns false on timeout instead of
        /// blocking the caller.
        /// </summary>
        private ReaderWriterLockSlim lockData = new ReaderWriterLockSlim();

        private SensorsData data = new SensorsData();
        /// <summary>
        /// Frame buffer filled by data.makeFrame in buttonApply_Click; only the length makeFrame
        /// returns is sent.
        /// </summary>
        private byte[] dataToSend = new byte[1026];
        /// <summary>
        /// Filled by data.updateValues; updateRangeErrColor reads entries 0 to 5 as heave enable,
        /// heave baud, tide enable, tide baud, compass enable and compass baud, and any non-empty
        /// entry marks that field. The notice in updateSettingsFromFile joins all entries.
        /// </summary>
        private List<string> rangeErrList = new List<string>();

        /// <summary>
        /// The old sensors id; the new one (from 3.2.0) is 161.
        /// </summary>
        public const int file_id = 33;

        /// <summary>
        /// True while a user edit is pending; updateGUIFromSettings refreshes only when it is
        /// false. It starts true, so no refresh happens until Cancel or Apply has reset it.
        /// </summary>
        public bool changed = true;

        public SensorsForm()
        {
            InitializeComponent();
        }

        private string softwareVersion = string.Empty;
        /// <summary>
        /// Also decides whether Apply is usable: "3.1.9" leaves it disabled, "3.2.0" or any higher
        /// version enables it.
        /// </summary>
        public void setVersion(string s_ver)
        {
            this.softwareVersion = s_ver;
            data.setVersion(s_ver);
            if (Utility.isVersionEqualOrHigher(this.softwareVersion, "3.2.0"))
            {
                this.buttonApply.Enabled = true;
            }
            else
            {
                this.buttonApply.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds every box's item list from the lists in the data, so the values later selected
        /// by updateGUIFromSettings are matched against current entries. Boxes stay disabled until
        /// a value is selected. Callers hold the lock around this.
        /// </summary>
        private void initForm()
        {
            // Clear the combobox controls
            this.comboBoxHeaveEn.Enabled = false;
            this.comboBoxHeaveEn.Text = "";
            this.comboBoxHeaveEn.Items.Clear();
            this.comboBoxHeaveEn.Items.AddRange(this.data.HeaveEn_list.ToArray());

            this.comboBoxHeaveBaud.Enabled = false;
            this.comboBoxHeaveBaud.Text = "";
            this.comboBoxHeaveBaud.Items.Clear();
            this.comboBoxHeaveBaud.Items.AddRange(this.data.HeaveBaud_list.ToArray());

            this.comboBoxTideEn.Enabled = false;
            this.comboBoxTideEn.Text = "";
            this.comboBoxTideEn.Items.Clear();
            this.comboBoxTideEn.Items.AddRange(this.data.TideEn_list.ToArray());

            this.comboBoxTideBaud.Enabled = false;
            this.comboBoxTideBaud.Text = "";
            this.comboBoxTideBaud.Items.Clear();
            this.comboBoxTideBaud.Items.AddRange(this.data.TideBaud_list.ToArray());

            this.comboBoxCompassEn.Enabled = false;
            this.comboBoxCompassEn.Text = "";
            this.comboBoxCompassEn.Items.Clear();
            this.comboBoxCompassEn.Items.AddRange(this.data.CompassEn_list.ToArray());

            this.comboBoxCompassBaud.Enabled = false;
            this.comboBoxCompassBaud.Text = "";
            this.comboBoxCompassBaud.Items.Clear();
            this.comboBoxCompassBaud.Items.AddRange(this.data.CompassBaud_list.ToArray());

            this.tableLayoutPanel.Enabled = true;
            this.buttonCancel.Enabled = true;
        }

        /// <summary>
        /// Restores defaults and empties the boxes. It then disables the table and Cancel, undoing
        /// initForm's enabling, so nothing can be edited until settings arrive. Returns false,
        /// having changed nothing, if the write lock is not obtained within 500 ms.
        /// </summary>
        public bool resetForm()
        {
            if (this.lockData.TryEnterWriteLock(500))
            {
                try
                {
                    this.data.resetToDefault();
                    this.initForm();
                    this.clearColor();
                    this.clearErrorColor();
                    this.tableLayoutPanel.Enabled = false;
                    this.buttonCancel.Enabled = false;
                }
                finally
                {
                    this.lockData.ExitWriteLock();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A timeout also returns false, which callers cannot tell apart from "not updated".
        /// </summary>
        public bool getUpdateFlag()
        {
            if (this.lockData.TryEnterReadLock(500))
            {
                bool status = false;
                try
                {
                    status = this.data.updated;
                }
                finally
                {
                    this.lockData.ExitReadLock();
                }
                return status;
            }
            return false;
        }

        /// <summary>
        /// Returns false, leaving the flag unchanged, if the write lock times out.
        /// </summary>
        public bool setUpdateFlag(bool updated)
        {
            if (this.lockData.TryEnterWriteLock(500))
            {
                try
                {
                    this.data.updated = updated;
                }
                finally
                {
                    this.lockData.ExitWriteLock();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a settings file into the data. The result is false on timeout, on an unknown id
        /// or on failed parsing. On success the result is the data's updated flag rather than a
        /// plain true.
        /// </summary>
        public bool updateSettingsFromFile(byte id, string file)
        {
            if (this.lockData.TryEnterWriteLock(500))
            {
                bool status = false;
                string notice = null;
                try
                {
                    // Only the two sensor ids are handled: file_id (33) and 161. Any other id
                    // leaves the data and error list untouched.
                    if (id == file_id || id == 161)
                    {
                        // Cleared first so errors from an earlier file do not linger. On failure
                        // the entries stay here for updateRangeErrColor to colour the fields.
                        this.rangeErrList.Clear();                        
                        if(this.data.updateValues(id, file, this.rangeErrList))
                        {                            
                            status = this.data.updated;
                        }
                        else
                        {
                            if (this.Visible == true)
                            {
                                // The notice gives every field's reason and is shown only while
                                // the dialog is visible.
                                notice = "Notice, Error!!!\nSensors Settings not applied\n" + string.Concat(rangeErrList);
                            }                            
                            status = false;
                        }
                    }
                    else
                    {
                        status = false;
                    }
                }
                finally
                {
                    this.lockData.ExitWriteLock();
                }
                // Shown once the lock is released, so the box keeps no other user of the data
                // waiting.
                if (notice != null)
                    this.MessageBox_Show(notice);
                // Status is computed inside the lock, so it reflects the data as it was before the
                // lock was released.
                return status;
            }
            return false;
        }

        /// <summary>
        /// Copies the data into the boxes only when the id is a sensor id, the data is marked
        /// updated and no user edit is pending. In every other case it returns false without
        /// touching the controls. Controls and changed are modified here under the read lock.
        /// </summary>
        public bool updateGUIFromSettings(int id)
        {
            bool status = false;
            if (this.lockData.TryEnterReadLock(500))
            {
                try
                {
                    if (id == file_id || id == 161)
                    {
                        if (this.data.updated == true && !this.changed)
                        {
                            try
                            {
                                // Starts from freshly filled lists, so each selection below picks
                                // from the current entries.
                                this.initForm();
                                // Update combobox controls
                                if (this.comboBoxHeaveEn.Items != null && this.data.heaveEn.Length > 0)
                                {
                                    if (this.comboBoxHeaveEn.Items.Count > 0)
                                    {
                                        this.comboBoxHeaveEn.SelectedItem = this.data.heaveEn;
                                        this.comboBoxHeaveEn.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxHeaveEn.Items.Add(this.data.heaveEn);
                                        this.comboBoxHeaveEn.SelectedItem = this.data.heaveEn;
                                        this.comboBoxHeaveEn.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxHeaveEn.Enabled = false;
                                }

                                if (this.comboBoxHeaveBaud.Items != null && this.data.heaveBaud.Length > 0)
                                {
                                    if (this.comboBoxHeaveBaud.Items.Count > 0)
                                    {
                                        this.comboBoxHeaveBaud.SelectedItem = this.data.heaveBaud;
                                        this.comboBoxHeaveBaud.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxHeaveBaud.Items.Add(this.data.heaveBaud);
                                        this.comboBoxHeaveBaud.SelectedItem = this.data.heaveBaud;
                                        this.comboBoxHeaveBaud.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxHeaveBaud.Enabled = false;
                                }

                                if (this.comboBoxTideEn.Items != null && this.data.tideEn.Length > 0)
                                {
                                    if (this.comboBoxTideEn.Items.Count > 0)
                                    {
                                        this.comboBoxTideEn.SelectedItem = this.data.tideEn;
                                        this.comboBoxTideEn.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxTideEn.Items.Add(this.data.tideEn);
                                        this.comboBoxTideEn.SelectedItem = this.data.tideEn;
                                        this.comboBoxTideEn.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxTideEn.Enabled = false;
                                }

                                if (this.comboBoxTideBaud.Items != null && this.data.tideBaud.Length > 0)
                                {
                                    if (this.comboBoxTideBaud.Items.Count > 0)
                                    {
                                        this.comboBoxTideBaud.SelectedItem = this.data.tideBaud;
                                        this.comboBoxTideBaud.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxTideBaud.Items.Add(this.data.tideBaud);
                                        this.comboBoxTideBaud.SelectedItem = this.data.tideBaud;
                                        this.comboBoxTideBaud.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxTideBaud.Enabled = false;
                                }

                                if (this.comboBoxCompassEn.Items != null && this.data.compassEn.Length > 0)
                                {
                                    if (this.comboBoxCompassEn.Items.Count > 0)
                                    {
                                        this.comboBoxCompassEn.SelectedItem = this.data.compassEn;
                                        this.comboBoxCompassEn.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxCompassEn.Items.Add(this.data.compassEn);
                                        this.comboBoxCompassEn.SelectedItem = this.data.compassEn;
                                        this.comboBoxCompassEn.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxCompassEn.Enabled = false;
                                }

                                if (this.comboBoxCompassBaud.Items != null && this.data.compassBaud.Length > 0)
                                {
                                    if (this.comboBoxCompassBaud.Items.Count > 0)
                                    {
                                        this.comboBoxCompassBaud.SelectedItem = this.data.compassBaud;
                                        this.comboBoxCompassBaud.Enabled = true;
                                    }
                                    else
                                    {
                                        this.comboBoxCompassBaud.Items.Add(this.data.compassBaud);
                                        this.comboBoxCompassBaud.SelectedItem = this.data.compassBaud;
                                        this.comboBoxCompassBaud.Enabled = true;
                                    }
                                }
                                else
                                {
                                    this.comboBoxCompassBaud.Enabled = false;
                                }

                                // Selecting items raises SelectedIndexChanged, which runs
                                // valueChanged and turns Apply and the boxes red. clearColor and
                                // updateRangeErrColor run afterwards, so the final colours show
                                // only range errors. Setting changed here keeps later calls from
                                // refreshing again until Cancel or Apply.
                                this.changed = true;
                                this.clearColor();
                                this.updateRangeErrColor();
                                status = true;
                            }
                            catch (Exception)
                            {
                                // Returning from inside the try still runs the finally, so the
                                // read lock is released.
                                return false;
                            }
                        }
                    }
                    else
                    {
                        status = false;
                    }
                }
                finally
                {
                    this.lockData.ExitReadLock();
                }
                return status;
            }
            return status;
        }

        /// <summary>
        /// Writes the current selections into the data. This is refused while logging is running or
        /// paused, and for non-sensor ids.
        /// </summary>
        private bool updateSettingsFromGUI(int id)
        {
            bool status = false;
            if (lockData.TryEnterWriteLock(500))
            {
                try
                {
                    if (ScreenData.loggingState != "LOGGING" && ScreenData.loggingState != "PAUSE")
                    {
                        if (id == file_id || id == 161)
                        {
                            try
                            {                                
                                // A null or empty selection keeps the value already in the data,
                                // so only fields with a choice are overwritten. Items are cast to
                                // string; a cast failure lands in the catch and returns false.
                                if (this.comboBoxHeaveEn.SelectedItem != null && ((string)this.comboBoxHeaveEn.SelectedItem).Length > 0) this.data.heaveEn = (string)this.comboBoxHeaveEn.SelectedItem;
                                if (this.comboBoxHeaveBaud.SelectedItem != null && ((string)this.comboBoxHeaveBaud.SelectedItem).Length > 0) this.data.heaveBaud = (string)this.comboBoxHeaveBaud.SelectedItem;
                                if (this.comboBoxTideEn.SelectedItem != null && ((string)this.comboBoxTideEn.SelectedItem).Length > 0) this.data.tideEn = (string)this.comboBoxTideEn.SelectedItem;
                                if (this.comboBoxTideBaud.SelectedItem != null && ((string)this.comboBoxTideBaud.SelectedItem).Length > 0) this.data.tideBaud = (string)this.comboBoxTideBaud.SelectedItem;
                                if (this.comboBoxCompassEn.SelectedItem != null && ((string)this.comboBoxCompassEn.SelectedItem).Length > 0) this.data.compassEn = (string)this.comboBoxCompassEn.SelectedItem;
                                if (this.comboBoxCompassBaud.SelectedItem != null && ((string)this.comboBoxCompassBaud.SelectedItem).Length > 0) this.data.compassBaud = (string)this.comboBoxCompassBaud.SelectedItem;
                                status = true;
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            status = false;
                        }
                    }
                    else
                    {
                        status = false;
                    }
                }
                finally
                {
                    lockData.ExitWriteLock();
                }
                return status;
            }
            return status;
        }

        /// <summary>
        /// Maps error entries to boxes by position. A list shorter than six leaves the remaining
        /// boxes black. Example: ["", "bad"] turns only the heave baud box red.
        /// </summary>
        private void updateRangeErrColor()
        {
            if (this.rangeErrList.Count > 0 && this.rangeErrList[0].Length > 0) this.comboBoxHeaveEn.ForeColor = Color.Red;
            else this.comboBoxHeaveEn.ForeColor = Color.Black;
            if (this.rangeErrList.Count > 1 && this.rangeErrList[1].Length > 0) this.comboBoxHeaveBaud.ForeColor = Color.Red;
            else this.comboBoxHeaveBaud.ForeColor = Color.Black;
            if (this.rangeErrList.Count > 2 && this.rangeErrList[2].Length > 0) this.comboBoxTideEn.ForeColor = Color.Red;
            else this.comboBoxTideEn.ForeColor = Color.Black;
            if (this.rangeErrList.Count > 3 && this.rangeErrList[3].Length > 0) this.comboBoxTideBaud.ForeColor = Color.Red;
            else this.comboBoxTideBaud.ForeColor = Color.Black;
            if (this.rangeErrList.Count > 4 && this.rangeErrList[4].Length > 0) this.comboBoxCompassEn.ForeColor = Color.Red;
            else this.comboBoxCompassEn.ForeColor = Color.Black;
            if (this.rangeErrList.Count > 5 && this.rangeErrList[5].Length > 0) this.comboBoxCompassBaud.ForeColor = Color.Red;
            else this.comboBoxCompassBaud.ForeColor = Color.Black;
        }

        /// <summary>
        /// Resets only the Apply button; the boxes' error colours are handled by clearErrorColor
        /// and updateRangeErrColor.
        /// </summary>
        public void clearColor()
        {
            this.buttonApply.ForeColor = Color.Black;
        }

        public void clearErrorColor()
        {
            this.comboBoxHeaveEn.ForeColor = Color.Black;
            this.comboBoxHeaveBaud.ForeColor = Color.Black;
            this.comboBoxTideEn.ForeColor = Color.Black;
            this.comboBoxTideBaud.ForeColor = Color.Black;
            this.comboBoxCompassEn.ForeColor = Color.Black;
            this.comboBoxCompassBaud.ForeColor = Color.Black;
        }

        private void selectedIndexChanged(object sender, EventArgs e)
        {
            valueChanged(sender, e);
        }

        /// <summary>
        /// Marking changed stops updateGUIFromSettings from overwriting the user's edits. The red
        /// highlighting is applied only on version 3.2.0 or later, the versions where Apply is
        /// enabled.
        /// </summary>
        private void valueChanged(object sender, EventArgs e)
        {
            this.changed = true;
            if (Utility.isVersionEqualOrHigher(this.softwareVersion, "3.2.0"))
            {
                this.buttonApply.ForeColor = Color.Red;
                ((Control)sender).ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Clearing updated means the next refresh waits for a new file. If the lock times out,
        /// updated stays set but changed is still cleared, so a later refresh can restore the file
        /// values.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (this.lockData.TryEnterWriteLock(500))
            {
                try
                {
                    this.data.updated = false;
                }
                finally
                {
                    this.lockData.ExitWriteLock();
                }
            }
            this.changed = false;
            this.clearColor();
            this.clearErrorColor();
        }

        /// <summary>
        /// The file-error check comes first, then the logging check; each leaves the data untouched
        /// and drops the pending edit state.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                this.changed = false;
                this.clearColor();
                this.clearErrorColor();
                return;
            }

            if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
            {
                string title = "MIRAZO Connect " + "Warning";
                MessageBox.Show("Stop logging and try again", title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.changed = false;
                this.clearColor();
                this.clearErrorColor();
                return;
            }

            // On 3.2.0 or later id 161 is tried first; if that copy fails, the || falls through to
            // a second attempt with file_id. Older versions only copy the selections into the
            // data.
            if ((Utility.isVersionEqualOrHigher(this.softwareVersion, "3.2.0") && this.updateSettingsFromGUI(161)) || this.updateSettingsFromGUI(file_id))
            {
                if (Utility.isVersionEqualOrHigher(this.softwareVersion, "3.2.0"))
                {
                    // Only 3.2.0 or later sends anything; makeFrame fills dataToSend and returns
                    // how many of its bytes to send.
                    int dataLen = data.makeFrame(ref this.dataToSend);
                    Utility.SendFileToEvlatec(ref dataToSend, dataLen);
                }
                // Cleared after a successful apply, so getUpdateFlag reports no pending file
                // values.
                this.setUpdateFlag(false);
                this.changed = false;
                this.clearColor();
                this.clearErrorColor();
            }
        }

        /// <summary>
        /// Closing is cancelled and the form is hidden instead, keeping this instance, its lock and
        /// its data for the next time it is shown.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }
    }
}
