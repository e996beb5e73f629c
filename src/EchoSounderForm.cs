/*
 * Edits and sends echo-sounder settings kept in three separate data objects: a common block and
 * two channel blocks (HF and LF), each with its own reader-writer lock, error list and changed
 * flag. Settings come in through updateSettingsFromFile*, which parses a file into the data object
 * under its write lock. They reach the controls through updateGUIFromSettings*, which runs only
 * when the data is marked updated and no edits are pending for that block. Any edit, or any value
 * set by code, goes through a change handler that sets the block's changed flag and paints its
 * Apply button red, and that flag blocks further loads of the block. Apply copies the enabled
 * controls back into the data, builds a frame in a shared buffer and sends it; Cancel drops the
 * pending edits. Both clear the changed flag so the next update can load, and because only enabled
 * controls are copied, the mode and enable combos decide which fields reach the data.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace QUALABEX
{
    /// <summary>
    /// The form is hidden rather than closed (see EchoSounderForm_FormClosing), so the same
    /// instance, with its data objects, locks and flags, stays in use after the user closes the
    /// window. All control access here must happen on the thread that created the form, as WinForms
    /// requires, even though the data access is guarded by locks.
    /// </summary>
    public class EchoSounderForm : System.Windows.Forms.Form
    {
        // to avoid multiple Call of MessageBox
        bool messageBoxBeginDisplayed = false; // stop messageboc when messagebox is called couple of times at the same time after Get Data
        /// <summary>
        /// Shows at most one message box at a time. While a box from this method is open, further
        /// calls return at once and their message is dropped, not queued. MessageBox.Show blocks
        /// the caller but keeps processing window messages, so events handled while the box is up
        /// can call this method again on the same thread, and the flag turns those calls away.
        /// </summary>
        private void MessageBox_Show(string msg)
        {
            // A nested call, such as a second failed file parse while the first notice is still
            // open, ends here and its text is lost.
            if (messageBoxBeginDisplayed == true)
                return;
            // Set before showing, so any call that arrives while the box is open sees true.
            messageBoxBeginDisplayed = true;
            // The calling thread waits here until the user closes the box.
            MessageBox.Show(msg);
            // Cleared only after the box closes, so the next notice can be shown.
            messageBoxBeginDisplayed = false;
        }

        #region class-variables
        /// <summary>
        /// Holds the designer components that need disposal; Dispose releases it together with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region control
        /// <summary>
        /// One lock per data object. Every method here enters these locks with TryEnter and a 500
        /// ms timeout, so a lock held elsewhere makes the call skip its work (and usually return
        /// false) instead of waiting. The locks use the default no-recursion policy, so a method
        /// holding one must not call another method of this form that enters the same lock.
        /// </summary>
        private ReaderWriterLockSlim lockDataCommon = new ReaderWriterLockSlim();
        /// <summary>
        /// Guards dataHF and rangeErrList_hf. The list is written under the write lock in
        /// updateSettingsFromFileHF and read under the read lock during a load.
        /// </summary>
        private ReaderWriterLockSlim lockDataHF = new ReaderWriterLockSlim();
        /// <summary>
        /// Guards dataLF and rangeErrList_lf in the same way as lockDataHF does for HF.
        /// </summary>
        private ReaderWriterLockSlim lockDataLF = new ReaderWriterLockSlim();
        /// <summary>
        /// Common block. Its field values are strings; the code here tests them for emptiness and
        /// for a '.' before parsing. It also supplies the limits, steps, unit texts and choice
        /// lists that initFormCommon applies to the controls.
        /// </summary>
        private EchoSounderCommonData dataCommon = new EchoSounderCommonData();
        /// <summary>
        /// HF channel block, built with '1'. setVersion hands it the software version and the first
        /// unit version.
        /// </summary>
        private EchoSounderData dataHF = new EchoSounderData('1');
        /// <summary>
        /// LF channel block, built with '2'. setVersion hands it the software version and the
        /// second unit version.
        /// </summary>
        private EchoSounderData dataLF = new EchoSounderData('2');
        #endregion

        /// <summary>
        /// Per-field error strings for the common block, cleared and then filled by
        /// dataCommon.updateValues. The position in the list selects the control (see
        /// updateRangeErrColorCommon), and an empty entry means that field has no error.
        /// </summary>
        private List<string> rangeErrList_common = new List<string>();
        /// <summary>
        /// HF error strings, filled by dataHF.updateValues. updateRangeErrColorHF reads them with
        /// its own slot order, which differs from the common list.
        /// </summary>
        private List<string> rangeErrList_hf = new List<string>();
        /// <summary>
        /// LF error strings, filled by dataLF.updateValues and read by updateRangeErrColorLF in the
        /// same slot order as HF.
        /// </summary>
        private List<string> rangeErrList_lf = new List<string>();

        /// <summary>
        /// The old ids of the common, HF and LF blocks; the new ones (from 3.2.0) are 147, 145
        /// and 146.
        /// </summary>
        public const int file_id_common = 19;
        /// <summary>
        /// Same value as 0x11, the first of the two HF ids accepted by updateSettingsFromFileHF,
        /// updateGUIFromSettingsHF and updateSettingsFromGUIHF.
        /// </summary>
        public const int file_id_hf = 17;
        /// <summary>
        /// Same value as 0x12, the first of the two LF ids accepted by the LF methods.
        /// </summary>
        public const int file_id_lf = 18;

        /// <summary>
        /// Starts true, so no updateGUIFromSettingsCommon call loads data into the controls until
        /// Cancel or Apply has cleared it. Every common change handler sets it again, and so does a
        /// completed load. While it is true, the controls hold edits or loaded values that a new
        /// load must not overwrite.
        /// </summary>
        public bool changedCommon = true;
        /// <summary>
        /// Same role for the HF block; it is cleared only by the HF Cancel and Apply handlers.
        /// </summary>
        public bool changedHF = true;
        /// <summary>
        /// Same role for the LF block; it is cleared only by the LF Cancel and Apply handlers.
        /// </summary>
        public bool changedLF = true;

        /// <summary>
        /// One frame buffer shared by all three Apply handlers. makeFrame writes the block into it
        /// and returns the length that is handed to the send call together with the buffer.
        /// </summary>
        private byte[] dataToSend = new byte[1026];

        /// <summary>
        /// Set by setVersion. The Apply handlers compare it with 3.2.0 to decide which id to try
        /// first when copying the controls back.
        /// </summary>
        private string softwareVersion = string.Empty;
        /// <summary>
        /// Set by setVersion together with es2Version, which is handed to the LF data object while
        /// this one goes to the common and HF objects.
        /// </summary>
        private string es1Version = string.Empty;
        private string es2Version = string.Empty;

        #endregion
        #region constructor

        /// <summary>
        /// Builds the controls, hides the three indicator buttons, and resets each data object to
        /// its defaults. The resets also disable the three group boxes, which are enabled again
        /// only when initForm* runs during a load.
        /// </summary>
        public EchoSounderForm()
        {
            // Must come first: every later line uses controls that are created here.
            InitializeComponent();
            // The indicator buttons remain in the layout but are never made visible by this class.
            buttonCommonChanged.Visible = false;
            buttonHFchanged.Visible = false;
            buttonLFchanged.Visible = false;
            // Each reset returns false if its lock stays busy for 500 ms. The locks were created
            // with this instance, so nothing else can hold them yet.
            resetFormCommon();
            resetFormHF();
            resetFormLF();
        }

        #endregion
        #region public_property

        /// <summary>
        /// True when the HF panel is enabled. The HF enable combo sets this: DISABLE turns it off,
        /// ENABLE turns it on, and any other text leaves it as it was.
        /// </summary>
        public bool GetHFEn
        {
            get { return panelESHF.Enabled; }
        }

        /// <summary>
        /// Same as GetHFEn for the LF panel, which the LF enable combo switches.
        /// </summary>
        public bool GetLFEn
        {
            get { return panelESLF.Enabled; }
        }

        #endregion
        #region public-function
        /// <summary>
        /// Stores the three version strings and passes them on: the common and HF data objects get
        /// the software version and the first unit version, and the LF data object gets the
        /// software version and the second unit version. The software version also controls the
        /// sample-rate panel.
        /// </summary>
        public void setVersion(string s_ver, string es1_ver, string es2_ver)
        {
            softwareVersion = s_ver;
            es1Version = es1_ver;
            es2Version = es2_ver;
            // The common block is given es1_ver, the same unit version as HF.
            dataCommon.setVersion(s_ver, es1_ver);
            dataHF.setVersion(s_ver, es1_ver);
            dataLF.setVersion(s_ver, es2_ver);

            // The same comparison chooses the id order in the Apply handlers. Example: "3.2.0" or
            // any version that Utility.isVersionEqualOrHigher ranks higher enables the panel, and
            // a lower version disables it.
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {
                panelSampleRate.Enabled = true;
            }
            else
            {
                // A disabled panel makes the sample-rate combo inside it report Enabled false, so
                // updateSettingsFromGUICommon leaves dataCommon.sampleRate as it was loaded.
                panelSampleRate.Enabled = false;
            }
        }
        #endregion

        #region private-function
        /// <summary>
        /// Applies the common data object's limits, steps, decimal places and unit texts to the
        /// controls, and refills the sound-velocity mode and sample-rate combos from its lists. It
        /// sets no values. The numeric controls are left disabled here, and
        /// updateGUIFromSettingsCommon enables each one that receives a value. Its only caller
        /// holds the common read lock.
        /// </summary>
        private void initFormCommon()
        {
            //CommonData----------------------------------
            // MaxDepth
            numericUpDownMaxDepth.Enabled = false;
            // Changing Minimum or Maximum moves a Value that falls outside the new range into it.
            // That raises ValueChanged and so comonValueChanged, which paints the control red; the
            // load repaints all fields afterwards.
            numericUpDownMaxDepth.Minimum = (decimal)dataCommon.maxDepth_low;
            numericUpDownMaxDepth.Maximum = (decimal)dataCommon.maxDepth_high;
            numericUpDownMaxDepth.Increment = (decimal)dataCommon.maxDepth_inc;
            // DecimalPlaces is computed by Parser.getNumDecimalsPlaces from the step, so it
            // follows whatever increment the data object holds. The load later rounds parsed
            // values to this number of places.
            numericUpDownMaxDepth.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataCommon.maxDepth_inc);
            // The unit text comes from the data object and replaces the fixed "(m)" given by the
            // designer.
            labelMaxDepth.Text = string.Format("Max depth ({0}):", dataCommon.maxDepth_units);
            // Sound velocity
            numericUpDownSoundVelocity.Enabled = false;
            numericUpDownSoundVelocity.Minimum = (decimal)dataCommon.soundVeloc_low;
            numericUpDownSoundVelocity.Maximum = (decimal)dataCommon.soundVeloc_high;
            numericUpDownSoundVelocity.Increment = (decimal)dataCommon.soundVeloc_inc;
            numericUpDownSoundVelocity.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataCommon.soundVeloc_inc);
            // The sound-velocity label gets its unit from the data object in the same way.
            labelSoundVeloc.Text = string.Format("Sound velocity ({0}):", dataCommon.soundVeloc_units);
            // Water temperature
            numericUpDownWaterTemp.Enabled = false;
            numericUpDownWaterTemp.Minimum = (decimal)dataCommon.waterTemp_low;
            numericUpDownWaterTemp.Maximum = (decimal)dataCommon.waterTemp_high;
            numericUpDownWaterTemp.Increment = (decimal)dataCommon.waterTemp_inc;
            numericUpDownWaterTemp.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataCommon.waterTemp_inc);
            // The water-temperature label likewise takes its unit from the data object.
            labelWaterTemp.Text = string.Format("Water temperature ({0}):", dataCommon.waterTemp_units);
            // Ping per second
            numericUpDownPingPerSec.Enabled = false;
            // Ping rate and salinity get limits and steps but no label update, so their designer
            // labels stay as they are.
            numericUpDownPingPerSec.Minimum = (decimal)dataCommon.pingPerSec_low;
            numericUpDownPingPerSec.Maximum = (decimal)dataCommon.pingPerSec_high;
            numericUpDownPingPerSec.Increment = (decimal)dataCommon.pingPerSec_inc;
            numericUpDownPingPerSec.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataCommon.pingPerSec_inc);
            // Salinity
            numericUpDownSalinity.Enabled = false;
            numericUpDownSalinity.Minimum = (decimal)dataCommon.salinity_low;
            numericUpDownSalinity.Maximum = (decimal)dataCommon.salinity_high;
            numericUpDownSalinity.Increment = (decimal)dataCommon.salinity_inc;
            numericUpDownSalinity.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataCommon.salinity_inc);
            // ---like enum-------
            // Sound velocity mode
            comboBoxSoundVelocMode.Enabled = false;
            // The text is emptied and the item list replaced with the data object's list. Choices
            // shown after a load therefore come from the data, not from the designer's items.
            comboBoxSoundVelocMode.Text = "";
            comboBoxSoundVelocMode.Items.Clear();
            // ToArray copies the list, so later changes to soundVeloc_mode_list do not reach the
            // combo until the next load.
            comboBoxSoundVelocMode.Items.AddRange(dataCommon.soundVeloc_mode_list.ToArray());
            // Enabled at once. updateGUIFromSettingsCommon disables it again if the data holds no
            // mode.
            comboBoxSoundVelocMode.Enabled = true;
            // Sample rate
            comboBoxSampleRate.Enabled = false;
            comboBoxSampleRate.Text = "";
            comboBoxSampleRate.Items.Clear();
            // The sample-rate choices are replaced the same way; whether they can be used still
            // depends on panelSampleRate (see setVersion).
            comboBoxSampleRate.Items.AddRange(dataCommon.sampleRate_list.ToArray());
            comboBoxSampleRate.Enabled = true;

            // Re-enables the whole common group, which resetFormCommon disabled.
            groupBoxCommon.Enabled = true;
        }

        /// <summary>
        /// Does for the HF block what initFormCommon does for the common block: limits, steps,
        /// decimal places and unit labels for the numeric controls, and fresh item lists for the
        /// enable, mode, blanking-mode and TVG combos. Its only caller holds the HF read lock.
        /// </summary>
        private void initFormHF()
        {
            //ESData----------------------------------
            // Draft
            numericUpDownHFdraft.Enabled = false;
            numericUpDownHFdraft.Minimum = (decimal)dataHF.draft_low;
            numericUpDownHFdraft.Maximum = (decimal)dataHF.draft_high;
            numericUpDownHFdraft.Increment = (decimal)dataHF.draft_inc;
            numericUpDownHFdraft.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.draft_inc);
            // The draft, index and blanking labels take their units from dataHF; the other fields
            // keep their designer labels.
            labelDraftHF.Text = string.Format("Draft ({0}):", dataHF.draft_units);
            // Index
            numericUpDownHFindex.Enabled = false;
            numericUpDownHFindex.Minimum = (decimal)dataHF.index_low;
            numericUpDownHFindex.Maximum = (decimal)dataHF.index_high;
            numericUpDownHFindex.Increment = (decimal)dataHF.index_inc;
            numericUpDownHFindex.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.index_inc);
            labelIndexHF.Text = string.Format("Index ({0}):", dataHF.index_units);
            // Blanking
            numericUpDownHFblanking.Enabled = false;
            numericUpDownHFblanking.Minimum = (decimal)dataHF.blankingDist_low;
            numericUpDownHFblanking.Maximum = (decimal)dataHF.blankingDist_high;
            numericUpDownHFblanking.Increment = (decimal)dataHF.blankingDist_inc;
            numericUpDownHFblanking.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.blankingDist_inc);
            labelBlankingDistHF.Text = string.Format("Blanking ({0}):", dataHF.blankingDist_units);
            // Transducer Frequency
            numericUpDownTransducerFreqHF.Enabled = false;
            numericUpDownTransducerFreqHF.Minimum = (decimal)dataHF.transducerFreq_low;
            numericUpDownTransducerFreqHF.Maximum = (decimal)dataHF.transducerFreq_high;
            numericUpDownTransducerFreqHF.Increment = (decimal)dataHF.transducerFreq_inc;
            // A step with no fractional digits should give DecimalPlaces 0, so integer text parsed
            // later is shown without decimals.
            numericUpDownTransducerFreqHF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.transducerFreq_inc);
            // Detection Threshold
            numericUpDownDetectionThresholdHF.Enabled = false;
            numericUpDownDetectionThresholdHF.Minimum = (decimal)dataHF.detectionThreshold_low;
            numericUpDownDetectionThresholdHF.Maximum = (decimal)dataHF.detectionThreshold_high;
            numericUpDownDetectionThresholdHF.Increment = (decimal)dataHF.detectionThreshold_inc;
            numericUpDownDetectionThresholdHF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.detectionThreshold_inc);
            // Pulse Length
            numericUpDownPulseLenHF.Enabled = false;
            numericUpDownPulseLenHF.Minimum = (decimal)dataHF.pulseLen_low;
            numericUpDownPulseLenHF.Maximum = (decimal)dataHF.pulseLen_high;
            numericUpDownPulseLenHF.Increment = (decimal)dataHF.pulseLen_inc;
            numericUpDownPulseLenHF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.pulseLen_inc);
            // Gain
            numericUpDownGainHF.Enabled = false;
            numericUpDownGainHF.Minimum = (decimal)dataHF.gain_low;
            numericUpDownGainHF.Maximum = (decimal)dataHF.gain_high;
            numericUpDownGainHF.Increment = (decimal)dataHF.gain_inc;
            numericUpDownGainHF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataHF.gain_inc);

            // ---like enum-------
            // ES Enabled
            comboBoxESHFEn.Enabled = false;
            comboBoxESHFEn.Text = "";
            comboBoxESHFEn.Items.Clear();
            // The enable list comes from dataHF; the enable handler acts only on the exact texts
            // DISABLE and ENABLE.
            comboBoxESHFEn.Items.AddRange(dataHF.esEn_list.ToArray());
            comboBoxESHFEn.Enabled = true;
            // ES Mode
            comboBoxModeHF.Enabled = false;
            comboBoxModeHF.Text = "";
            comboBoxModeHF.Items.Clear();
            // The ES mode list comes from dataHF; the mode rules in this file act on AUTO, SHALLOW
            // and HYPHONE and treat any other text as the fully editable case.
            comboBoxModeHF.Items.AddRange(dataHF.es_mode_list.ToArray());
            comboBoxModeHF.Enabled = true;
            // Blanking mode
            comboBoxBlankingModeHF.Enabled = false;
            comboBoxBlankingModeHF.Text = "";
            comboBoxBlankingModeHF.Items.Clear();
            comboBoxBlankingModeHF.Items.AddRange(dataHF.blanking_mode_list.ToArray());
            comboBoxBlankingModeHF.Enabled = true;
            // TVG
            comboBoxTVGHF.Enabled = false;
            comboBoxTVGHF.Text = "";
            comboBoxTVGHF.Items.Clear();
            comboBoxTVGHF.Items.AddRange(dataHF.tvg_list.ToArray());
            comboBoxTVGHF.Enabled = true;

            // Re-enables the HF group disabled by resetFormHF. panelESHF inside it keeps the state
            // last given by the enable combo handler.
            groupBoxHF.Enabled = true;
        }

        /// <summary>
        /// Same as initFormHF, but applies dataLF's limits, units and lists to the LF controls.
        /// </summary>
        private void initFormLF()
        {
            //ESData----------------------------------
            // Draft
            numericUpDownLFdraft.Enabled = false;
            numericUpDownLFdraft.Minimum = (decimal)dataLF.draft_low;
            numericUpDownLFdraft.Maximum = (decimal)dataLF.draft_high;
            numericUpDownLFdraft.Increment = (decimal)dataLF.draft_inc;
            numericUpDownLFdraft.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.draft_inc);
            // The LF draft, index and blanking labels take their units from dataLF.
            labelDraftLF.Text = string.Format("Draft ({0}):", dataLF.draft_units);
            // Index
            numericUpDownLFindex.Enabled = false;
            numericUpDownLFindex.Minimum = (decimal)dataLF.index_low;
            numericUpDownLFindex.Maximum = (decimal)dataLF.index_high;
            numericUpDownLFindex.Increment = (decimal)dataLF.index_inc;
            numericUpDownLFindex.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.index_inc);
            labelIndexLF.Text = string.Format("Index ({0}):", dataLF.index_units);
            // Blanking
            numericUpDownLFblanking.Enabled = false;
            numericUpDownLFblanking.Minimum = (decimal)dataLF.blankingDist_low;
            numericUpDownLFblanking.Maximum = (decimal)dataLF.blankingDist_high;
            numericUpDownLFblanking.Increment = (decimal)dataLF.blankingDist_inc;
            numericUpDownLFblanking.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.blankingDist_inc);
            labelBlankingDistLF.Text = string.Format("Blanking ({0}):", dataLF.blankingDist_units);
            // Transducer Frequency
            numericUpDownTransducerFreqLF.Enabled = false;
            numericUpDownTransducerFreqLF.Minimum = (decimal)dataLF.transducerFreq_low;
            numericUpDownTransducerFreqLF.Maximum = (decimal)dataLF.transducerFreq_high;
            numericUpDownTransducerFreqLF.Increment = (decimal)dataLF.transducerFreq_inc;
            numericUpDownTransducerFreqLF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.transducerFreq_inc);
            // Detection Threshold
            numericUpDownDetectionThresholdLF.Enabled = false;
            numericUpDownDetectionThresholdLF.Minimum = (decimal)dataLF.detectionThreshold_low;
            numericUpDownDetectionThresholdLF.Maximum = (decimal)dataLF.detectionThreshold_high;
            numericUpDownDetectionThresholdLF.Increment = (decimal)dataLF.detectionThreshold_inc;
            numericUpDownDetectionThresholdLF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.detectionThreshold_inc);
            // Pulse Length
            numericUpDownPulseLenLF.Enabled = false;
            numericUpDownPulseLenLF.Minimum = (decimal)dataLF.pulseLen_low;
            numericUpDownPulseLenLF.Maximum = (decimal)dataLF.pulseLen_high;
            numericUpDownPulseLenLF.Increment = (decimal)dataLF.pulseLen_inc;
            numericUpDownPulseLenLF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.pulseLen_inc);
            // Gain
            numericUpDownGainLF.Enabled = false;
            numericUpDownGainLF.Minimum = (decimal)dataLF.gain_low;
            numericUpDownGainLF.Maximum = (decimal)dataLF.gain_high;
            numericUpDownGainLF.Increment = (decimal)dataLF.gain_inc;
            numericUpDownGainLF.DecimalPlaces = Parser.getNumDecimalsPlaces((decimal)dataLF.gain_inc);

            // ---like enum-------
            // ES Enabled
            comboBoxESLFEn.Enabled = false;
            comboBoxESLFEn.Text = "";
            comboBoxESLFEn.Items.Clear();
            comboBoxESLFEn.Items.AddRange(dataLF.esEn_list.ToArray());
            comboBoxESLFEn.Enabled = true;
            // ES Mode
            comboBoxModeLF.Enabled = false;
            comboBoxModeLF.Text = "";
            comboBoxModeLF.Items.Clear();
            comboBoxModeLF.Items.AddRange(dataLF.es_mode_list.ToArray());
            comboBoxModeLF.Enabled = true;
            // Blanking mode
            comboBoxBlankingModeLF.Enabled = false;
            comboBoxBlankingModeLF.Text = "";
            comboBoxBlankingModeLF.Items.Clear();
            comboBoxBlankingModeLF.Items.AddRange(dataLF.blanking_mode_list.ToArray());
            comboBoxBlankingModeLF.Enabled = true;
            // TVG
            comboBoxTVGLF.Enabled = false;
            comboBoxTVGLF.Text = "";
            comboBoxTVGLF.Items.Clear();
            comboBoxTVGLF.Items.AddRange(dataLF.tvg_list.ToArray());
            comboBoxTVGLF.Enabled = true;

            // Re-enables the LF group disabled by resetFormLF.
            groupBoxLF.Enabled = true;
        }

        /// <summary>
        /// Resets the common data to its defaults and disables the common group, so its controls,
        /// including Apply and Cancel, cannot be used until a load runs initFormCommon. The
        /// controls keep the values they show; only the data and the group state change. Returns
        /// false, doing nothing, if the write lock is not free within 500 ms.
        /// </summary>
        public bool resetFormCommon()
        {
            if (lockDataCommon.TryEnterWriteLock(500))
            {
                try
                {
                    dataCommon.resetToDefault();
                    // A disabled group also makes every control inside it report Enabled false.
                    groupBoxCommon.Enabled = false;
                }
                finally { lockDataCommon.ExitWriteLock(); }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as resetFormCommon for the HF data and group.
        /// </summary>
        public bool resetFormHF()
        {
            if (lockDataHF.TryEnterWriteLock(500))
            {
                try
                {
                    dataHF.resetToDefault();
                    groupBoxHF.Enabled = false;
                }
                finally { lockDataHF.ExitWriteLock(); }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as resetFormCommon for the LF data and group.
        /// </summary>
        public bool resetFormLF()
        {
            if (lockDataLF.TryEnterWriteLock(500))
            {
                try
                {
                    dataLF.resetToDefault();
                    groupBoxLF.Enabled = false;
                }
                finally { lockDataLF.ExitWriteLock(); }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads dataCommon.updated under the read lock. A lock that stays busy for 500 ms also
        /// gives false, so a false result cannot tell a cleared flag from a timeout.
        /// </summary>
        public bool getUpdateFlagCommon()
        {
            if (lockDataCommon.TryEnterReadLock(500))
            {
                bool result = false;
                try
                {
                    result = dataCommon.updated;
                }
                finally { lockDataCommon.ExitReadLock(); }
                return result;
            }
            return false;
        }
        /// <summary>
        /// Same as getUpdateFlagCommon for dataHF.
        /// </summary>
        public bool getUpdateFlagHF()
        {
            if (lockDataHF.TryEnterReadLock(500))
            {
                bool result = false;
                try
                {
                    result = dataHF.updated;
                }
                finally { lockDataHF.ExitReadLock(); }
                return result;
            }
            return false;
        }
        /// <summary>
        /// Same as getUpdateFlagCommon for dataLF.
        /// </summary>
        public bool getUpdateFlagLF()
        {
            if (lockDataLF.TryEnterReadLock(500))
            {
                bool result = false;
                try
                {
                    result = dataLF.updated;
                }
                finally { lockDataLF.ExitReadLock(); }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Writes the updated flag under the write lock and returns true. If the lock is not free
        /// within 500 ms it returns false and leaves the flag unchanged. The Apply handler calls it
        /// with false after sending and does not check the result.
        /// </summary>
        public bool setUpdateFlagCommon(bool updated)
        {
            if (lockDataCommon.TryEnterWriteLock(500))
            {
                try
                {
                    dataCommon.updated = updated;
                }
                finally { lockDataCommon.ExitWriteLock(); }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as setUpdateFlagCommon for dataHF.
        /// </summary>
        public bool setUpdateFlagHF(bool updated)
        {
            if (lockDataHF.TryEnterWriteLock(500))
            {
                try
                {
                    dataHF.updated = updated;
                }
                finally { lockDataHF.ExitWriteLock(); }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as setUpdateFlagCommon for dataLF.
        /// </summary>
        public bool setUpdateFlagLF(bool updated)
        {
            if (lockDataLF.TryEnterWriteLock(500))
            {
                try
                {
                    dataLF.updated = updated;
                }
                finally { lockDataLF.ExitWriteLock(); }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a settings file into dataCommon under the write lock. It returns true only if
        /// parsing succeeds and the data then reports itself updated. Any id other than 0x13
        /// (file_id_common's value) or 0x93 returns false without calling updateValues. On a failed
        /// parse, when the form is visible, the first error entry becomes a notice that is shown
        /// after the lock is released.
        /// </summary>
        public bool updateSettingsFromFileCommon(byte id, string file)
        {
            if (lockDataCommon.TryEnterWriteLock(500))
            {
                bool result = false;
                string notice = null;
                try
                {
                    //is it data?
                    if (id == 0x13 || id == 0x93)
                    {
                        // on error this list fill with errString
                        // it containe a '' on the end of correct index
                        rangeErrList_common.Clear();
                        // The error list is emptied just before, so the colors applied at the next
                        // load reflect only this file.
                        if (dataCommon.updateValues(id, file, rangeErrList_common))
                        {
                            // Success alone is not enough: the result is the updated flag, so a
                            // parse that leaves it false also returns false.
                            result = dataCommon.updated;
                        }
                        else
                        {
                            // if Form visible => show error
                            if (Visible)
                                notice = "Notice, Error!!!\nCommon Settings not applied\n" + rangeErrList_common[0];
                            // The notice is built only while the form is visible; a hidden form
                            // fails quietly, and the error list still holds the entries for the
                            // next load.
                            result = false;
                        }
                    }
                    else //wrong ID
                    {
                        // A wrong id leaves both the data and the error list untouched, because
                        // the clear happens only inside the id check.
                        result = false;
                    }
                }
                finally { lockDataCommon.ExitWriteLock(); }
                // Shown once the lock is released, so the box keeps no other user of the data
                // waiting.
                if (notice != null)
                    MessageBox_Show(notice);
                return result;
            }
            // The lock stayed busy for 500 ms, so the file was not read; the caller sees false,
            // just as for a failed parse.
            return false;
        }
        /// <summary>
        /// Same as updateSettingsFromFileCommon for the HF block, accepting 0x11 and 0x91 and
        /// reporting through rangeErrList_hf.
        /// </summary>
        public bool updateSettingsFromFileHF(byte id, string file)
        {
            if (lockDataHF.TryEnterWriteLock(500))
            {
                bool result = false;
                string notice = null;
                try
                {
                    //is it data?
                    if (id == 0x11 || id == 0x91)
                    {
                        // on error this list fill with errString
                        // it containe a '' on the end of correct index
                        rangeErrList_hf.Clear();
                        if (dataHF.updateValues(id, file, rangeErrList_hf))
                        {
                            // Returns dataHF.updated rather than plain true, for the same reason
                            // as in the common version.
                            result = dataHF.updated;
                        }
                        else
                        {
                            // if Form visible => show error
                            if (Visible)
                                notice = "Notice, Error!!!\nHF Settings not applied\n" + rangeErrList_hf[0];
                            result = false;
                        }
                    }
                    else //wrong ID
                    {
                        result = false;
                    }
                }
                finally { lockDataHF.ExitWriteLock(); }
                // Shown once the lock is released, so the box keeps no other user of the data
                // waiting.
                if (notice != null)
                    MessageBox_Show(notice);
                return result;
            }
            return false;
        }
        /// <summary>
        /// Same as updateSettingsFromFileCommon for the LF block, accepting 0x12 and 0x92 and
        /// reporting through rangeErrList_lf.
        /// </summary>
        public bool updateSettingsFromFileLF(byte id, string file)
        {
            if (lockDataLF.TryEnterWriteLock(500))
            {
                bool result = false;
                string notice = null;
                try
                {
                    //is it data?
                    if (id == 0x12 || id == 0x92)
                    {
                        // on error this list fill with errString
                        // it containe a '' on the end of correct index
                        rangeErrList_lf.Clear();
                        if (dataLF.updateValues(id, file, rangeErrList_lf))
                        {
                            // Returns dataLF.updated rather than plain true, for the same reason
                            // as in the common version.
                            result = dataLF.updated;
                        }
                        else
                        {
                            // if Form visible => show error
                            if (Visible)
                                notice = "Notice, Error!!!\nLF Settings not applied\n" + rangeErrList_lf[0];
                            result = false;
                        }
                    }
                    else //wrong ID
                    {
                        result = false;
                    }
                }
                finally { lockDataLF.ExitWriteLock(); }
                // Shown once the lock is released, so the box keeps no other user of the data
                // waiting.
                if (notice != null)
                    MessageBox_Show(notice);
                return result;
            }
            return false;
        }

        /// <returns>true if all data is updated into form</returns>
        public bool updateGUIFromSettingsCommon(int id)
        {
            // Loads dataCommon into the controls under the read lock, but only when the data is
            // marked updated and changedCommon is false; otherwise nothing changes and false is
            // returned. An empty string disables the matching control instead of setting it. Text
            // containing '.' is parsed as an invariant-culture decimal and rounded to the
            // control's decimal places; any other text must parse as an Int32. A parse failure
            // returns false at once and keeps the fields already set, while a value outside a
            // control's range makes the Value setter throw, which the catch turns into false.
            bool result = false;

            // A read lock is enough: the data is only read, and the controls are not guarded by
            // this lock.
            if (lockDataCommon.TryEnterReadLock(500))
            {
                try
                {
                    // is a Data-id selected & was it updated & was it changed in this moment?
                    if (id == 0x13 || id == 0x93)
                    {
                        // changedCommon is cleared only by Cancel and Apply, so a load never
                        // overwrites values the user is still editing.
                        if (dataCommon.updated && changedCommon == false)
                        {
                            try
                            {
                                // Applies the limits first, so the values parsed below are checked
                                // against the data object's current ranges rather than the
                                // designer's.
                                initFormCommon();

                                #region set-value-from-file
                                //-----------------------------------------------

                                if (dataCommon.sampleRate.Length > 0)
                                {
                                    // Selecting an item raises SelectedIndexChanged, so
                                    // comonValueChanged runs and paints the combo red; the
                                    // recoloring at the end of the load covers this.
                                    comboBoxSampleRate.SelectedItem = dataCommon.sampleRate;
                                    comboBoxSampleRate.Enabled = true;
                                }
                                else
                                    comboBoxSampleRate.Enabled = false;

                                if (dataCommon.soundVeloc_mode.Length > 0)
                                {
                                    // Raises comboBoxSVMode_SelectedIndexChanged, which switches
                                    // between panelManualSV and panelAutoSV just as a user choice
                                    // would.
                                    comboBoxSoundVelocMode.SelectedItem = dataCommon.soundVeloc_mode;
                                    comboBoxSoundVelocMode.Enabled = true;
                                }
                                else
                                    comboBoxSoundVelocMode.Enabled = false;

                                // Shared by every numeric field below; each parse overwrites them.
                                decimal f_val = Decimal.Zero;
                                Int32 i_val = 0;
                                //
                                if (dataCommon.maxDepth.Length > 0)
                                {
                                    // Both ids are parsed the same way, and the outer check
                                    // already limits id to these two values.
                                    if (id == 0x13)
                                    {
                                        if (dataCommon.maxDepth.Contains("."))
                                        {
                                            // The unit's values carry a decimal point, whatever
                                            // the PC's culture.
                                            if (Decimal.TryParse(dataCommon.maxDepth, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                            {
                                                // Example: "12.345" with two decimal places becomes
                                                // 12.34, because decimal Math.Round sends a midpoint
                                                // to the even digit. A result outside
                                                // Minimum..Maximum throws and ends in the catch.
                                                numericUpDownMaxDepth.Value = Math.Round(f_val, numericUpDownMaxDepth.DecimalPlaces);
                                            }
                                            else
                                                return false;
                                        }
                                        else
                                        {
                                            if (Int32.TryParse(dataCommon.maxDepth, out i_val))
                                            {
                                                // Example: "30" sets 30. "1,5" contains no '.',
                                                // fails Int32.TryParse and makes the method return
                                                // false.
                                                numericUpDownMaxDepth.Value = i_val;
                                            }
                                            else
                                                return false;
                                        }
                                    }
                                    else if (id == 0x93)
                                    {
                                        if (dataCommon.maxDepth.Contains("."))
                                        {
                                            if (Decimal.TryParse(dataCommon.maxDepth, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                            {
                                                numericUpDownMaxDepth.Value = Math.Round(f_val, numericUpDownMaxDepth.DecimalPlaces);
                                            }
                                            else
                                                return false;
                                        }
                                        else
                                        {
                                            if (Int32.TryParse(dataCommon.maxDepth, out i_val))
                                            {
                                                numericUpDownMaxDepth.Value = i_val;
                                            }
                                            else
                                                return false;
                                        }
                                    }
                                    // Enabled only after a value has been set. An empty string
                                    // disables the control instead, so updateSettingsFromGUICommon
                                    // will not write it back.
                                    numericUpDownMaxDepth.Enabled = true;
                                }
                                else
                                    numericUpDownMaxDepth.Enabled = false;
                                //
                                if (dataCommon.pingPerSec.Length > 0)
                                {
                                    if (dataCommon.pingPerSec.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataCommon.pingPerSec, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Ping rate follows the same two paths; a failure
                                            // leaves max depth already set from this load.
                                            numericUpDownPingPerSec.Value = Math.Round(f_val, numericUpDownPingPerSec.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataCommon.pingPerSec, out i_val))
                                        {
                                            numericUpDownPingPerSec.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownPingPerSec.Enabled = true;
                                }
                                else
                                    numericUpDownPingPerSec.Enabled = false;
                                //
                                if (dataCommon.waterTemp.Length > 0)
                                {
                                    if (dataCommon.waterTemp.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataCommon.waterTemp, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Water temperature parses like the others; its
                                            // control sits in panelAutoSV, which may be disabled
                                            // by the mode combo set above.
                                            numericUpDownWaterTemp.Value = Math.Round(f_val, numericUpDownWaterTemp.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataCommon.waterTemp, out i_val))
                                        {
                                            numericUpDownWaterTemp.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownWaterTemp.Enabled = true;
                                }
                                else
                                    numericUpDownWaterTemp.Enabled = false;
                                //
                                if (dataCommon.salinity.Length > 0)
                                {
                                    if (dataCommon.salinity.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataCommon.salinity, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Salinity is also in panelAutoSV: if the mode is
                                            // MANUAL, it gets its value here but still reports
                                            // Enabled false.
                                            numericUpDownSalinity.Value = Math.Round(f_val, numericUpDownSalinity.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataCommon.salinity, out i_val))
                                        {
                                            numericUpDownSalinity.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownSalinity.Enabled = true;
                                }
                                else
                                    numericUpDownSalinity.Enabled = false;
                                //
                                if (dataCommon.soundVeloc.Length > 0)
                                {
                                    if (dataCommon.soundVeloc.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataCommon.soundVeloc, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Sound velocity sits in panelManualSV, which is
                                            // active only in MANUAL mode.
                                            numericUpDownSoundVelocity.Value = Math.Round(f_val, numericUpDownSoundVelocity.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataCommon.soundVeloc, out i_val))
                                        {
                                            numericUpDownSoundVelocity.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownSoundVelocity.Enabled = true;
                                }
                                else
                                    numericUpDownSoundVelocity.Enabled = false;

                                //-----------------------------------------------
                                #endregion
                                //
                                changedCommon = true;
                                // Setting the values above ran comonValueChanged, which set
                                // changedCommon and painted Apply and every touched control red.
                                // These two calls repaint Apply black and give each field the
                                // color its error entry calls for. changedCommon stays true, so no
                                // further load runs until Cancel or Apply.
                                this.clearColorCommom();
                                this.updateRangeErrColorCommon();
                                // Set only when every field was handled without a failure.
                                result = true;
                            }
                            catch (Exception)
                            {
                                // for example on File with File is wrong parameter
                                result = false;
                            }
                        }
                    }
                    else //not relevant data
                    {
                        // Ids other than 0x13 and 0x93 load nothing.
                        result = false;
                    }
                }
                finally { lockDataCommon.ExitReadLock(); }
                return result;
            }
            // Reached when the read lock stays busy for 500 ms; result is still false.
            return result;
        }
        /// <summary>
        /// Performs the same load as updateGUIFromSettingsCommon for the HF block and ids
        /// 0x11/0x91, covering four combos and seven numeric fields. After the values, and even
        /// when the catch has run, the ES mode text sets again which controls are enabled,
        /// overriding the enabling that came from which data fields were present. A parse failure
        /// returns before that step.
        /// </summary>
        public bool updateGUIFromSettingsHF(int id)
        {
            bool result = false;

            if (lockDataHF.TryEnterReadLock(500))
            {
                try
                {
                    // is a Data-id selected & was it updated & was it changed in this moment?
                    if (id == 0x11 || id == 0x91)
                    {
                        // Requires data waiting and no pending HF edits; otherwise nothing is
                        // touched and false is returned.
                        if (dataHF.updated && changedHF == false)
                        {
                            try
                            {
                                // Applies dataHF's ranges before any value is set.
                                initFormHF();

                                #region set-value-from-file
                                //-----------------------------------------------
                                if (dataHF.esEn.Length > 0)
                                {
                                    // Setting the enable combo runs its handler, which turns
                                    // panelESHF on or off. With the panel off, every control
                                    // inside it reports Enabled false, whatever is set below.
                                    comboBoxESHFEn.SelectedItem = dataHF.esEn;
                                    comboBoxESHFEn.Enabled = true;
                                }
                                else
                                    comboBoxESHFEn.Enabled = false;

                                if (dataHF.es_mode.Length > 0)
                                {
                                    // Runs comboBoxModeHF_SelectedIndexChanged now, while the
                                    // blanking mode still has its previous text; the mode block at
                                    // the end settles the enabling again.
                                    comboBoxModeHF.SelectedItem = dataHF.es_mode;
                                    comboBoxModeHF.Enabled = true;
                                }
                                else
                                    comboBoxModeHF.Enabled = false;
                                
                                if (dataHF.tvg.Length > 0)
                                {
                                    // The TVG combo is wired straight to HFvalueChanged, so
                                    // selecting here only marks the change.
                                    comboBoxTVGHF.SelectedItem = dataHF.tvg;
                                    comboBoxTVGHF.Enabled = true;
                                }
                                else
                                    comboBoxTVGHF.Enabled = false;

                                if (dataHF.blanking_mode.Length > 0)
                                {
                                    // Runs comboBoxBlankingHF_SelectedIndexChanged, which disables
                                    // panelBlankingHF for ADAPTIVE. The blanking distance inside
                                    // it then stays unusable whatever the mode block sets.
                                    comboBoxBlankingModeHF.SelectedItem = dataHF.blanking_mode;
                                    comboBoxBlankingModeHF.Enabled = true;
                                }
                                else
                                    comboBoxBlankingModeHF.Enabled = false;

                                decimal f_val = Decimal.Zero;
                                Int32 i_val = 0;
                                
                                if (dataHF.transducerFreq.Length > 0)
                                {
                                    if (dataHF.transducerFreq.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.transducerFreq, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Example: with DecimalPlaces 0, "200.4" becomes 200,
                                            // and "200.5" also becomes 200 because the midpoint
                                            // goes to the even value.
                                            numericUpDownTransducerFreqHF.Value = Math.Round(f_val, numericUpDownTransducerFreqHF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.transducerFreq, out i_val))
                                        {
                                            // Integer text is assigned as it is; a value outside
                                            // the range set by initFormHF throws and lands in the
                                            // catch.
                                            numericUpDownTransducerFreqHF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownTransducerFreqHF.Enabled = true;
                                }
                                else
                                    numericUpDownTransducerFreqHF.Enabled = false;
                                
                                if (dataHF.pulseLen.Length > 0)
                                {
                                    if (dataHF.pulseLen.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.pulseLen, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Pulse length is loaded and enabled here, but the
                                            // AUTO, SHALLOW and HYPHONE rules below disable it
                                            // again.
                                            numericUpDownPulseLenHF.Value = Math.Round(f_val, numericUpDownPulseLenHF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.pulseLen, out i_val))
                                        {
                                            numericUpDownPulseLenHF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownPulseLenHF.Enabled = true;
                                }
                                else
                                    numericUpDownPulseLenHF.Enabled = false;
                                
                                if (dataHF.blankingDist.Length > 0)
                                {
                                    if (dataHF.blankingDist.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.blankingDist, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Blanking distance gets its value here; its final
                                            // Enabled comes from the mode block and
                                            // panelBlankingHF.
                                            numericUpDownHFblanking.Value = Math.Round(f_val, numericUpDownHFblanking.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.blankingDist, out i_val))
                                        {
                                            numericUpDownHFblanking.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownHFblanking.Enabled = true;
                                }
                                else
                                    numericUpDownHFblanking.Enabled = false;
                                
                                if (dataHF.detectionThreshold.Length > 0)
                                {
                                    if (dataHF.detectionThreshold.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.detectionThreshold, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Detection threshold stays editable only in the fully
                                            // editable mode case below.
                                            numericUpDownDetectionThresholdHF.Value = Math.Round(f_val, numericUpDownDetectionThresholdHF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.detectionThreshold, out i_val))
                                        {
                                            numericUpDownDetectionThresholdHF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownDetectionThresholdHF.Enabled = true;
                                }
                                else
                                    numericUpDownDetectionThresholdHF.Enabled = false;
                                
                                if (dataHF.gain.Length > 0)
                                {
                                    if (dataHF.gain.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.gain, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Gain stays editable in HYPHONE and in the fully
                                            // editable mode case, but not in AUTO or SHALLOW.
                                            numericUpDownGainHF.Value = Math.Round(f_val, numericUpDownGainHF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.gain, out i_val))
                                        {
                                            numericUpDownGainHF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownGainHF.Enabled = true;
                                }
                                else
                                    numericUpDownGainHF.Enabled = false;
                                
                                if (dataHF.index.Length > 0)
                                {
                                    if (dataHF.index.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.index, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Index follows the same parse; HYPHONE disables it
                                            // below.
                                            numericUpDownHFindex.Value = Math.Round(f_val, numericUpDownHFindex.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.index, out i_val))
                                        {
                                            numericUpDownHFindex.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownHFindex.Enabled = true;
                                }
                                else
                                    numericUpDownHFindex.Enabled = false;
                                
                                if (dataHF.draft.Length > 0)
                                {
                                    if (dataHF.draft.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataHF.draft, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Draft is the last field; reaching the end means
                                            // every present field was parsed and in range.
                                            numericUpDownHFdraft.Value = Math.Round(f_val, numericUpDownHFdraft.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataHF.draft, out i_val))
                                        {
                                            numericUpDownHFdraft.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownHFdraft.Enabled = true;
                                }
                                else
                                    numericUpDownHFdraft.Enabled = false;                                
                                //-----------------------------------------------
                                #endregion
                                //
                                changedHF = true;
                                // Clears the red that the change handlers painted during loading;
                                // updateRangeErrColorHF then marks the fields named in
                                // rangeErrList_hf.
                                this.clearColorHF();
                                this.updateRangeErrColorHF();
                                result = true;
                            }
                            catch (Exception)
                            {
                                // for example on File with File is wrong parameter
                                result = false;
                            }

                            // Runs whether or not the catch above ran, and reads the combo's
                            // current text, so after a failed load it applies to whatever mode is
                            // shown. In AUTO and SHALLOW, draft, index, blanking mode, frequency
                            // and TVG are editable, while threshold, gain and pulse length are
                            // locked.
                            if (comboBoxModeHF.Text == "AUTO" || comboBoxModeHF.Text == "SHALLOW")
                            {
                                numericUpDownHFdraft.Enabled = true;
                                numericUpDownHFindex.Enabled = true;
                                comboBoxBlankingModeHF.Enabled = true;
                                // Here the blanking distance is editable only for MANUAL or
                                // MINDEPTH; any other text, including an empty one, disables it.
                                if(comboBoxBlankingModeHF.Text == "MANUAL" ||
                                    comboBoxBlankingModeHF.Text == "MINDEPTH")
                                    numericUpDownHFblanking.Enabled = true;
                                else
                                    numericUpDownHFblanking.Enabled = false;
                                numericUpDownTransducerFreqHF.Enabled = true;
                                comboBoxTVGHF.Enabled = true;
                                // Example: data gain "40" with mode AUTO makes the gain box show
                                // 40 but disabled, so Apply leaves dataHF.gain as it was loaded.
                                numericUpDownDetectionThresholdHF.Enabled = false;
                                numericUpDownGainHF.Enabled = false; 
                                numericUpDownPulseLenHF.Enabled = false;
                            }
                            else if (comboBoxModeHF.Text == "HYPHONE")
                            {
                                // HYPHONE leaves only TVG and gain editable; every other HF field
                                // keeps its data value on Apply.
                                numericUpDownHFdraft.Enabled = false;
                                numericUpDownHFindex.Enabled = false;
                                comboBoxBlankingModeHF.Enabled = false;
                                numericUpDownHFblanking.Enabled = false;
                                numericUpDownTransducerFreqHF.Enabled = false;
                                comboBoxTVGHF.Enabled = true;
                                numericUpDownDetectionThresholdHF.Enabled = false;
                                numericUpDownGainHF.Enabled = true;
                                numericUpDownPulseLenHF.Enabled = false;
                            }
                            else
                            {
                                // Any other text, such as MANUAL, makes every field editable, with
                                // the blanking distance following the same MANUAL/MINDEPTH rule.
                                numericUpDownHFdraft.Enabled = true;
                                numericUpDownHFindex.Enabled = true;
                                comboBoxBlankingModeHF.Enabled = true;
                                if(comboBoxBlankingModeHF.Text == "MANUAL" ||
                                    comboBoxBlankingModeHF.Text == "MINDEPTH" )
                                    numericUpDownHFblanking.Enabled = true;
                                else
                                    numericUpDownHFblanking.Enabled = false;
                                numericUpDownTransducerFreqHF.Enabled = true;
                                comboBoxTVGHF.Enabled = true;
                                numericUpDownDetectionThresholdHF.Enabled = true;
                                numericUpDownGainHF.Enabled = true; 
                                numericUpDownPulseLenHF.Enabled = true;
                            }
                        }
                    }
                    else //not relevant data
                    {
                        // Ids other than 0x11 and 0x91 load nothing.
                        result = false;
                    }
                }
                finally { lockDataHF.ExitReadLock(); }
                return result;
            }
            // Reached when the read lock stays busy for 500 ms; result is still false.
            return result;
        }
        /// <summary>
        /// Same as updateGUIFromSettingsHF for the LF block and ids 0x12/0x92. The one difference
        /// lies in the final mode block, where blanking distance is locked only for ADAPTIVE.
        /// </summary>
        public bool updateGUIFromSettingsLF(int id)
        {
            bool result = false;

            if (lockDataLF.TryEnterReadLock(500))
            {
                try
                {
                    // is a Data-id selected & was it updated & was it changed in this moment?
                    if (id == 0x12 || id == 0x92)
                    {
                        // Requires data waiting and no pending LF edits.
                        if (dataLF.updated && changedLF == false)
                        {
                            try
                            {
                                // Applies dataLF's ranges before any value is set.
                                initFormLF();

                                #region set-value-from-file
                                //-----------------------------------------------
                                if (dataLF.esEn.Length > 0)
                                {
                                    // Runs comboBoxESLFEn's handler, which switches panelESLF and
                                    // so decides whether the LF fields below can report Enabled.
                                    comboBoxESLFEn.SelectedItem = dataLF.esEn;
                                    comboBoxESLFEn.Enabled = true;
                                }
                                else
                                    comboBoxESLFEn.Enabled = false;

                                if (dataLF.es_mode.Length > 0)
                                {
                                    // Runs comboBoxModeLF_SelectedIndexChanged; the mode block at
                                    // the end applies the enabling rules again.
                                    comboBoxModeLF.SelectedItem = dataLF.es_mode;
                                    comboBoxModeLF.Enabled = true;
                                }
                                else
                                    comboBoxModeLF.Enabled = false;

                                if (dataLF.tvg.Length > 0)
                                {
                                    comboBoxTVGLF.SelectedItem = dataLF.tvg;
                                    comboBoxTVGLF.Enabled = true;
                                }
                                else
                                    comboBoxTVGLF.Enabled = false;

                                if (dataLF.blanking_mode.Length > 0)
                                {
                                    // Runs comboBoxBlankingLF_SelectedIndexChanged, which locks
                                    // panelBlankingLF for ADAPTIVE.
                                    comboBoxBlankingModeLF.SelectedItem = dataLF.blanking_mode;
                                    comboBoxBlankingModeLF.Enabled = true;
                                }
                                else
                                    comboBoxBlankingModeLF.Enabled = false;

                                decimal f_val = Decimal.Zero;
                                Int32 i_val = 0;

                                if (dataLF.transducerFreq.Length > 0)
                                {
                                    if (dataLF.transducerFreq.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.transducerFreq, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Decimal text is rounded to the control's places; for
                                            // example "33.25" with one place gives 33.2.
                                            numericUpDownTransducerFreqLF.Value = Math.Round(f_val, numericUpDownTransducerFreqLF.DecimalPlaces);
                                        }
                                        else
                                            return false; 
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.transducerFreq, out i_val))
                                        {
                                            // Integer text outside the range set by initFormLF
                                            // throws and lands in the catch.
                                            numericUpDownTransducerFreqLF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownTransducerFreqLF.Enabled = true;
                                }
                                else
                                    numericUpDownTransducerFreqLF.Enabled = false;

                                if (dataLF.pulseLen.Length > 0)
                                {
                                    if (dataLF.pulseLen.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.pulseLen, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            numericUpDownPulseLenLF.Value = Math.Round(f_val, numericUpDownPulseLenLF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.pulseLen, out i_val))
                                        {
                                            numericUpDownPulseLenLF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownPulseLenLF.Enabled = true;
                                }
                                else
                                    numericUpDownPulseLenLF.Enabled = false;

                                if (dataLF.blankingDist.Length > 0)
                                {
                                    if (dataLF.blankingDist.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.blankingDist, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // LF blanking distance gets its value here; the mode
                                            // block and panelBlankingLF decide whether it stays
                                            // usable.
                                            numericUpDownLFblanking.Value = Math.Round(f_val, numericUpDownLFblanking.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.blankingDist, out i_val))
                                        {
                                            numericUpDownLFblanking.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownLFblanking.Enabled = true;
                                }
                                else
                                    numericUpDownLFblanking.Enabled = false;

                                if (dataLF.detectionThreshold.Length > 0)
                                {
                                    if (dataLF.detectionThreshold.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.detectionThreshold, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            numericUpDownDetectionThresholdLF.Value = Math.Round(f_val, numericUpDownDetectionThresholdLF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.detectionThreshold, out i_val))
                                        {
                                            numericUpDownDetectionThresholdLF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownDetectionThresholdLF.Enabled = true;
                                }
                                else
                                    numericUpDownDetectionThresholdLF.Enabled = false;

                                if (dataLF.gain.Length > 0)
                                {
                                    if (dataLF.gain.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.gain, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            numericUpDownGainLF.Value = Math.Round(f_val, numericUpDownGainLF.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.gain, out i_val))
                                        {
                                            numericUpDownGainLF.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownGainLF.Enabled = true;
                                }
                                else
                                    numericUpDownGainLF.Enabled = false;

                                if (dataLF.index.Length > 0)
                                {
                                    if (dataLF.index.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.index, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            numericUpDownLFindex.Value = Math.Round(f_val, numericUpDownLFindex.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.index, out i_val))
                                        {
                                            numericUpDownLFindex.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownLFindex.Enabled = true;
                                }
                                else
                                    numericUpDownLFindex.Enabled = false;

                                if (dataLF.draft.Length > 0)
                                {
                                    if (dataLF.draft.Contains("."))
                                    {
                                        if (Decimal.TryParse(dataLF.draft, NumberStyles.Number, CultureInfo.InvariantCulture, out f_val))
                                        {
                                            // Draft is the last LF field; reaching the end means
                                            // every present field was parsed and in range.
                                            numericUpDownLFdraft.Value = Math.Round(f_val, numericUpDownLFdraft.DecimalPlaces);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        if (Int32.TryParse(dataLF.draft, out i_val))
                                        {
                                            numericUpDownLFdraft.Value = i_val;
                                        }
                                        else
                                            return false;
                                    }
                                    numericUpDownLFdraft.Enabled = true;
                                }
                                else
                                    numericUpDownLFdraft.Enabled = false;


                                //-----------------------------------------------
                                #endregion

                                changedLF = true;
                                // Same recoloring as for HF: change-handler red is cleared, then
                                // rangeErrList_lf marks the fields in error.
                                this.clearColorLF();
                                this.updateRangeErrColorLF();
                                result = true;
                            }
                            catch (Exception)
                            {
                                // for example on File with File is wrong parameter
                                result = false;
                            }

                            // Same three mode groups as for HF, and it likewise runs after a
                            // failed load.
                            if(comboBoxModeLF.Text == "AUTO" || comboBoxModeLF.Text == "SHALLOW")
                            {
                                numericUpDownLFdraft.Enabled = true;
                                numericUpDownLFindex.Enabled = true;
                                comboBoxBlankingModeLF.Enabled = true;
                                // For LF the blanking distance is locked only for ADAPTIVE, so
                                // MANUAL, MINDEPTH and an empty text all leave it editable.
                                if (comboBoxBlankingModeLF.Text == "ADAPTIVE")
                                    numericUpDownLFblanking.Enabled = false;
                                else
                                    numericUpDownLFblanking.Enabled = true;
                                numericUpDownTransducerFreqLF.Enabled = true;
                                comboBoxTVGLF.Enabled = true;
                                numericUpDownDetectionThresholdLF.Enabled = false;
                                numericUpDownGainLF.Enabled = false;
                                numericUpDownPulseLenLF.Enabled = false;
                            }
                            else if(comboBoxModeLF.Text == "HYPHONE")
                            {
                                // HYPHONE leaves only TVG and gain editable for LF as well.
                                numericUpDownLFdraft.Enabled = false;
                                numericUpDownLFindex.Enabled = false;
                                comboBoxBlankingModeLF.Enabled = false;
                                numericUpDownLFblanking.Enabled = false;
                                numericUpDownTransducerFreqLF.Enabled = false;
                                comboBoxTVGLF.Enabled = true;
                                numericUpDownDetectionThresholdLF.Enabled = false;
                                numericUpDownGainLF.Enabled = true;
                                numericUpDownPulseLenLF.Enabled = false;
                            }
                            else
                            {
                                // Any other mode text makes every LF field editable except the
                                // blanking distance under ADAPTIVE.
                                numericUpDownLFdraft.Enabled = true;
                                numericUpDownLFindex.Enabled = true;
                                comboBoxBlankingModeLF.Enabled = true;
                                if (comboBoxBlankingModeLF.Text == "ADAPTIVE")
                                    numericUpDownLFblanking.Enabled = false;
                                else
                                    numericUpDownLFblanking.Enabled = true;
                                numericUpDownTransducerFreqLF.Enabled = true;
                                comboBoxTVGLF.Enabled = true;
                                numericUpDownDetectionThresholdLF.Enabled = true;
                                numericUpDownGainLF.Enabled = true;
                                numericUpDownPulseLenLF.Enabled = true;
                            }
                        }
                    }
                    else //not relevant data
                    {
                        // Ids other than 0x12 and 0x92 load nothing.
                        result = false;
                    }
                }
                finally { lockDataLF.ExitReadLock(); }
                return result;
            }
            return result;
        }

        /// <returns>true if all data from Form ist written to dataCommon</returns>
        private bool updateSettingsFromGUICommon(int id)
        {
            // Copies the common controls back into dataCommon under the write lock. It refuses
            // with false while ScreenData.loggingState is LOGGING or PAUSE, or for any id other
            // than 0x13 and 0x93. Only enabled controls are copied, and Enabled also reads false
            // when a parent panel or the group is disabled: with the mode MANUAL, panelAutoSV is
            // off, so water temperature and salinity keep their data values. The id only gates the
            // call and does not change what is copied; the method returns true even when no
            // control was enabled.
            bool result = false;
            if (lockDataCommon.TryEnterWriteLock(500))
            {
                try
                {
                    // The same check as in the Apply handlers, repeated here while the lock is
                    // held.
                    if (ScreenData.loggingState != "LOGGING" && ScreenData.loggingState != "PAUSE")
                    {
                        // is a Data-id selected?
                        if (id == 0x13 || id == 0x93)
                        {
                            try
                            {
                                // only if comboBoxes is enable & not null or empty copy it data to Settingdata
                                if (comboBoxSampleRate.Enabled && comboBoxSampleRate.SelectedItem != null)
                                {
                                    // The cast expects string items; a non-string item throws and
                                    // the catch returns false.
                                    dataCommon.sampleRate = (string)comboBoxSampleRate.SelectedItem;
                                }
                                //
                                if (comboBoxSoundVelocMode.Enabled && comboBoxSoundVelocMode.SelectedItem != null)
                                {
                                    // A mode combo with nothing selected leaves
                                    // dataCommon.soundVeloc_mode unchanged rather than emptying
                                    // it.
                                    dataCommon.soundVeloc_mode = (string)comboBoxSoundVelocMode.SelectedItem;
                                }
                                // only Controls ON are Enabled (controll it self will be not overwrite!)

                                if (numericUpDownMaxDepth.Enabled)
                                {
                                    // The value is rounded to the shown precision and formatted
                                    // with a decimal point, as the unit writes its values.
                                    dataCommon.maxDepth = Math.Round(numericUpDownMaxDepth.Value, numericUpDownMaxDepth.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownPingPerSec.Enabled)
                                {
                                    // Example: a value of 12.34 shown with one decimal place is
                                    // stored as "12.3"; the invariant culture keeps the '.' even
                                    // on a comma-decimal PC.
                                    dataCommon.pingPerSec = Math.Round(numericUpDownPingPerSec.Value, numericUpDownPingPerSec.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownWaterTemp.Enabled)
                                {
                                    dataCommon.waterTemp = Math.Round(numericUpDownWaterTemp.Value, numericUpDownWaterTemp.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownSalinity.Enabled)
                                {
                                    // Salinity is copied only while panelAutoSV is enabled, that
                                    // is, while the mode is not MANUAL.
                                    dataCommon.salinity = Math.Round(numericUpDownSalinity.Value, numericUpDownSalinity.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownSoundVelocity.Enabled)
                                {
                                    // Sound velocity is copied only while panelManualSV is
                                    // enabled, that is, in MANUAL mode.
                                    dataCommon.soundVeloc = Math.Round(numericUpDownSoundVelocity.Value, numericUpDownSoundVelocity.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                // Reached only when every copy succeeded. A failure part way keeps
                                // the fields already written and returns false.
                                result = true;
                            }
                            catch (Exception)
                            {
                                result = false;
                            }
                        }
                        else //not relevant data
                        {
                            result = false;
                        }
                    }
                    else
                        result = false;
                }
                finally { lockDataCommon.ExitWriteLock(); }
                return result;
            }
            // The lock stayed busy for 500 ms, so nothing was copied. The Apply handler may then
            // try again with the other id.
            return result;
        }
        /// <summary>
        /// Same as updateSettingsFromGUICommon for the HF block and ids 0x11/0x91. The enable combo
        /// sits outside panelESHF, so it is copied even when HF is disabled, while every field
        /// inside the panel is then skipped and keeps its data value.
        /// </summary>
        private bool updateSettingsFromGUIHF(int id)
        {
            bool result = false;
            if (lockDataHF.TryEnterWriteLock(500))
            {
                try
                {
                    // Refuses during logging or pause, like the common version.
                    if (ScreenData.loggingState != "LOGGING" && ScreenData.loggingState != "PAUSE")
                    {
                        // is a Data-id selected?
                        if (id == 0x11 || id == 0x91)
                        {
                            try
                            {
                                // only if comboBoxes is enable & not null or empty copy it data to Settingdata
                                if (comboBoxESHFEn.Enabled && comboBoxESHFEn.SelectedItem != null)
                                {
                                    // The enable choice is copied whenever the combo itself is
                                    // enabled, independent of the panel state.
                                    dataHF.esEn = (string)comboBoxESHFEn.SelectedItem;
                                }
                                //
                                if (comboBoxModeHF.Enabled && comboBoxModeHF.SelectedItem != null)
                                {
                                    dataHF.es_mode = (string)comboBoxModeHF.SelectedItem;
                                }
                                //
                                if (comboBoxTVGHF.Enabled && comboBoxTVGHF.SelectedItem != null)
                                {
                                    dataHF.tvg = (string)comboBoxTVGHF.SelectedItem;
                                }
                                //
                                if (comboBoxBlankingModeHF.Enabled && comboBoxBlankingModeHF.SelectedItem != null)
                                {
                                    dataHF.blanking_mode = (string)comboBoxBlankingModeHF.SelectedItem;
                                }
                                // only Controls ON are Enabled (controll it self will be not overwrite!)

                                if (numericUpDownTransducerFreqHF.Enabled)
                                {
                                    // Example: a frequency of 200 with no decimal places is stored
                                    // as "200".
                                    dataHF.transducerFreq = Math.Round(numericUpDownTransducerFreqHF.Value, numericUpDownTransducerFreqHF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownPulseLenHF.Enabled)
                                {
                                    dataHF.pulseLen = Math.Round(numericUpDownPulseLenHF.Value, numericUpDownPulseLenHF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownHFblanking.Enabled)
                                {
                                    // Skipped when the blanking distance or panelBlankingHF is
                                    // disabled, for example under ADAPTIVE.
                                    dataHF.blankingDist = Math.Round(numericUpDownHFblanking.Value, numericUpDownHFblanking.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownDetectionThresholdHF.Enabled)
                                {
                                    dataHF.detectionThreshold = Math.Round(numericUpDownDetectionThresholdHF.Value, numericUpDownDetectionThresholdHF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownGainHF.Enabled)
                                {
                                    // Skipped in AUTO and SHALLOW, where the mode rules lock the
                                    // gain control.
                                    dataHF.gain = Math.Round(numericUpDownGainHF.Value, numericUpDownGainHF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownHFindex.Enabled)
                                {
                                    dataHF.index = Math.Round(numericUpDownHFindex.Value, numericUpDownHFindex.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownHFdraft.Enabled)
                                {
                                    dataHF.draft = Math.Round(numericUpDownHFdraft.Value, numericUpDownHFdraft.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }

                                // Reached only when every HF copy succeeded.
                                result = true;
                            }
                            catch (Exception)
                            {
                                result = false;
                            }
                        }
                        else //not relevant data
                        {
                            result = false;
                        }
                    }
                    else
                        result = false;
                }
                finally { lockDataHF.ExitWriteLock(); }
                return result;
            }
            // The HF lock stayed busy for 500 ms, so nothing was copied.
            return result;
        }
        /// <summary>
        /// Same as updateSettingsFromGUIHF for the LF block and ids 0x12/0x92; with LF disabled
        /// only the enable choice is copied.
        /// </summary>
        private bool updateSettingsFromGUILF(int id)
        {
            bool result = false;
            if (lockDataLF.TryEnterWriteLock(500))
            {
                try
                {
                    if (ScreenData.loggingState != "LOGGING" && ScreenData.loggingState != "PAUSE")
                    {
                        // is a Data-id selected?
                        if (id == 0x12 || id == 0x92)
                        {
                            try
                            {
                                // only if comboBoxes is enable & not null or empty copy it data to Settingdata
                                if (comboBoxESLFEn.Enabled && comboBoxESLFEn.SelectedItem != null)
                                {
                                    // The LF enable combo sits outside panelESLF, so it is always
                                    // eligible.
                                    dataLF.esEn = (string)comboBoxESLFEn.SelectedItem;
                                }
                                //
                                if (comboBoxModeLF.Enabled && comboBoxModeLF.SelectedItem != null)
                                {
                                    dataLF.es_mode = (string)comboBoxModeLF.SelectedItem;
                                }
                                //
                                if (comboBoxTVGLF.Enabled && comboBoxTVGLF.SelectedItem != null)
                                {
                                    dataLF.tvg = (string)comboBoxTVGLF.SelectedItem;
                                }
                                //
                                if (comboBoxBlankingModeLF.Enabled && comboBoxBlankingModeLF.SelectedItem != null)
                                {
                                    dataLF.blanking_mode = (string)comboBoxBlankingModeLF.SelectedItem;
                                }
                                // only Controls ON are Enabled (controll it self will be not overwrite!)

                                if (numericUpDownTransducerFreqLF.Enabled)
                                {
                                    dataLF.transducerFreq = Math.Round(numericUpDownTransducerFreqLF.Value, numericUpDownTransducerFreqLF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownPulseLenLF.Enabled)
                                {
                                    dataLF.pulseLen = Math.Round(numericUpDownPulseLenLF.Value, numericUpDownPulseLenLF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownLFblanking.Enabled)
                                {
                                    // Skipped whenever ADAPTIVE has disabled panelBlankingLF or
                                    // the distance control.
                                    dataLF.blankingDist = Math.Round(numericUpDownLFblanking.Value, numericUpDownLFblanking.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownDetectionThresholdLF.Enabled)
                                {
                                    dataLF.detectionThreshold = Math.Round(numericUpDownDetectionThresholdLF.Value, numericUpDownDetectionThresholdLF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownGainLF.Enabled)
                                {
                                    dataLF.gain = Math.Round(numericUpDownGainLF.Value, numericUpDownGainLF.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownLFindex.Enabled)
                                {
                                    dataLF.index = Math.Round(numericUpDownLFindex.Value, numericUpDownLFindex.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }
                                if (numericUpDownLFdraft.Enabled)
                                {
                                    dataLF.draft = Math.Round(numericUpDownLFdraft.Value, numericUpDownLFdraft.DecimalPlaces).ToString(CultureInfo.InvariantCulture);
                                }

                                // Reached only when every LF copy succeeded.
                                result = true;
                            }
                            catch (Exception)
                            {
                                result = false;
                            }
                        }
                        else //not relevant data
                        {
                            result = false;
                        }
                    }
                    else
                        result = false;
                }
                finally { lockDataLF.ExitWriteLock(); }
                return result;
            }
            // The LF lock stayed busy for 500 ms, so nothing was copied.
            return result;
        }

        /// <summary>
        /// Colors each common field from its slot in rangeErrList_common: a non-empty string paints
        /// it red, and an empty string or a slot past the end of the list paints it black. Slots: 0
        /// max depth, 1 ping rate, 2 water temperature, 3 salinity, 4 sound velocity, 5
        /// sound-velocity mode, 6 sample rate. Example: a two-entry list holding an empty and a
        /// non-empty string makes ping rate red and every other field black. The caller holds the
        /// common read lock while the list is read.
        /// </summary>
        private void updateRangeErrColorCommon()
        {
            #region MaxDepth
            // Each slot is checked for existence before use, so a short or empty list never throws
            // here.
            if (rangeErrList_common.Count > 0)
            {
                if (rangeErrList_common[0].Length > 0)
                {
                    numericUpDownMaxDepth.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownMaxDepth.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                // A list shorter than one entry, for example after a wrong id, leaves max depth
                // black.
                numericUpDownMaxDepth.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region PingPerSec
            if (rangeErrList_common.Count > 1)
            {
                if (rangeErrList_common[1].Length > 0)
                {
                    numericUpDownPingPerSec.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownPingPerSec.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownPingPerSec.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region WaterTemp
            if (rangeErrList_common.Count > 2)
            {
                if (rangeErrList_common[2].Length > 0)
                {
                    numericUpDownWaterTemp.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownWaterTemp.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownWaterTemp.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Salinity
            if (rangeErrList_common.Count > 3)
            {
                if (rangeErrList_common[3].Length > 0)
                {
                    numericUpDownSalinity.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownSalinity.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownSalinity.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region SoundVeloc
            if (rangeErrList_common.Count > 4)
            {
                if (rangeErrList_common[4].Length > 0)
                {
                    numericUpDownSoundVelocity.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownSoundVelocity.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownSoundVelocity.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region SoundVelocMode
            // Slot 5 colors a combo instead of a numeric field; combo text color is set the same
            // way.
            if (rangeErrList_common.Count > 5)
            {
                if (rangeErrList_common[5].Length > 0)
                {
                    comboBoxSoundVelocMode.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxSoundVelocMode.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxSoundVelocMode.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region SampleRate
            // Slot 6 is the last one read; entries past it are ignored.
            if (rangeErrList_common.Count > 6)
            {
                if (rangeErrList_common[6].Length > 0)
                {
                    comboBoxSampleRate.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxSampleRate.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxSampleRate.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
        }
        /// <summary>
        /// Colors the HF fields from rangeErrList_hf using the same red/black rule, in a slot order
        /// that differs from both the layout and the common list: 0 enable, 1 frequency, 2 pulse
        /// length, 3 blanking distance, 4 detection threshold, 5 index, 6 draft, 7 gain, 8 ES mode,
        /// 9 TVG, 10 blanking mode. updateSettingsFromFileHF builds its failure notice from slot 0.
        /// </summary>
        private void updateRangeErrColorHF()
        {
            #region ESHFEn
            // A missing slot counts as no error, so a short list colors only the fields it covers.
            if (rangeErrList_hf.Count > 0)
            {
                if (rangeErrList_hf[0].Length > 0)
                {
                    comboBoxESHFEn.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxESHFEn.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxESHFEn.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region TransducerFreq
            if (rangeErrList_hf.Count > 1)
            {
                if (rangeErrList_hf[1].Length > 0)
                {
                    numericUpDownTransducerFreqHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownTransducerFreqHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownTransducerFreqHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region PulseLen
            if (rangeErrList_hf.Count > 2)
            {
                if (rangeErrList_hf[2].Length > 0)
                {
                    numericUpDownPulseLenHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownPulseLenHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownPulseLenHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region BlankingDist
            if (rangeErrList_hf.Count > 3)
            {
                if (rangeErrList_hf[3].Length > 0)
                {
                    numericUpDownHFblanking.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownHFblanking.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownHFblanking.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region DetectionThreshold
            if (rangeErrList_hf.Count > 4)
            {
                if (rangeErrList_hf[4].Length > 0)
                {
                    numericUpDownDetectionThresholdHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownDetectionThresholdHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownDetectionThresholdHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Index
            if (rangeErrList_hf.Count > 5)
            {
                if (rangeErrList_hf[5].Length > 0)
                {
                    numericUpDownHFindex.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownHFindex.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownHFindex.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Draft
            if (rangeErrList_hf.Count > 6)
            {
                if (rangeErrList_hf[6].Length > 0)
                {
                    numericUpDownHFdraft.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownHFdraft.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownHFdraft.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Gain
            if (rangeErrList_hf.Count > 7)
            {
                if (rangeErrList_hf[7].Length > 0)
                {
                    numericUpDownGainHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownGainHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownGainHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region ESModeHF
            // Slots 8 to 10 cover the three mode combos.
            if (rangeErrList_hf.Count > 8)
            {
                if (rangeErrList_hf[8].Length > 0)
                {
                    comboBoxModeHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxModeHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxModeHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region TVGHF
            if (rangeErrList_hf.Count > 9)
            {
                if (rangeErrList_hf[9].Length > 0)
                {
                    comboBoxTVGHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxTVGHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxTVGHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region BlankingModeHF
            // Slot 10 is the last HF slot read; later entries are ignored.
            if (rangeErrList_hf.Count > 10)
            {
                if (rangeErrList_hf[10].Length > 0)
                {
                    comboBoxBlankingModeHF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxBlankingModeHF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxBlankingModeHF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
        }
        /// <summary>
        /// Colors the LF fields from rangeErrList_lf with the same slot order and red/black rule as
        /// updateRangeErrColorHF.
        /// </summary>
        private void updateRangeErrColorLF()
        {
            #region ESLFEn
            // Slot 0 colors the LF enable combo.
            if (rangeErrList_lf.Count > 0)
            {
                if (rangeErrList_lf[0].Length > 0)
                {
                    comboBoxESLFEn.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxESLFEn.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxESLFEn.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region TransducerFreq
            if (rangeErrList_lf.Count > 1)
            {
                if (rangeErrList_lf[1].Length > 0)
                {
                    numericUpDownTransducerFreqLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownTransducerFreqLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownTransducerFreqLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region PulseLen
            if (rangeErrList_lf.Count > 2)
            {
                if (rangeErrList_lf[2].Length > 0)
                {
                    numericUpDownPulseLenLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownPulseLenLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownPulseLenLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region BlankingDist
            if (rangeErrList_lf.Count > 3)
            {
                if (rangeErrList_lf[3].Length > 0)
                {
                    numericUpDownLFblanking.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownLFblanking.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownLFblanking.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region DetectionThreshold
            if (rangeErrList_lf.Count > 4)
            {
                if (rangeErrList_lf[4].Length > 0)
                {
                    numericUpDownDetectionThresholdLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownDetectionThresholdLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownDetectionThresholdLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Index
            if (rangeErrList_lf.Count > 5)
            {
                if (rangeErrList_lf[5].Length > 0)
                {
                    numericUpDownLFindex.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownLFindex.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownLFindex.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Draft
            if (rangeErrList_lf.Count > 6)
            {
                if (rangeErrList_lf[6].Length > 0)
                {
                    numericUpDownLFdraft.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownLFdraft.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownLFdraft.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region Gain
            if (rangeErrList_lf.Count > 7)
            {
                if (rangeErrList_lf[7].Length > 0)
                {
                    numericUpDownGainLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    numericUpDownGainLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                numericUpDownGainLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region ESModeLF
            if (rangeErrList_lf.Count > 8)
            {
                if (rangeErrList_lf[8].Length > 0)
                {
                    comboBoxModeLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxModeLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxModeLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region TVGLF
            if (rangeErrList_lf.Count > 9)
            {
                if (rangeErrList_lf[9].Length > 0)
                {
                    comboBoxTVGLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxTVGLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxTVGLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
            #region BlankingModeLF
            // Slot 10 is the last LF slot read.
            if (rangeErrList_lf.Count > 10)
            {
                if (rangeErrList_lf[10].Length > 0)
                {
                    comboBoxBlankingModeLF.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    comboBoxBlankingModeLF.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                comboBoxBlankingModeLF.ForeColor = System.Drawing.Color.Black;
            }
            #endregion
        }

        /// <summary>
        /// Resets only the Apply button color; field colors are handled by clearErrorColorCommon
        /// and updateRangeErrColorCommon.
        /// </summary>
        private void clearColorCommom()
        {
            buttonApplyCommon.ForeColor = System.Drawing.Color.Black;
        }
        private void clearColorHF()
        {
            buttonApplyHF.ForeColor = System.Drawing.Color.Black;
        }
        private void clearColorLF()
        {
            buttonApplyLF.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Paints every common field black, dropping both the range-error marks and the red left by
        /// change handlers. rangeErrList_common is not touched, so the next load recolors from the
        /// same list unless a new file has replaced it.
        /// </summary>
        public void clearErrorColorCommon()
        {
            numericUpDownMaxDepth.ForeColor = System.Drawing.Color.Black;
            numericUpDownPingPerSec.ForeColor = System.Drawing.Color.Black;
            numericUpDownWaterTemp.ForeColor = System.Drawing.Color.Black;
            numericUpDownSalinity.ForeColor = System.Drawing.Color.Black;
            numericUpDownSoundVelocity.ForeColor = System.Drawing.Color.Black;
            comboBoxSoundVelocMode.ForeColor = System.Drawing.Color.Black;
            comboBoxSampleRate.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Same as clearErrorColorCommon for the eleven HF controls that updateRangeErrColorHF
        /// colors.
        /// </summary>
        public void clearErrorColorHF()
        {
            comboBoxESHFEn.ForeColor = System.Drawing.Color.Black;
            numericUpDownTransducerFreqHF.ForeColor = System.Drawing.Color.Black;
            numericUpDownPulseLenHF.ForeColor = System.Drawing.Color.Black;
            numericUpDownHFblanking.ForeColor = System.Drawing.Color.Black;
            numericUpDownDetectionThresholdHF.ForeColor = System.Drawing.Color.Black;
            numericUpDownHFindex.ForeColor = System.Drawing.Color.Black;
            numericUpDownHFdraft.ForeColor = System.Drawing.Color.Black;
            numericUpDownGainHF.ForeColor = System.Drawing.Color.Black;
            comboBoxModeHF.ForeColor = System.Drawing.Color.Black;
            comboBoxTVGHF.ForeColor = System.Drawing.Color.Black;
            comboBoxBlankingModeHF.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Same as clearErrorColorCommon for the eleven LF controls.
        /// </summary>
        public void clearErrorColorLF()
        {
            comboBoxESLFEn.ForeColor = System.Drawing.Color.Black;
            numericUpDownTransducerFreqLF.ForeColor = System.Drawing.Color.Black;
            numericUpDownPulseLenLF.ForeColor = System.Drawing.Color.Black;
            numericUpDownLFblanking.ForeColor = System.Drawing.Color.Black;
            numericUpDownDetectionThresholdLF.ForeColor = System.Drawing.Color.Black;
            numericUpDownLFindex.ForeColor = System.Drawing.Color.Black;
            numericUpDownLFdraft.ForeColor = System.Drawing.Color.Black;
            numericUpDownGainLF.ForeColor = System.Drawing.Color.Black;
            comboBoxModeLF.ForeColor = System.Drawing.Color.Black;
            comboBoxTVGLF.ForeColor = System.Drawing.Color.Black;
            comboBoxBlankingModeLF.ForeColor = System.Drawing.Color.Black;
        }
        #endregion

        #region GUI-functions
        /// <summary>
        /// Switches the whole HF panel on ENABLE or DISABLE, leaving it as it is for any other
        /// text. A load also runs this when it sets the combo. The panel state decides what GetHFEn
        /// reports and, through Enabled, which HF fields Apply copies.
        /// </summary>
        private void comboBoxESHFEn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxESHFEn.Text == "DISABLE")
            {
                panelESHF.Enabled = false;
            }
            else if (comboBoxESHFEn.Text == "ENABLE")
            {
                panelESHF.Enabled = true;
            }            
            // The change is marked after the panel switch, so even a load marks HF as changed; the
            // load keeps changedHF true afterwards in any case.
            HFvalueChanged(sender, e);
        }
        /// <summary>
        /// Same as the HF handler for panelESLF and the LF changed flag.
        /// </summary>
        private void comboBoxESLFEn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxESLFEn.Text == "DISABLE")
            {
                panelESLF.Enabled = false;
            }
            else if (comboBoxESLFEn.Text == "ENABLE")
            {
                panelESLF.Enabled = true;
            }            
            LFvalueChanged(sender, e);
        }
        /// <summary>
        /// MANUAL enables the manual sound-velocity panel and disables the one with water
        /// temperature and salinity; any other text, such as CALCUL or an empty one, does the
        /// reverse. Only the fields of the enabled panel are copied back by Apply.
        /// </summary>
        private void comboBoxSVMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSoundVelocMode.Text == "MANUAL")
            {
                panelAutoSV.Enabled = false;
                panelManualSV.Enabled = true;
            }
            else
            {
                panelAutoSV.Enabled = true;
                panelManualSV.Enabled = false;
            }
            comonValueChanged(sender, e);
        }
        /// <summary>
        /// Enables the HF auto panel, then sets each control by mode in the same three groups as
        /// the end of updateGUIFromSettingsHF, except that here the blanking distance is locked
        /// only for ADAPTIVE. A control disabled here keeps its value in dataHF on Apply.
        /// </summary>
        private void comboBoxModeHF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Turned on at every mode change; the threshold, gain and pulse-length controls inside
            // it then follow only their own Enabled settings below.
            panelESHFAuto.Enabled = true;
            if (comboBoxModeHF.Text == "AUTO" || comboBoxModeHF.Text == "SHALLOW")
            {
                numericUpDownHFdraft.Enabled = true;
                numericUpDownHFindex.Enabled = true;
                comboBoxBlankingModeHF.Enabled = true;
                // Reads the current blanking-mode text, so changing the mode keeps the blanking
                // distance consistent with the blanking combo.
                if (comboBoxBlankingModeHF.Text == "ADAPTIVE")
                    numericUpDownHFblanking.Enabled = false;
                else
                    numericUpDownHFblanking.Enabled = true;
                numericUpDownTransducerFreqHF.Enabled = true;
                comboBoxTVGHF.Enabled = true;
                numericUpDownDetectionThresholdHF.Enabled = false;
                numericUpDownGainHF.Enabled = false;
                numericUpDownPulseLenHF.Enabled = false;
            }
            else if (comboBoxModeHF.Text == "HYPHONE")
            {
                // HYPHONE locks everything except TVG and gain.
                numericUpDownHFdraft.Enabled = false;
                numericUpDownHFindex.Enabled = false;
                comboBoxBlankingModeHF.Enabled = false;
                numericUpDownHFblanking.Enabled = false;
                numericUpDownTransducerFreqHF.Enabled = false;
                comboBoxTVGHF.Enabled = true;
                numericUpDownDetectionThresholdHF.Enabled = false;
                numericUpDownGainHF.Enabled = true;
                numericUpDownPulseLenHF.Enabled = false;
            }
            else
            {
                // Any other mode text unlocks every HF field, the blanking distance still
                // following ADAPTIVE.
                numericUpDownHFdraft.Enabled = true;
                numericUpDownHFindex.Enabled = true;
                comboBoxBlankingModeHF.Enabled = true;
                if (comboBoxBlankingModeHF.Text == "ADAPTIVE")
                    numericUpDownHFblanking.Enabled = false;
                else
                    numericUpDownHFblanking.Enabled = true;
                numericUpDownTransducerFreqHF.Enabled = true;
                comboBoxTVGHF.Enabled = true;
                numericUpDownDetectionThresholdHF.Enabled = true;
                numericUpDownGainHF.Enabled = true;
                numericUpDownPulseLenHF.Enabled = true;
            }
            HFvalueChanged(sender, e);
        }
        /// <summary>
        /// Same as comboBoxModeHF_SelectedIndexChanged for the LF controls and auto panel.
        /// </summary>
        private void comboBoxModeLF_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelESLFAuto.Enabled = true;
            if (comboBoxModeLF.Text == "AUTO" || comboBoxModeLF.Text == "SHALLOW")
            {
                numericUpDownLFdraft.Enabled = true;
                numericUpDownLFindex.Enabled = true;
                comboBoxBlankingModeLF.Enabled = true;
                if (comboBoxBlankingModeLF.Text == "ADAPTIVE")
                    numericUpDownLFblanking.Enabled = false;
                else
                    numericUpDownLFblanking.Enabled = true;
                numericUpDownTransducerFreqLF.Enabled = true;
                comboBoxTVGLF.Enabled = true;
                numericUpDownDetectionThresholdLF.Enabled = false;
                numericUpDownGainLF.Enabled = false;
                numericUpDownPulseLenLF.Enabled = false;
            }
            else if (comboBoxModeLF.Text == "HYPHONE")
            {
                numericUpDownLFdraft.Enabled = false;
                numericUpDownLFindex.Enabled = false;
                comboBoxBlankingModeLF.Enabled = false;
                numericUpDownLFblanking.Enabled = false;
                numericUpDownTransducerFreqLF.Enabled = false;
                comboBoxTVGLF.Enabled = true;
                numericUpDownDetectionThresholdLF.Enabled = false;
                numericUpDownGainLF.Enabled = true;
                numericUpDownPulseLenLF.Enabled = false;
            }
            else
            {
                numericUpDownLFdraft.Enabled = true;
                numericUpDownLFindex.Enabled = true;
                comboBoxBlankingModeLF.Enabled = true;
                if (comboBoxBlankingModeLF.Text == "ADAPTIVE")
                    numericUpDownLFblanking.Enabled = false;
                else
                    numericUpDownLFblanking.Enabled = true;
                numericUpDownTransducerFreqLF.Enabled = true;
                comboBoxTVGLF.Enabled = true;
                numericUpDownDetectionThresholdLF.Enabled = true;
                numericUpDownGainLF.Enabled = true;
                numericUpDownPulseLenLF.Enabled = true;
            }
            LFvalueChanged(sender, e);
        }
        /// <summary>
        /// ADAPTIVE disables both the blanking distance and its panel, and any other text enables
        /// them. The mode handler and the end of a load set only the distance control, so a panel
        /// left disabled here keeps the distance unusable whatever they set.
        /// </summary>
        private void comboBoxBlankingHF_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxBlankingModeHF.Text == "ADAPTIVE")
            {
                numericUpDownHFblanking.Enabled = false;
                panelBlankingHF.Enabled = false;
            }
            else
            {
                numericUpDownHFblanking.Enabled = true;
                panelBlankingHF.Enabled = true;
            }
            HFvalueChanged(sender, e);
        }
        /// <summary>
        /// Same as the HF blanking handler for the LF distance control and panel.
        /// </summary>
        private void comboBoxBlankingLF_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxBlankingModeLF.Text == "ADAPTIVE")
            {
                numericUpDownLFblanking.Enabled = false;
                panelBlankingLF.Enabled = false;
            }
            else
            {
                numericUpDownLFblanking.Enabled = true;
                panelBlankingLF.Enabled = true;
            }
            LFvalueChanged(sender, e);
        }

        /// <summary>
        /// Shared change handler for the common block: sets changedCommon and paints Apply and the
        /// sender red. The sender must be a Control. It runs for code-driven value changes as well,
        /// such as loads and range changes, so those mark the block as changed just like a user
        /// edit.
        /// </summary>
        private void comonValueChanged(object sender, EventArgs e)
        {
            changedCommon = true;
            buttonApplyCommon.ForeColor = System.Drawing.Color.Red;
            (sender as Control).ForeColor = System.Drawing.Color.Red;
        }
        /// <summary>
        /// Same as comonValueChanged for the HF block; the mode, enable and blanking handlers
        /// forward to it.
        /// </summary>
        private void HFvalueChanged(object sender, EventArgs e)
        {
            changedHF = true;
            buttonApplyHF.ForeColor = System.Drawing.Color.Red;
            (sender as Control).ForeColor = System.Drawing.Color.Red;
        }
        /// <summary>
        /// Same as comonValueChanged for the LF block.
        /// </summary>
        private void LFvalueChanged(object sender, EventArgs e)
        {
            changedLF = true;
            buttonApplyLF.ForeColor = System.Drawing.Color.Red;
            (sender as Control).ForeColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Opens the depth dialog with the common max-depth limits cast to Int32, together with the
        /// current value. The cast drops any fraction, so limits of 2.5 and 200.9 become 2 and 200.
        /// The value reported through onDepthApplied is captured in picked and applied only if the
        /// dialog returns OK; the dialog is disposed afterwards.
        /// </summary>
        private void buttonDepthEdit_Click(object sender, EventArgs  e)
        {
            depthOnlyEdit depthDlg = new depthOnlyEdit((Int32)dataCommon.maxDepth_low, (Int32)dataCommon.maxDepth_high );
            depthDlg.setDepth(numericUpDownMaxDepth.Value);
            decimal picked = 0;
            // If the event fires more than once, only the last value is kept.
            depthDlg.onDepthApplied += d => picked = d;
            if (depthDlg.ShowDialog() == DialogResult.OK)
                depthChanged(picked);
            depthDlg.Dispose();
        }
        /// <summary>
        /// A depth picked in the dialog is applied and sent once the dialog has closed with Apply,
        /// through the same checks as the Apply button.
        /// </summary>
        private void depthChanged(decimal newDepth)
        {
            // Setting Value raises ValueChanged, so the common block is marked changed before the
            // Apply below clears the mark on success.
            numericUpDownMaxDepth.Value = newDepth;
            // Passing null is acceptable because buttonApplyCommon_Click reads neither argument.
            buttonApplyCommon_Click(null, null);
        }

        /// <summary>
        /// Discards pending common edits: clears dataCommon.updated under the write lock, then
        /// clears the changed flag and all colors. The controls keep the edited values. With
        /// updated cleared, the next updateGUIFromSettingsCommon loads only after the data is
        /// marked updated again. If the lock stays busy for 500 ms, the flag keeps its value but
        /// the rest still runs.
        /// </summary>
        private void buttonCancelCommon_Click(object sender, EventArgs e)
        {
            if (lockDataCommon.TryEnterWriteLock(500))
            {
                try
                {
                    // clear updated flag only
                    dataCommon.updated = false;
                }
                finally { lockDataCommon.ExitWriteLock(); }
            }
            // With the flag cleared, a later load may overwrite the controls again.
            changedCommon = false;
            this.clearColorCommom();
            this.clearErrorColorCommon();
        }
        /// <summary>
        /// Same as buttonCancelCommon_Click for the HF block.
        /// </summary>
        private void buttonCancelHF_Click(object sender, EventArgs e)
        {
            if (lockDataHF.TryEnterWriteLock(500))
            {
                try
                {
                    // clear updated flag only
                    dataHF.updated = false;
                }
                finally { lockDataHF.ExitWriteLock(); }
            }
            changedHF = false;
            this.clearColorHF();
            this.clearErrorColorHF();
        }
        /// <summary>
        /// Same as buttonCancelCommon_Click for the LF block.
        /// </summary>
        private void buttonCancelLF_Click(object sender, EventArgs e)
        {
            if (lockDataLF.TryEnterWriteLock(500))
            {
                try
                {
                    // clear updated flag only
                    dataLF.updated = false;
                }
                finally { lockDataLF.ExitWriteLock(); }
            }
            changedLF = false;
            this.clearColorLF();
            this.clearErrorColorLF();
        }

        /// <summary>
        /// Applies the common edits. It refuses when ScreenData.fileError is "1" or when logging is
        /// running or paused; in both cases the pending-edit mark and colors are cleared while the
        /// controls keep their values. Otherwise it copies the controls into dataCommon, frames the
        /// block into dataToSend, sends it through Utility, and clears the updated flag,
        /// changedCommon and the colors.
        /// </summary>
        private void buttonApplyCommon_Click(object sender, EventArgs e)
        {
            // fileError is compared with the string "1"; any other value, including null, lets
            // Apply go on.
            if(ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                changedCommon = false;
                this.clearColorCommom();
                this.clearErrorColorCommon();
                return;
            }
            // Editing is refused while logging runs or is paused; a warning box is shown and the
            // edits are unmarked.
            if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
            {
                string caption = "MIRAZO Connect Warning";
                MessageBox.Show("Stop logging and try again", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                changedCommon = false;
                this.clearColorCommom();
                this.clearErrorColorCommon();
                return;
            }
            // With software 3.2.0 or higher the copy is tried first with 0x93. If that returns
            // false, or for older software, it is tried with 0x13. Both ids copy in the same way,
            // so the second call repeats the same copy with another 500 ms wait. If both fail,
            // nothing is sent and the red marks stay.
            if ((Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") && updateSettingsFromGUICommon(0x93))
                || updateSettingsFromGUICommon(0x13))
            {
                // makeFrame runs without the common lock. It fills the shared buffer and returns
                // the length handed to the send call.
                int len = dataCommon.makeFrame(ref this.dataToSend);
                Utility.SendFileToEvlatec(ref this.dataToSend, len);
                //
                setUpdateFlagCommon(false);
                // Clearing the flag lets the next updated data load into the controls.
                changedCommon = false;
                this.clearColorCommom();
                this.clearErrorColorCommon();
            }
        }
        /// <summary>
        /// Same flow as buttonApplyCommon_Click for the HF block, trying 0x91 and then 0x11.
        /// </summary>
        private void buttonApplyESHF_Click(object sender, EventArgs e)
        {
            if(ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                changedHF = false;
                this.clearColorHF();
                this.clearErrorColorHF();
                return;
            }
            if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
            {
                string caption = "MIRAZO Connect Warning";
                MessageBox.Show("Stop logging and try again", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                changedHF = false;
                this.clearColorHF();
                this.clearErrorColorHF();
                return;
            }
            if ((Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") && updateSettingsFromGUIHF(0x91))
                || updateSettingsFromGUIHF(0x11))
            {
                // The HF frame uses the same shared buffer as the other Apply handlers.
                int len = dataHF.makeFrame(ref this.dataToSend);
                Utility.SendFileToEvlatec(ref this.dataToSend, len);
                //
                setUpdateFlagHF(false);
                changedHF = false;
                this.clearColorHF();
                this.clearErrorColorHF();
            }
        }
        /// <summary>
        /// Same flow as buttonApplyCommon_Click for the LF block, trying 0x92 and then 0x12.
        /// </summary>
        private void buttonApplyESLF_Click(object sender, EventArgs e)
        {
            if(ScreenData.fileError == "1")
            {
                MessageBox.Show("Activation Error..\r\nSettings Cannot be Applied");
                changedLF = false;
                this.clearColorLF();
                this.clearErrorColorLF();
                return;
            }
            if (ScreenData.loggingState == "LOGGING" || ScreenData.loggingState == "PAUSE")
            {
                string caption = "MIRAZO Connect Warning";
                MessageBox.Show("Stop logging and try again", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                changedLF = false;
                this.clearColorLF();
                this.clearErrorColorLF();
                return;
            }

            if ((Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") && updateSettingsFromGUILF(0x92))
                || updateSettingsFromGUILF(0x12))
            {
                // The LF frame also goes through the shared dataToSend buffer.
                int len = dataLF.makeFrame(ref this.dataToSend);
                Utility.SendFileToEvlatec(ref this.dataToSend, len);
                //
                setUpdateFlagLF(false);
                changedLF = false;
                this.clearColorLF();
                this.clearErrorColorLF();
            }
        }

        /// <summary>
        /// EnableAllowFocusChange lets focus leave a control even when its validation fails.
        /// </summary>
        private void EchoSounderForm_Load(object sender, EventArgs e)
        {
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
        }

        /// <summary>
        /// Cancels every close and hides the form instead, so the instance, its data and its locks
        /// stay in use, and showing it again shows the same state.
        /// </summary>
        private void EchoSounderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        #endregion


        #region Designer-code
        /// <summary>
        /// Releases the designer components only when called through Dispose, not from a finalizer,
        /// and then lets the base form release its own resources.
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
        /// Designer-generated layout. Every numeric control's ValueChanged and every combo's
        /// SelectedIndexChanged is wired here to a change or mode handler, so any value set by code
        /// also marks its block as changed. The item lists and numeric limits set here are replaced
        /// by initForm* when data first loads. Several numeric controls are ReadOnly, which blocks
        /// typing but not the up/down buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EchoSounderForm));
            this.buttonApplyCommon = new System.Windows.Forms.Button();
            this.comboBoxSoundVelocMode = new System.Windows.Forms.ComboBox();
            this.labelWaterTemp = new System.Windows.Forms.Label();
            this.labelMaxDepth = new System.Windows.Forms.Label();
            this.labelSoundVeloc = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelPingPerSec = new System.Windows.Forms.Label();
            this.numericUpDownPingPerSec = new System.Windows.Forms.NumericUpDown();
            this.comboBoxESHFEn = new System.Windows.Forms.ComboBox();
            this.labelESHF = new System.Windows.Forms.Label();
            this.panelESHF = new System.Windows.Forms.Panel();
            this.panelBlankingHF = new System.Windows.Forms.Panel();
            this.labelBlankingDistHF = new System.Windows.Forms.Label();
            this.numericUpDownHFblanking = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxBlankingModeHF = new System.Windows.Forms.ComboBox();
            this.numericUpDownHFindex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHFdraft = new System.Windows.Forms.NumericUpDown();
            this.panelESHFAuto = new System.Windows.Forms.Panel();
            this.numericUpDownDetectionThresholdHF = new System.Windows.Forms.NumericUpDown();
            this.labelDetectionThresholdHF = new System.Windows.Forms.Label();
            this.labelPulseLenHF = new System.Windows.Forms.Label();
            this.labelGainHF = new System.Windows.Forms.Label();
            this.numericUpDownGainHF = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPulseLenHF = new System.Windows.Forms.NumericUpDown();
            this.labelModeHF = new System.Windows.Forms.Label();
            this.labeltvgHF = new System.Windows.Forms.Label();
            this.comboBoxModeHF = new System.Windows.Forms.ComboBox();
            this.comboBoxTVGHF = new System.Windows.Forms.ComboBox();
            this.labelDraftHF = new System.Windows.Forms.Label();
            this.numericUpDownTransducerFreqHF = new System.Windows.Forms.NumericUpDown();
            this.labelIndexHF = new System.Windows.Forms.Label();
            this.labelPulseFreqHF = new System.Windows.Forms.Label();
            this.buttonApplyHF = new System.Windows.Forms.Button();
            this.buttonApplyLF = new System.Windows.Forms.Button();
            this.comboBoxESLFEn = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelSampleRate = new System.Windows.Forms.Panel();
            this.comboBoxSampleRate = new System.Windows.Forms.ComboBox();
            this.labelSampleRate = new System.Windows.Forms.Label();
            this.panelManualSV = new System.Windows.Forms.Panel();
            this.numericUpDownSoundVelocity = new System.Windows.Forms.NumericUpDown();
            this.panelAutoSV = new System.Windows.Forms.Panel();
            this.labelSalinity = new System.Windows.Forms.Label();
            this.numericUpDownSalinity = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownWaterTemp = new System.Windows.Forms.NumericUpDown();
            this.buttonDepthEdit = new System.Windows.Forms.Button();
            this.numericUpDownMaxDepth = new System.Windows.Forms.NumericUpDown();
            this.labelBlankingDistLF = new System.Windows.Forms.Label();
            this.labelDraftLF = new System.Windows.Forms.Label();
            this.labelIndexLF = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxModeLF = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.numericUpDownTransducerFreqLF = new System.Windows.Forms.NumericUpDown();
            this.comboBoxTVGLF = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownPulseLenLF = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDownGainLF = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownDetectionThresholdLF = new System.Windows.Forms.NumericUpDown();
            this.panelESLF = new System.Windows.Forms.Panel();
            this.panelBlankingLF = new System.Windows.Forms.Panel();
            this.numericUpDownLFblanking = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxBlankingModeLF = new System.Windows.Forms.ComboBox();
            this.panelESLFAuto = new System.Windows.Forms.Panel();
            this.numericUpDownLFindex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLFdraft = new System.Windows.Forms.NumericUpDown();
            this.groupBoxCommon = new System.Windows.Forms.GroupBox();
            this.buttonCancelCommon = new System.Windows.Forms.Button();
            this.buttonCommonChanged = new System.Windows.Forms.Button();
            this.groupBoxLF = new System.Windows.Forms.GroupBox();
            this.buttonCancelLF = new System.Windows.Forms.Button();
            this.buttonLFchanged = new System.Windows.Forms.Button();
            this.groupBoxHF = new System.Windows.Forms.GroupBox();
            this.buttonCancelHF = new System.Windows.Forms.Button();
            this.buttonHFchanged = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPingPerSec)).BeginInit();
            this.panelESHF.SuspendLayout();
            this.panelBlankingHF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFblanking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFindex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFdraft)).BeginInit();
            this.panelESHFAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetectionThresholdHF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainHF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPulseLenHF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransducerFreqHF)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelSampleRate.SuspendLayout();
            this.panelManualSV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSoundVelocity)).BeginInit();
            this.panelAutoSV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSalinity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaterTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransducerFreqLF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPulseLenLF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainLF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetectionThresholdLF)).BeginInit();
            this.panelESLF.SuspendLayout();
            this.panelBlankingLF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFblanking)).BeginInit();
            this.panelESLFAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFindex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFdraft)).BeginInit();
            this.groupBoxCommon.SuspendLayout();
            this.groupBoxLF.SuspendLayout();
            this.groupBoxHF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonApplyCommon
            // 
            this.buttonApplyCommon.Location = new System.Drawing.Point(153, 311);
            this.buttonApplyCommon.Name = "buttonApplyCommon";
            this.buttonApplyCommon.Size = new System.Drawing.Size(72, 25);
            this.buttonApplyCommon.TabIndex = 120;
            this.buttonApplyCommon.Text = "Apply";
            this.buttonApplyCommon.Click += new System.EventHandler(this.buttonApplyCommon_Click);
            // 
            // comboBoxSoundVelocMode
            // 
            this.comboBoxSoundVelocMode.Items.AddRange(new object[] {
            "CALCUL",
            "MANUAL"});
            this.comboBoxSoundVelocMode.Location = new System.Drawing.Point(142, 85);
            this.comboBoxSoundVelocMode.Name = "comboBoxSoundVelocMode";
            this.comboBoxSoundVelocMode.Size = new System.Drawing.Size(74, 21);
            this.comboBoxSoundVelocMode.TabIndex = 143;
            this.comboBoxSoundVelocMode.TabStop = false;
            this.comboBoxSoundVelocMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxSVMode_SelectedIndexChanged);
            // 
            // labelWaterTemp
            // 
            this.labelWaterTemp.AutoSize = true;
            this.labelWaterTemp.Location = new System.Drawing.Point(18, 16);
            this.labelWaterTemp.Name = "labelWaterTemp";
            this.labelWaterTemp.Size = new System.Drawing.Size(118, 13);
            this.labelWaterTemp.TabIndex = 142;
            this.labelWaterTemp.Text = "Water temperature (°C):";
            this.labelWaterTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaxDepth
            // 
            this.labelMaxDepth.AutoSize = true;
            this.labelMaxDepth.Location = new System.Drawing.Point(59, 51);
            this.labelMaxDepth.Name = "labelMaxDepth";
            this.labelMaxDepth.Size = new System.Drawing.Size(77, 13);
            this.labelMaxDepth.TabIndex = 145;
            this.labelMaxDepth.Text = "Max depth (m):";
            this.labelMaxDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSoundVeloc
            // 
            this.labelSoundVeloc.AutoSize = true;
            this.labelSoundVeloc.Location = new System.Drawing.Point(21, 13);
            this.labelSoundVeloc.Name = "labelSoundVeloc";
            this.labelSoundVeloc.Size = new System.Drawing.Size(107, 13);
            this.labelSoundVeloc.TabIndex = 145;
            this.labelSoundVeloc.Text = "Sound velocity (m/s):";
            this.labelSoundVeloc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 147;
            this.label1.Text = "Sound velocity mode:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPingPerSec
            // 
            this.labelPingPerSec.AutoSize = true;
            this.labelPingPerSec.Location = new System.Drawing.Point(49, 13);
            this.labelPingPerSec.Name = "labelPingPerSec";
            this.labelPingPerSec.Size = new System.Drawing.Size(87, 13);
            this.labelPingPerSec.TabIndex = 148;
            this.labelPingPerSec.Text = "Ping per second:";
            this.labelPingPerSec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownPingPerSec
            // 
            this.numericUpDownPingPerSec.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownPingPerSec.Location = new System.Drawing.Point(142, 10);
            this.numericUpDownPingPerSec.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownPingPerSec.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPingPerSec.Name = "numericUpDownPingPerSec";
            this.numericUpDownPingPerSec.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownPingPerSec.TabIndex = 141;
            this.numericUpDownPingPerSec.TabStop = false;
            this.numericUpDownPingPerSec.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPingPerSec.ValueChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // comboBoxESHFEn
            // 
            this.comboBoxESHFEn.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxESHFEn.Items.AddRange(new object[] {
            "DISABLE",
            "ENABLE"});
            this.comboBoxESHFEn.Location = new System.Drawing.Point(155, 24);
            this.comboBoxESHFEn.Name = "comboBoxESHFEn";
            this.comboBoxESHFEn.Size = new System.Drawing.Size(86, 21);
            this.comboBoxESHFEn.TabIndex = 151;
            this.comboBoxESHFEn.TabStop = false;
            this.comboBoxESHFEn.SelectedIndexChanged += new System.EventHandler(this.comboBoxESHFEn_SelectedIndexChanged);
            // 
            // labelESHF
            // 
            this.labelESHF.AutoSize = true;
            this.labelESHF.Location = new System.Drawing.Point(53, 28);
            this.labelESHF.Name = "labelESHF";
            this.labelESHF.Size = new System.Drawing.Size(101, 13);
            this.labelESHF.TabIndex = 152;
            this.labelESHF.Text = "Echo Sounder (HF):";
            this.labelESHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelESHF
            // 
            this.panelESHF.Controls.Add(this.panelBlankingHF);
            this.panelESHF.Controls.Add(this.label2);
            this.panelESHF.Controls.Add(this.comboBoxBlankingModeHF);
            this.panelESHF.Controls.Add(this.numericUpDownHFindex);
            this.panelESHF.Controls.Add(this.numericUpDownHFdraft);
            this.panelESHF.Controls.Add(this.panelESHFAuto);
            this.panelESHF.Controls.Add(this.labelModeHF);
            this.panelESHF.Controls.Add(this.labeltvgHF);
            this.panelESHF.Controls.Add(this.comboBoxModeHF);
            this.panelESHF.Controls.Add(this.comboBoxTVGHF);
            this.panelESHF.Controls.Add(this.labelDraftHF);
            this.panelESHF.Controls.Add(this.numericUpDownTransducerFreqHF);
            this.panelESHF.Controls.Add(this.labelIndexHF);
            this.panelESHF.Controls.Add(this.labelPulseFreqHF);
            this.panelESHF.Location = new System.Drawing.Point(2, 54);
            this.panelESHF.Name = "panelESHF";
            this.panelESHF.Size = new System.Drawing.Size(258, 248);
            this.panelESHF.TabIndex = 153;
            // 
            // panelBlankingHF
            // 
            this.panelBlankingHF.Controls.Add(this.labelBlankingDistHF);
            this.panelBlankingHF.Controls.Add(this.numericUpDownHFblanking);
            this.panelBlankingHF.Location = new System.Drawing.Point(0, 102);
            this.panelBlankingHF.Name = "panelBlankingHF";
            this.panelBlankingHF.Size = new System.Drawing.Size(258, 31);
            this.panelBlankingHF.TabIndex = 162;
            // 
            // labelBlankingDistHF
            // 
            this.labelBlankingDistHF.AutoSize = true;
            this.labelBlankingDistHF.Location = new System.Drawing.Point(108, 10);
            this.labelBlankingDistHF.Name = "labelBlankingDistHF";
            this.labelBlankingDistHF.Size = new System.Drawing.Size(74, 13);
            this.labelBlankingDistHF.TabIndex = 148;
            this.labelBlankingDistHF.Text = "Blanking (cm):";
            // 
            // numericUpDownHFblanking
            // 
            this.numericUpDownHFblanking.AutoSize = true;
            this.numericUpDownHFblanking.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownHFblanking.Location = new System.Drawing.Point(185, 6);
            this.numericUpDownHFblanking.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownHFblanking.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDownHFblanking.Name = "numericUpDownHFblanking";
            this.numericUpDownHFblanking.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownHFblanking.TabIndex = 153;
            this.numericUpDownHFblanking.TabStop = false;
            this.numericUpDownHFblanking.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDownHFblanking.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(68, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 156;
            this.label2.Text = "Blanking Mode:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxBlankingModeHF
            // 
            this.comboBoxBlankingModeHF.FormattingEnabled = true;
            this.comboBoxBlankingModeHF.Items.AddRange(new object[] {
            "MANUAL",
            "ADAPTIVE",
            "MINDEPTH"});
            this.comboBoxBlankingModeHF.Location = new System.Drawing.Point(153, 75);
            this.comboBoxBlankingModeHF.Name = "comboBoxBlankingModeHF";
            this.comboBoxBlankingModeHF.Size = new System.Drawing.Size(88, 21);
            this.comboBoxBlankingModeHF.TabIndex = 155;
            this.comboBoxBlankingModeHF.TabStop = false;
            this.comboBoxBlankingModeHF.SelectedIndexChanged += new System.EventHandler(this.comboBoxBlankingHF_SelectedIndexChanged);
            // 
            // numericUpDownHFindex
            // 
            this.numericUpDownHFindex.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownHFindex.DecimalPlaces = 2;
            this.numericUpDownHFindex.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownHFindex.Location = new System.Drawing.Point(187, 43);
            this.numericUpDownHFindex.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            131072});
            this.numericUpDownHFindex.Name = "numericUpDownHFindex";
            this.numericUpDownHFindex.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownHFindex.TabIndex = 152;
            this.numericUpDownHFindex.TabStop = false;
            this.numericUpDownHFindex.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // numericUpDownHFdraft
            // 
            this.numericUpDownHFdraft.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownHFdraft.DecimalPlaces = 2;
            this.numericUpDownHFdraft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownHFdraft.Location = new System.Drawing.Point(72, 43);
            this.numericUpDownHFdraft.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            131072});
            this.numericUpDownHFdraft.Name = "numericUpDownHFdraft";
            this.numericUpDownHFdraft.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownHFdraft.TabIndex = 151;
            this.numericUpDownHFdraft.TabStop = false;
            this.numericUpDownHFdraft.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // panelESHFAuto
            // 
            this.panelESHFAuto.Controls.Add(this.numericUpDownDetectionThresholdHF);
            this.panelESHFAuto.Controls.Add(this.labelDetectionThresholdHF);
            this.panelESHFAuto.Controls.Add(this.labelPulseLenHF);
            this.panelESHFAuto.Controls.Add(this.labelGainHF);
            this.panelESHFAuto.Controls.Add(this.numericUpDownGainHF);
            this.panelESHFAuto.Controls.Add(this.numericUpDownPulseLenHF);
            this.panelESHFAuto.Location = new System.Drawing.Point(0, 171);
            this.panelESHFAuto.Name = "panelESHFAuto";
            this.panelESHFAuto.Size = new System.Drawing.Size(258, 69);
            this.panelESHFAuto.TabIndex = 154;
            // 
            // numericUpDownDetectionThresholdHF
            // 
            this.numericUpDownDetectionThresholdHF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownDetectionThresholdHF.Location = new System.Drawing.Point(159, 8);
            this.numericUpDownDetectionThresholdHF.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdHF.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdHF.Name = "numericUpDownDetectionThresholdHF";
            this.numericUpDownDetectionThresholdHF.ReadOnly = true;
            this.numericUpDownDetectionThresholdHF.Size = new System.Drawing.Size(82, 20);
            this.numericUpDownDetectionThresholdHF.TabIndex = 118;
            this.numericUpDownDetectionThresholdHF.TabStop = false;
            this.numericUpDownDetectionThresholdHF.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdHF.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // labelDetectionThresholdHF
            // 
            this.labelDetectionThresholdHF.AutoSize = true;
            this.labelDetectionThresholdHF.Location = new System.Drawing.Point(54, 12);
            this.labelDetectionThresholdHF.Name = "labelDetectionThresholdHF";
            this.labelDetectionThresholdHF.Size = new System.Drawing.Size(103, 13);
            this.labelDetectionThresholdHF.TabIndex = 122;
            this.labelDetectionThresholdHF.Text = "DetectionThreshold:";
            this.labelDetectionThresholdHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPulseLenHF
            // 
            this.labelPulseLenHF.AutoSize = true;
            this.labelPulseLenHF.Location = new System.Drawing.Point(111, 46);
            this.labelPulseLenHF.Name = "labelPulseLenHF";
            this.labelPulseLenHF.Size = new System.Drawing.Size(72, 13);
            this.labelPulseLenHF.TabIndex = 121;
            this.labelPulseLenHF.Text = "Pulse Length:";
            this.labelPulseLenHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelGainHF
            // 
            this.labelGainHF.AutoSize = true;
            this.labelGainHF.Location = new System.Drawing.Point(24, 46);
            this.labelGainHF.Name = "labelGainHF";
            this.labelGainHF.Size = new System.Drawing.Size(32, 13);
            this.labelGainHF.TabIndex = 120;
            this.labelGainHF.Text = "Gain:";
            this.labelGainHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownGainHF
            // 
            this.numericUpDownGainHF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownGainHF.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownGainHF.Location = new System.Drawing.Point(61, 42);
            this.numericUpDownGainHF.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownGainHF.Name = "numericUpDownGainHF";
            this.numericUpDownGainHF.ReadOnly = true;
            this.numericUpDownGainHF.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGainHF.TabIndex = 119;
            this.numericUpDownGainHF.TabStop = false;
            this.numericUpDownGainHF.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownGainHF.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // numericUpDownPulseLenHF
            // 
            this.numericUpDownPulseLenHF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownPulseLenHF.Location = new System.Drawing.Point(187, 42);
            this.numericUpDownPulseLenHF.Maximum = new decimal(new int[] {
            35,
            0,
            0,
            0});
            this.numericUpDownPulseLenHF.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPulseLenHF.Name = "numericUpDownPulseLenHF";
            this.numericUpDownPulseLenHF.ReadOnly = true;
            this.numericUpDownPulseLenHF.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownPulseLenHF.TabIndex = 116;
            this.numericUpDownPulseLenHF.TabStop = false;
            this.numericUpDownPulseLenHF.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownPulseLenHF.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // labelModeHF
            // 
            this.labelModeHF.AutoSize = true;
            this.labelModeHF.Location = new System.Drawing.Point(100, 11);
            this.labelModeHF.Name = "labelModeHF";
            this.labelModeHF.Size = new System.Drawing.Size(54, 13);
            this.labelModeHF.TabIndex = 147;
            this.labelModeHF.Text = "ES Mode:";
            this.labelModeHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeltvgHF
            // 
            this.labeltvgHF.AutoSize = true;
            this.labeltvgHF.Location = new System.Drawing.Point(157, 146);
            this.labeltvgHF.Name = "labeltvgHF";
            this.labeltvgHF.Size = new System.Drawing.Size(32, 13);
            this.labeltvgHF.TabIndex = 144;
            this.labeltvgHF.Text = "TVG:";
            this.labeltvgHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxModeHF
            // 
            this.comboBoxModeHF.Items.AddRange(new object[] {
            "AUTO",
            "SHALLOW",
            "MANUAL"});
            this.comboBoxModeHF.Location = new System.Drawing.Point(155, 7);
            this.comboBoxModeHF.Name = "comboBoxModeHF";
            this.comboBoxModeHF.Size = new System.Drawing.Size(86, 21);
            this.comboBoxModeHF.TabIndex = 133;
            this.comboBoxModeHF.TabStop = false;
            this.comboBoxModeHF.SelectedIndexChanged += new System.EventHandler(this.comboBoxModeHF_SelectedIndexChanged);
            // 
            // comboBoxTVGHF
            // 
            this.comboBoxTVGHF.Items.AddRange(new object[] {
            "OFF",
            "10",
            "20"});
            this.comboBoxTVGHF.Location = new System.Drawing.Point(191, 142);
            this.comboBoxTVGHF.Name = "comboBoxTVGHF";
            this.comboBoxTVGHF.Size = new System.Drawing.Size(50, 21);
            this.comboBoxTVGHF.TabIndex = 137;
            this.comboBoxTVGHF.TabStop = false;
            this.comboBoxTVGHF.SelectedIndexChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // labelDraftHF
            // 
            this.labelDraftHF.AutoSize = true;
            this.labelDraftHF.Location = new System.Drawing.Point(18, 47);
            this.labelDraftHF.Name = "labelDraftHF";
            this.labelDraftHF.Size = new System.Drawing.Size(50, 13);
            this.labelDraftHF.TabIndex = 145;
            this.labelDraftHF.Text = "Draft (m):";
            this.labelDraftHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownTransducerFreqHF
            // 
            this.numericUpDownTransducerFreqHF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownTransducerFreqHF.Location = new System.Drawing.Point(97, 142);
            this.numericUpDownTransducerFreqHF.Maximum = new decimal(new int[] {
            210,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqHF.Minimum = new decimal(new int[] {
            190,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqHF.Name = "numericUpDownTransducerFreqHF";
            this.numericUpDownTransducerFreqHF.ReadOnly = true;
            this.numericUpDownTransducerFreqHF.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownTransducerFreqHF.TabIndex = 115;
            this.numericUpDownTransducerFreqHF.TabStop = false;
            this.numericUpDownTransducerFreqHF.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqHF.ValueChanged += new System.EventHandler(this.HFvalueChanged);
            // 
            // labelIndexHF
            // 
            this.labelIndexHF.AutoSize = true;
            this.labelIndexHF.Location = new System.Drawing.Point(132, 47);
            this.labelIndexHF.Name = "labelIndexHF";
            this.labelIndexHF.Size = new System.Drawing.Size(53, 13);
            this.labelIndexHF.TabIndex = 149;
            this.labelIndexHF.Text = "Index (m):";
            this.labelIndexHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPulseFreqHF
            // 
            this.labelPulseFreqHF.AutoSize = true;
            this.labelPulseFreqHF.Location = new System.Drawing.Point(35, 146);
            this.labelPulseFreqHF.Name = "labelPulseFreqHF";
            this.labelPulseFreqHF.Size = new System.Drawing.Size(59, 13);
            this.labelPulseFreqHF.TabIndex = 150;
            this.labelPulseFreqHF.Text = "Freq (kHz):";
            this.labelPulseFreqHF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonApplyHF
            // 
            this.buttonApplyHF.Location = new System.Drawing.Point(170, 310);
            this.buttonApplyHF.Name = "buttonApplyHF";
            this.buttonApplyHF.Size = new System.Drawing.Size(72, 26);
            this.buttonApplyHF.TabIndex = 159;
            this.buttonApplyHF.Text = "Apply";
            this.buttonApplyHF.Click += new System.EventHandler(this.buttonApplyESHF_Click);
            // 
            // buttonApplyLF
            // 
            this.buttonApplyLF.Location = new System.Drawing.Point(181, 311);
            this.buttonApplyLF.Name = "buttonApplyLF";
            this.buttonApplyLF.Size = new System.Drawing.Size(72, 25);
            this.buttonApplyLF.TabIndex = 159;
            this.buttonApplyLF.Text = "Apply";
            this.buttonApplyLF.Click += new System.EventHandler(this.buttonApplyESLF_Click);
            // 
            // comboBoxESLFEn
            // 
            this.comboBoxESLFEn.Items.AddRange(new object[] {
            "DISABLE",
            "ENABLE"});
            this.comboBoxESLFEn.Location = new System.Drawing.Point(167, 25);
            this.comboBoxESLFEn.Name = "comboBoxESLFEn";
            this.comboBoxESLFEn.Size = new System.Drawing.Size(86, 21);
            this.comboBoxESLFEn.TabIndex = 156;
            this.comboBoxESLFEn.TabStop = false;
            this.comboBoxESLFEn.SelectedIndexChanged += new System.EventHandler(this.comboBoxESLFEn_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(64, 29);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(99, 13);
            this.label20.TabIndex = 158;
            this.label20.Text = "Echo Sounder (LF):";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelSampleRate);
            this.panel1.Controls.Add(this.panelManualSV);
            this.panel1.Controls.Add(this.panelAutoSV);
            this.panel1.Controls.Add(this.buttonDepthEdit);
            this.panel1.Controls.Add(this.numericUpDownMaxDepth);
            this.panel1.Controls.Add(this.comboBoxSoundVelocMode);
            this.panel1.Controls.Add(this.labelMaxDepth);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.labelPingPerSec);
            this.panel1.Controls.Add(this.numericUpDownPingPerSec);
            this.panel1.Location = new System.Drawing.Point(6, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(235, 286);
            this.panel1.TabIndex = 158;
            // 
            // panelSampleRate
            // 
            this.panelSampleRate.Controls.Add(this.comboBoxSampleRate);
            this.panelSampleRate.Controls.Add(this.labelSampleRate);
            this.panelSampleRate.Location = new System.Drawing.Point(0, 242);
            this.panelSampleRate.Name = "panelSampleRate";
            this.panelSampleRate.Size = new System.Drawing.Size(235, 41);
            this.panelSampleRate.TabIndex = 158;
            // 
            // comboBoxSampleRate
            // 
            this.comboBoxSampleRate.FormattingEnabled = true;
            this.comboBoxSampleRate.Items.AddRange(new object[] {
            "HD",
            "SD",
            "LD"});
            this.comboBoxSampleRate.Location = new System.Drawing.Point(142, 3);
            this.comboBoxSampleRate.Name = "comboBoxSampleRate";
            this.comboBoxSampleRate.Size = new System.Drawing.Size(74, 21);
            this.comboBoxSampleRate.TabIndex = 156;
            this.comboBoxSampleRate.TabStop = false;
            this.comboBoxSampleRate.SelectedIndexChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // labelSampleRate
            // 
            this.labelSampleRate.AutoSize = true;
            this.labelSampleRate.Location = new System.Drawing.Point(51, 7);
            this.labelSampleRate.Name = "labelSampleRate";
            this.labelSampleRate.Size = new System.Drawing.Size(71, 13);
            this.labelSampleRate.TabIndex = 157;
            this.labelSampleRate.Text = "Sample Rate:";
            // 
            // panelManualSV
            // 
            this.panelManualSV.Controls.Add(this.labelSoundVeloc);
            this.panelManualSV.Controls.Add(this.numericUpDownSoundVelocity);
            this.panelManualSV.Location = new System.Drawing.Point(0, 199);
            this.panelManualSV.Name = "panelManualSV";
            this.panelManualSV.Size = new System.Drawing.Size(235, 39);
            this.panelManualSV.TabIndex = 155;
            // 
            // numericUpDownSoundVelocity
            // 
            this.numericUpDownSoundVelocity.AutoSize = true;
            this.numericUpDownSoundVelocity.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownSoundVelocity.DecimalPlaces = 2;
            this.numericUpDownSoundVelocity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownSoundVelocity.Location = new System.Drawing.Point(142, 9);
            this.numericUpDownSoundVelocity.Maximum = new decimal(new int[] {
            1850,
            0,
            0,
            0});
            this.numericUpDownSoundVelocity.Minimum = new decimal(new int[] {
            1250,
            0,
            0,
            0});
            this.numericUpDownSoundVelocity.Name = "numericUpDownSoundVelocity";
            this.numericUpDownSoundVelocity.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownSoundVelocity.TabIndex = 151;
            this.numericUpDownSoundVelocity.TabStop = false;
            this.numericUpDownSoundVelocity.Value = new decimal(new int[] {
            1497,
            0,
            0,
            0});
            this.numericUpDownSoundVelocity.ValueChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // panelAutoSV
            // 
            this.panelAutoSV.Controls.Add(this.labelSalinity);
            this.panelAutoSV.Controls.Add(this.numericUpDownSalinity);
            this.panelAutoSV.Controls.Add(this.labelWaterTemp);
            this.panelAutoSV.Controls.Add(this.numericUpDownWaterTemp);
            this.panelAutoSV.Location = new System.Drawing.Point(0, 117);
            this.panelAutoSV.Name = "panelAutoSV";
            this.panelAutoSV.Size = new System.Drawing.Size(235, 81);
            this.panelAutoSV.TabIndex = 154;
            // 
            // labelSalinity
            // 
            this.labelSalinity.AutoSize = true;
            this.labelSalinity.Location = new System.Drawing.Point(93, 52);
            this.labelSalinity.Name = "labelSalinity";
            this.labelSalinity.Size = new System.Drawing.Size(43, 13);
            this.labelSalinity.TabIndex = 153;
            this.labelSalinity.Text = "Salinity:";
            // 
            // numericUpDownSalinity
            // 
            this.numericUpDownSalinity.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownSalinity.DecimalPlaces = 2;
            this.numericUpDownSalinity.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDownSalinity.Location = new System.Drawing.Point(142, 50);
            this.numericUpDownSalinity.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.numericUpDownSalinity.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDownSalinity.Name = "numericUpDownSalinity";
            this.numericUpDownSalinity.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownSalinity.TabIndex = 150;
            this.numericUpDownSalinity.TabStop = false;
            this.numericUpDownSalinity.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDownSalinity.ValueChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // numericUpDownWaterTemp
            // 
            this.numericUpDownWaterTemp.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownWaterTemp.DecimalPlaces = 1;
            this.numericUpDownWaterTemp.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownWaterTemp.Location = new System.Drawing.Point(142, 12);
            this.numericUpDownWaterTemp.Maximum = new decimal(new int[] {
            350,
            0,
            0,
            65536});
            this.numericUpDownWaterTemp.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDownWaterTemp.Name = "numericUpDownWaterTemp";
            this.numericUpDownWaterTemp.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownWaterTemp.TabIndex = 152;
            this.numericUpDownWaterTemp.TabStop = false;
            this.numericUpDownWaterTemp.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numericUpDownWaterTemp.ValueChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // buttonDepthEdit
            // 
            this.buttonDepthEdit.Location = new System.Drawing.Point(28, 46);
            this.buttonDepthEdit.Name = "buttonDepthEdit";
            this.buttonDepthEdit.Size = new System.Drawing.Size(25, 23);
            this.buttonDepthEdit.TabIndex = 153;
            this.buttonDepthEdit.TabStop = false;
            this.buttonDepthEdit.Text = "...";
            this.buttonDepthEdit.UseVisualStyleBackColor = true;
            this.buttonDepthEdit.Click += new System.EventHandler(this.buttonDepthEdit_Click);
            // 
            // numericUpDownMaxDepth
            // 
            this.numericUpDownMaxDepth.AutoSize = true;
            this.numericUpDownMaxDepth.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownMaxDepth.Location = new System.Drawing.Point(142, 47);
            this.numericUpDownMaxDepth.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDownMaxDepth.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownMaxDepth.Name = "numericUpDownMaxDepth";
            this.numericUpDownMaxDepth.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownMaxDepth.TabIndex = 149;
            this.numericUpDownMaxDepth.TabStop = false;
            this.numericUpDownMaxDepth.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownMaxDepth.ValueChanged += new System.EventHandler(this.comonValueChanged);
            // 
            // labelBlankingDistLF
            // 
            this.labelBlankingDistLF.AutoSize = true;
            this.labelBlankingDistLF.Location = new System.Drawing.Point(115, 10);
            this.labelBlankingDistLF.Name = "labelBlankingDistLF";
            this.labelBlankingDistLF.Size = new System.Drawing.Size(74, 13);
            this.labelBlankingDistLF.TabIndex = 150;
            this.labelBlankingDistLF.Text = "Blanking (cm):";
            this.labelBlankingDistLF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDraftLF
            // 
            this.labelDraftLF.AutoSize = true;
            this.labelDraftLF.Location = new System.Drawing.Point(26, 48);
            this.labelDraftLF.Name = "labelDraftLF";
            this.labelDraftLF.Size = new System.Drawing.Size(50, 13);
            this.labelDraftLF.TabIndex = 149;
            this.labelDraftLF.Text = "Draft (m):";
            this.labelDraftLF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelIndexLF
            // 
            this.labelIndexLF.AutoSize = true;
            this.labelIndexLF.Location = new System.Drawing.Point(141, 48);
            this.labelIndexLF.Name = "labelIndexLF";
            this.labelIndexLF.Size = new System.Drawing.Size(53, 13);
            this.labelIndexLF.TabIndex = 148;
            this.labelIndexLF.Text = "Index (m):";
            this.labelIndexLF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(107, 11);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(54, 13);
            this.label17.TabIndex = 147;
            this.label17.Text = "ES Mode:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(162, 146);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(32, 13);
            this.label11.TabIndex = 146;
            this.label11.Text = "TVG:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxModeLF
            // 
            this.comboBoxModeLF.Items.AddRange(new object[] {
            "AUTO",
            "SHALLOW",
            "MANUAL"});
            this.comboBoxModeLF.Location = new System.Drawing.Point(165, 7);
            this.comboBoxModeLF.Name = "comboBoxModeLF";
            this.comboBoxModeLF.Size = new System.Drawing.Size(86, 21);
            this.comboBoxModeLF.TabIndex = 133;
            this.comboBoxModeLF.TabStop = false;
            this.comboBoxModeLF.SelectedIndexChanged += new System.EventHandler(this.comboBoxModeLF_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(39, 146);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 13);
            this.label16.TabIndex = 145;
            this.label16.Text = "Freq (kHz):";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownTransducerFreqLF
            // 
            this.numericUpDownTransducerFreqLF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownTransducerFreqLF.Location = new System.Drawing.Point(103, 142);
            this.numericUpDownTransducerFreqLF.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqLF.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqLF.Name = "numericUpDownTransducerFreqLF";
            this.numericUpDownTransducerFreqLF.ReadOnly = true;
            this.numericUpDownTransducerFreqLF.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownTransducerFreqLF.TabIndex = 115;
            this.numericUpDownTransducerFreqLF.TabStop = false;
            this.numericUpDownTransducerFreqLF.Value = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.numericUpDownTransducerFreqLF.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // comboBoxTVGLF
            // 
            this.comboBoxTVGLF.Items.AddRange(new object[] {
            "OFF",
            "10",
            "20"});
            this.comboBoxTVGLF.Location = new System.Drawing.Point(198, 142);
            this.comboBoxTVGLF.Name = "comboBoxTVGLF";
            this.comboBoxTVGLF.Size = new System.Drawing.Size(53, 21);
            this.comboBoxTVGLF.TabIndex = 137;
            this.comboBoxTVGLF.TabStop = false;
            this.comboBoxTVGLF.SelectedIndexChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(122, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 13);
            this.label14.TabIndex = 122;
            this.label14.Text = "Pulse Length:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(59, 14);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(103, 13);
            this.label15.TabIndex = 121;
            this.label15.Text = "DetectionThreshold:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownPulseLenLF
            // 
            this.numericUpDownPulseLenLF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownPulseLenLF.Location = new System.Drawing.Point(198, 41);
            this.numericUpDownPulseLenLF.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownPulseLenLF.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPulseLenLF.Name = "numericUpDownPulseLenLF";
            this.numericUpDownPulseLenLF.ReadOnly = true;
            this.numericUpDownPulseLenLF.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownPulseLenLF.TabIndex = 116;
            this.numericUpDownPulseLenLF.TabStop = false;
            this.numericUpDownPulseLenLF.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownPulseLenLF.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(34, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 120;
            this.label13.Text = "Gain :";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownGainLF
            // 
            this.numericUpDownGainLF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownGainLF.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownGainLF.Location = new System.Drawing.Point(71, 41);
            this.numericUpDownGainLF.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownGainLF.Name = "numericUpDownGainLF";
            this.numericUpDownGainLF.ReadOnly = true;
            this.numericUpDownGainLF.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownGainLF.TabIndex = 119;
            this.numericUpDownGainLF.TabStop = false;
            this.numericUpDownGainLF.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownGainLF.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // numericUpDownDetectionThresholdLF
            // 
            this.numericUpDownDetectionThresholdLF.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownDetectionThresholdLF.Location = new System.Drawing.Point(168, 10);
            this.numericUpDownDetectionThresholdLF.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdLF.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdLF.Name = "numericUpDownDetectionThresholdLF";
            this.numericUpDownDetectionThresholdLF.ReadOnly = true;
            this.numericUpDownDetectionThresholdLF.Size = new System.Drawing.Size(83, 20);
            this.numericUpDownDetectionThresholdLF.TabIndex = 118;
            this.numericUpDownDetectionThresholdLF.TabStop = false;
            this.numericUpDownDetectionThresholdLF.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownDetectionThresholdLF.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // panelESLF
            // 
            this.panelESLF.Controls.Add(this.panelBlankingLF);
            this.panelESLF.Controls.Add(this.label3);
            this.panelESLF.Controls.Add(this.comboBoxBlankingModeLF);
            this.panelESLF.Controls.Add(this.panelESLFAuto);
            this.panelESLF.Controls.Add(this.numericUpDownLFindex);
            this.panelESLF.Controls.Add(this.numericUpDownLFdraft);
            this.panelESLF.Controls.Add(this.comboBoxModeLF);
            this.panelESLF.Controls.Add(this.label17);
            this.panelESLF.Controls.Add(this.comboBoxTVGLF);
            this.panelESLF.Controls.Add(this.numericUpDownTransducerFreqLF);
            this.panelESLF.Controls.Add(this.label16);
            this.panelESLF.Controls.Add(this.label11);
            this.panelESLF.Controls.Add(this.labelIndexLF);
            this.panelESLF.Controls.Add(this.labelDraftLF);
            this.panelESLF.Location = new System.Drawing.Point(2, 54);
            this.panelESLF.Name = "panelESLF";
            this.panelESLF.Size = new System.Drawing.Size(266, 247);
            this.panelESLF.TabIndex = 157;
            // 
            // panelBlankingLF
            // 
            this.panelBlankingLF.Controls.Add(this.labelBlankingDistLF);
            this.panelBlankingLF.Controls.Add(this.numericUpDownLFblanking);
            this.panelBlankingLF.Location = new System.Drawing.Point(0, 103);
            this.panelBlankingLF.Name = "panelBlankingLF";
            this.panelBlankingLF.Size = new System.Drawing.Size(266, 30);
            this.panelBlankingLF.TabIndex = 163;
            // 
            // numericUpDownLFblanking
            // 
            this.numericUpDownLFblanking.AutoSize = true;
            this.numericUpDownLFblanking.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownLFblanking.Location = new System.Drawing.Point(195, 6);
            this.numericUpDownLFblanking.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownLFblanking.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownLFblanking.Name = "numericUpDownLFblanking";
            this.numericUpDownLFblanking.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownLFblanking.TabIndex = 154;
            this.numericUpDownLFblanking.TabStop = false;
            this.numericUpDownLFblanking.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownLFblanking.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(80, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 166;
            this.label3.Text = "Blanking Mode:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxBlankingModeLF
            // 
            this.comboBoxBlankingModeLF.FormattingEnabled = true;
            this.comboBoxBlankingModeLF.Items.AddRange(new object[] {
            "MANUAL",
            "ADAPTIVE",
            "MINDEPTH"});
            this.comboBoxBlankingModeLF.Location = new System.Drawing.Point(165, 76);
            this.comboBoxBlankingModeLF.Name = "comboBoxBlankingModeLF";
            this.comboBoxBlankingModeLF.Size = new System.Drawing.Size(86, 21);
            this.comboBoxBlankingModeLF.TabIndex = 165;
            this.comboBoxBlankingModeLF.TabStop = false;
            this.comboBoxBlankingModeLF.SelectedIndexChanged += new System.EventHandler(this.comboBoxBlankingLF_SelectedIndexChanged);
            // 
            // panelESLFAuto
            // 
            this.panelESLFAuto.Controls.Add(this.label15);
            this.panelESLFAuto.Controls.Add(this.numericUpDownDetectionThresholdLF);
            this.panelESLFAuto.Controls.Add(this.label13);
            this.panelESLFAuto.Controls.Add(this.numericUpDownGainLF);
            this.panelESLFAuto.Controls.Add(this.label14);
            this.panelESLFAuto.Controls.Add(this.numericUpDownPulseLenLF);
            this.panelESLFAuto.Location = new System.Drawing.Point(0, 170);
            this.panelESLFAuto.Name = "panelESLFAuto";
            this.panelESLFAuto.Size = new System.Drawing.Size(266, 69);
            this.panelESLFAuto.TabIndex = 164;
            // 
            // numericUpDownLFindex
            // 
            this.numericUpDownLFindex.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownLFindex.DecimalPlaces = 2;
            this.numericUpDownLFindex.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownLFindex.Location = new System.Drawing.Point(198, 44);
            this.numericUpDownLFindex.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            131072});
            this.numericUpDownLFindex.Name = "numericUpDownLFindex";
            this.numericUpDownLFindex.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownLFindex.TabIndex = 153;
            this.numericUpDownLFindex.TabStop = false;
            this.numericUpDownLFindex.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // numericUpDownLFdraft
            // 
            this.numericUpDownLFdraft.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownLFdraft.DecimalPlaces = 2;
            this.numericUpDownLFdraft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownLFdraft.Location = new System.Drawing.Point(77, 44);
            this.numericUpDownLFdraft.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            131072});
            this.numericUpDownLFdraft.Name = "numericUpDownLFdraft";
            this.numericUpDownLFdraft.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownLFdraft.TabIndex = 152;
            this.numericUpDownLFdraft.TabStop = false;
            this.numericUpDownLFdraft.ValueChanged += new System.EventHandler(this.LFvalueChanged);
            // 
            // groupBoxCommon
            // 
            this.groupBoxCommon.Controls.Add(this.buttonCancelCommon);
            this.groupBoxCommon.Controls.Add(this.buttonCommonChanged);
            this.groupBoxCommon.Controls.Add(this.panel1);
            this.groupBoxCommon.Controls.Add(this.buttonApplyCommon);
            this.groupBoxCommon.Location = new System.Drawing.Point(12, 11);
            this.groupBoxCommon.Name = "groupBoxCommon";
            this.groupBoxCommon.Size = new System.Drawing.Size(243, 346);
            this.groupBoxCommon.TabIndex = 161;
            this.groupBoxCommon.TabStop = false;
            this.groupBoxCommon.Text = "Common";
            // 
            // buttonCancelCommon
            // 
            this.buttonCancelCommon.AutoSize = true;
            this.buttonCancelCommon.Location = new System.Drawing.Point(63, 311);
            this.buttonCancelCommon.Name = "buttonCancelCommon";
            this.buttonCancelCommon.Size = new System.Drawing.Size(72, 25);
            this.buttonCancelCommon.TabIndex = 160;
            this.buttonCancelCommon.Text = "Cancel";
            this.buttonCancelCommon.Click += new System.EventHandler(this.buttonCancelCommon_Click);
            // 
            // buttonCommonChanged
            // 
            this.buttonCommonChanged.Location = new System.Drawing.Point(12, 314);
            this.buttonCommonChanged.Name = "buttonCommonChanged";
            this.buttonCommonChanged.Size = new System.Drawing.Size(33, 18);
            this.buttonCommonChanged.TabIndex = 159;
            this.buttonCommonChanged.TabStop = false;
            this.buttonCommonChanged.UseVisualStyleBackColor = true;
            // 
            // groupBoxLF
            // 
            this.groupBoxLF.Controls.Add(this.buttonCancelLF);
            this.groupBoxLF.Controls.Add(this.buttonLFchanged);
            this.groupBoxLF.Controls.Add(this.buttonApplyLF);
            this.groupBoxLF.Controls.Add(this.panelESLF);
            this.groupBoxLF.Controls.Add(this.comboBoxESLFEn);
            this.groupBoxLF.Controls.Add(this.label20);
            this.groupBoxLF.Location = new System.Drawing.Point(529, 11);
            this.groupBoxLF.Name = "groupBoxLF";
            this.groupBoxLF.Size = new System.Drawing.Size(270, 346);
            this.groupBoxLF.TabIndex = 162;
            this.groupBoxLF.TabStop = false;
            this.groupBoxLF.Text = "Low Frequency";
            // 
            // buttonCancelLF
            // 
            this.buttonCancelLF.AutoSize = true;
            this.buttonCancelLF.Location = new System.Drawing.Point(91, 311);
            this.buttonCancelLF.Name = "buttonCancelLF";
            this.buttonCancelLF.Size = new System.Drawing.Size(72, 25);
            this.buttonCancelLF.TabIndex = 162;
            this.buttonCancelLF.Text = "Cancel";
            this.buttonCancelLF.Click += new System.EventHandler(this.buttonCancelLF_Click);
            // 
            // buttonLFchanged
            // 
            this.buttonLFchanged.Location = new System.Drawing.Point(30, 313);
            this.buttonLFchanged.Name = "buttonLFchanged";
            this.buttonLFchanged.Size = new System.Drawing.Size(33, 20);
            this.buttonLFchanged.TabIndex = 161;
            this.buttonLFchanged.TabStop = false;
            this.buttonLFchanged.UseVisualStyleBackColor = true;
            // 
            // groupBoxHF
            // 
            this.groupBoxHF.Controls.Add(this.buttonCancelHF);
            this.groupBoxHF.Controls.Add(this.buttonHFchanged);
            this.groupBoxHF.Controls.Add(this.buttonApplyHF);
            this.groupBoxHF.Controls.Add(this.panelESHF);
            this.groupBoxHF.Controls.Add(this.labelESHF);
            this.groupBoxHF.Controls.Add(this.comboBoxESHFEn);
            this.groupBoxHF.Location = new System.Drawing.Point(261, 11);
            this.groupBoxHF.Name = "groupBoxHF";
            this.groupBoxHF.Size = new System.Drawing.Size(262, 346);
            this.groupBoxHF.TabIndex = 163;
            this.groupBoxHF.TabStop = false;
            this.groupBoxHF.Text = "High Frequency";
            // 
            // buttonCancelHF
            // 
            this.buttonCancelHF.AutoSize = true;
            this.buttonCancelHF.Location = new System.Drawing.Point(79, 311);
            this.buttonCancelHF.Name = "buttonCancelHF";
            this.buttonCancelHF.Size = new System.Drawing.Size(72, 25);
            this.buttonCancelHF.TabIndex = 161;
            this.buttonCancelHF.Text = "Cancel";
            this.buttonCancelHF.Click += new System.EventHandler(this.buttonCancelHF_Click);
            // 
            // buttonHFchanged
            // 
            this.buttonHFchanged.Location = new System.Drawing.Point(22, 314);
            this.buttonHFchanged.Name = "buttonHFchanged";
            this.buttonHFchanged.Size = new System.Drawing.Size(33, 18);
            this.buttonHFchanged.TabIndex = 160;
            this.buttonHFchanged.TabStop = false;
            this.buttonHFchanged.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // EchoSounderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(804, 369);
            this.Controls.Add(this.groupBoxHF);
            this.Controls.Add(this.groupBoxLF);
            this.Controls.Add(this.groupBoxCommon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(820, 408);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "EchoSounderForm";
            this.Text = "ECHOSOUNDER CONTROL";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EchoSounderForm_FormClosing);
            this.Load += new System.EventHandler(this.EchoSounderForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPingPerSec)).EndInit();
            this.panelESHF.ResumeLayout(false);
            this.panelESHF.PerformLayout();
            this.panelBlankingHF.ResumeLayout(false);
            this.panelBlankingHF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFblanking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFindex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHFdraft)).EndInit();
            this.panelESHFAuto.ResumeLayout(false);
            this.panelESHFAuto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetectionThresholdHF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainHF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPulseLenHF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransducerFreqHF)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelSampleRate.ResumeLayout(false);
            this.panelSampleRate.PerformLayout();
            this.panelManualSV.ResumeLayout(false);
            this.panelManualSV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSoundVelocity)).EndInit();
            this.panelAutoSV.ResumeLayout(false);
            this.panelAutoSV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSalinity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaterTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransducerFreqLF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPulseLenLF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainLF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetectionThresholdLF)).EndInit();
            this.panelESLF.ResumeLayout(false);
            this.panelESLF.PerformLayout();
            this.panelBlankingLF.ResumeLayout(false);
            this.panelBlankingLF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFblanking)).EndInit();
            this.panelESLFAuto.ResumeLayout(false);
            this.panelESLFAuto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFindex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLFdraft)).EndInit();
            this.groupBoxCommon.ResumeLayout(false);
            this.groupBoxCommon.PerformLayout();
            this.groupBoxLF.ResumeLayout(false);
            this.groupBoxLF.PerformLayout();
            this.groupBoxHF.ResumeLayout(false);
            this.groupBoxHF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Button buttonApplyCommon;
        private System.Windows.Forms.ComboBox comboBoxSoundVelocMode;
        private System.Windows.Forms.Label labelWaterTemp;
        private System.Windows.Forms.Label labelMaxDepth;
        private System.Windows.Forms.Label labelSoundVeloc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelPingPerSec;
        private System.Windows.Forms.NumericUpDown numericUpDownPingPerSec;
        private System.Windows.Forms.ComboBox comboBoxESHFEn;
        private System.Windows.Forms.Label labelESHF;
        /// <summary>
        /// Its Enabled value is what GetHFEn returns; the HF enable combo sets it. It contains all
        /// HF fields but not the enable combo itself.
        /// </summary>
        private System.Windows.Forms.Panel panelESHF;
        private System.Windows.Forms.NumericUpDown numericUpDownDetectionThresholdHF;
        private System.Windows.Forms.NumericUpDown numericUpDownGainHF;
        private System.Windows.Forms.NumericUpDown numericUpDownPulseLenHF;
        private System.Windows.Forms.Label labeltvgHF;
        private System.Windows.Forms.Label labelGainHF;
        private System.Windows.Forms.Label labelPulseLenHF;
        private System.Windows.Forms.Label labelDetectionThresholdHF;
        private System.Windows.Forms.ComboBox comboBoxTVGHF;
        private System.Windows.Forms.Label labelDraftHF;
        private System.Windows.Forms.NumericUpDown numericUpDownTransducerFreqHF;
        private System.Windows.Forms.Label labelModeHF;
        private System.Windows.Forms.Label labelBlankingDistHF;
        private System.Windows.Forms.Label labelIndexHF;
        private System.Windows.Forms.Label labelPulseFreqHF;
        private System.Windows.Forms.ComboBox comboBoxESLFEn;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonApplyHF;
        private System.Windows.Forms.Button buttonApplyLF;
        private System.Windows.Forms.Label labelBlankingDistLF;
        private System.Windows.Forms.Label labelDraftLF;
        private System.Windows.Forms.Label labelIndexLF;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numericUpDownTransducerFreqLF;
        private System.Windows.Forms.ComboBox comboBoxTVGLF;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericUpDownPulseLenLF;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericUpDownGainLF;
        private System.Windows.Forms.NumericUpDown numericUpDownDetectionThresholdLF;
        /// <summary>
        /// Its Enabled value is what GetLFEn returns; the LF enable combo sets it. The enable combo
        /// lies outside it.
        /// </summary>
        private System.Windows.Forms.Panel panelESLF;
        private System.Windows.Forms.GroupBox groupBoxCommon;
        private System.Windows.Forms.GroupBox groupBoxLF;
        private System.Windows.Forms.GroupBox groupBoxHF;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxDepth;
        private System.Windows.Forms.NumericUpDown numericUpDownSoundVelocity;
        private System.Windows.Forms.NumericUpDown numericUpDownSalinity;
        private System.Windows.Forms.NumericUpDown numericUpDownWaterTemp;
        private System.Windows.Forms.NumericUpDown numericUpDownHFdraft;
        private System.Windows.Forms.NumericUpDown numericUpDownLFdraft;
        private System.Windows.Forms.NumericUpDown numericUpDownHFblanking;
        private System.Windows.Forms.NumericUpDown numericUpDownHFindex;
        private System.Windows.Forms.NumericUpDown numericUpDownLFblanking;
        private System.Windows.Forms.NumericUpDown numericUpDownLFindex;
        /// <summary>
        /// Hidden by the constructor, as are the HF and LF indicator buttons.
        /// </summary>
        private System.Windows.Forms.Button buttonCommonChanged;
        private System.Windows.Forms.Button buttonLFchanged;
        private System.Windows.Forms.Button buttonHFchanged;
        private System.Windows.Forms.Button buttonDepthEdit;
        /// <summary>
        /// Holds the HF threshold, gain and pulse-length controls; the HF mode handler enables it
        /// at every mode change.
        /// </summary>
        private System.Windows.Forms.Panel panelESHFAuto;
        private System.Windows.Forms.Panel panelESLFAuto;
        private System.Windows.Forms.Button buttonCancelCommon;
        private System.Windows.Forms.Button buttonCancelLF;
        private System.Windows.Forms.Button buttonCancelHF;
        private System.Windows.Forms.ComboBox comboBoxBlankingModeHF;
        private System.Windows.Forms.ComboBox comboBoxBlankingModeLF;
        /// <summary>
        /// Public, so code outside the form can reach it. Its Text drives the enabling rules in
        /// updateGUIFromSettingsHF and the HF mode handler.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxModeHF;
        /// <summary>
        /// Public like the HF mode combo; its Text drives the LF enabling rules.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxModeLF;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds water temperature and salinity; the sound-velocity mode handler enables it for any
        /// mode but MANUAL.
        /// </summary>
        private System.Windows.Forms.Panel panelAutoSV;
        /// <summary>
        /// Holds the sound-velocity control; enabled only in MANUAL mode.
        /// </summary>
        private System.Windows.Forms.Panel panelManualSV;
        /// <summary>
        /// Holds the HF blanking distance; disabled for ADAPTIVE by the blanking-mode handler,
        /// which then overrides the distance control's own Enabled value.
        /// </summary>
        private System.Windows.Forms.Panel panelBlankingHF;
        private System.Windows.Forms.Panel panelBlankingLF;
        /// <summary>
        /// Enabled by setVersion only for software 3.2.0 or higher; while it is disabled, the
        /// sample rate is neither editable nor copied back.
        /// </summary>
        private System.Windows.Forms.Panel panelSampleRate;
        private System.Windows.Forms.ComboBox comboBoxSampleRate;
        private System.Windows.Forms.Label labelSampleRate;
        private System.Windows.Forms.Label labelSalinity;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        #endregion
    }
}
