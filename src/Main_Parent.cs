/*
 * Runs the MDI main window that connects over TCP, keeps a set of settings child forms in step
 * with the connected unit, and watches whether the link is still alive. After the connection
 * dialog on first activation, a timer drives polling. Each request pass sends at most one message:
 * the next settings block in a fixed order (version, display, sensors, RT out, RTCM, GNSS, then
 * the three echo sounder blocks), otherwise a pending command or a home-screen or status poll.
 * Received bytes are framed and checked in handleTCPdata and processedReceivedBytes, then routed
 * by command byte into the forms. The timer reads each form's update flag and changed marker to
 * decide what to request or redraw next. Toolbar buttons show or raise the child forms and mark
 * their blocks stale so that they are fetched again.
 */
using QUALABEX.Properties;
using NetFwTypeLib;
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace QUALABEX
{
    public partial class main_parent : Form
    {
        #region variables
        /// <summary>
        /// Starts at 0, so the first request pass sees 1. On that pass the status form, if open, is
        /// redrawn from stored data rather than requested.
        /// </summary>
        private int requestPassCount = 0;
        /// <summary>
        /// A pass is forced at least every 10 ticks, even if Utility never reports ready. That is
        /// every 5 s at the 500 ms interval and every 10 s at 1000 ms.
        /// </summary>
        private int ticksSinceRequest = 0;
        /// <summary>
        /// Holds the ScreenData.time value seen on the previous tick. It starts empty, so ticks
        /// before the first time value arrives count toward the disconnect limit.
        /// </summary>
        private string prevTime = "";
        /// <summary>
        /// Written by updateStausBar and copied to the status label on every tick. It is the only
        /// route by which that text reaches the label.
        /// </summary>
        private string statusBarMessage = "";
        /// <summary>
        /// Polling interval in milliseconds. It is applied when polling starts and on each
        /// home-screen poll, while the other poll path switches the timer to 1000 ms.
        /// </summary>
        private const int TIMER_TICK_TIME = 500;

        ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim();
        /// <summary>
        /// True while viewer mode is on. The polling timer is stopped during that time, so neither
        /// requests nor disconnect checks run.
        /// </summary>
        private bool viewerModeEnabled = false;
        /// <summary>
        /// Set only on a request pass that gets past every settings block, so all forms have
        /// reported their update flag by then. Every toolbar handler returns early while it is
        /// false, and the disconnect path clears it.
        /// </summary>
        private bool connectedToEvlatec = false;
        /// <summary>
        /// Set on the first activation so the connection dialog appears only once per run.
        /// </summary>
        private bool connectionUpdated = false;
        /// <summary>
        /// Holds the IP and port offered in the connection dialog. It is saved through
        /// connectionSaveSettings after the window has closed.
        /// </summary>
        private connectionSetting conSettings;
        /// <summary>
        /// Counts consecutive ticks on which ScreenData.time did not change. See the limit check in
        /// timerTick_Tick for the worked numbers.
        /// </summary>
        private int disconnectCnt = 0;
        private byte []dataToProcess = new byte [1024+2];       // max packet length + 3 bytes of start and checksum + end bytes
        /// <summary>
        /// Number of bytes held in dataToProcess, which is also the index of the next write. It
        /// returns to zero after every complete, rejected or overflowing frame.
        /// </summary>
        private int dataToProcessPointer = 0;
        /// <summary>
        /// Filled from aboutForm on each pass where parsed version data is present. softwareVersion
        /// then selects the id set (3.2.0 and later, or older) for every request after the version
        /// block.
        /// </summary>
        string softwareVersion = string.Empty;
        string es1Version = string.Empty;
        string es2Version = string.Empty;
        /// <summary>
        /// Records which image the off button shows, so toggleOffButton can flip it. True means
        /// OFF_g and false means OFF_b.
        /// </summary>
        bool isOffButton = false;

        // connection warning messages
        string[] popupMsg = {       "- Windows Defender Firewall is blocking MIRAZO Connect on Public Networks",
                                    "- Ethernet is disabled in the RTOUT settings",
                                    "- Failed to open UDP Socket",
                                    "- The selected RT Format is neither ‘GNSS+CEE’ nor ‘GNSS+CV3’ in the RTOUT settings",
                                    "- The selected RT Format should not be 'NONE’ in the RTOUT settings",
                                    "- The Echo Sounder (HF) is disabled in the ECHOSOUNDER CONTROL settings",
                                    "- The Echo Sounder (LF) is disabled in the ECHOSOUNDER CONTROL settings" };
        #endregion

        #region child forms
        /// <summary>
        /// Each child form is created once in the constructor and afterwards only shown, hidden or
        /// raised by this class, so its stored settings and flags stay in the same object.
        /// </summary>
        private MAIN mainParentForm;
        private connection connectionForm;
        private GpsForm gpsForm;
        private EchoSounderForm esForm;
        private RtcmForm rtcmForm;
        private RTOutForm rtoutForm;
        private AboutForm aboutForm;
        private StatusForm statusForm;
        private EchoForm echoForm_hf;
        private EchoForm echoForm_lf;
        private ConsolePosForm consForm;
        private ConsoleRawForm consRawForm;
        private SensorsForm sensorsForm;
        private DisplayForm displayForm;
        #endregion

        #region constructor
        /// <summary>
        /// Builds every child form, hooks the TCP byte and connection status events, and marks all
        /// settings blocks stale. No request is sent here, because the polling timer is only
        /// enabled by makeConnection after the dialog in main_parent_Activated.
        /// </summary>
        public main_parent()
        {
            InitializeComponent();
            conSettings = new connectionSetting();
            mainParentForm = new MAIN();
            connectionForm = new connection();
            esForm = new EchoSounderForm();
            gpsForm = new GpsForm();
            rtoutForm = new RTOutForm();
            statusForm = new StatusForm();
            rtcmForm = new RtcmForm();
            aboutForm = new AboutForm();
            // The two echogram forms differ only by the character passed here: '1' for the HF
            // instance and '2' for the LF instance.
            echoForm_hf = new EchoForm('1');
            echoForm_lf = new EchoForm('2');
            consForm = new ConsolePosForm();
            consRawForm = new ConsoleRawForm();
            sensorsForm = new SensorsForm();
            displayForm = new DisplayForm();

            // These forms become MDI children, so they open inside this window and are listed in
            // MdiChildren, which FormClosing walks to close them.
            mainParentForm.MdiParent = this;
            connectionForm.MdiParent = this;
            esForm.MdiParent = this;
            rtcmForm.MdiParent = this;
            statusForm.MdiParent = this;
            rtcmForm.MdiParent = this;
            rtoutForm.MdiParent = this;
            aboutForm.MdiParent = this;
            gpsForm.MdiParent = this;
            sensorsForm.MdiParent = this;
            displayForm.MdiParent = this;

            // The status button is enabled later by the home-screen poll path. The raw console
            // button is enabled when the timer finds a GNSS port above zero.
            toolStripButtonStatus.Enabled = false;
            toolStripButtonRawConsole.Enabled = false;

            mainParentForm.Show();
            // Both handlers are attached to static Utility events, so they run on whatever thread
            // raises those events. The receive path reaches form controls only through Invoke, and
            // updateStausBar only stores text.
            Utility.ontcpReceivedByteEvent += new Utility.tcpReceivedByteEvent(handleTCPdata);
            Utility.onTcpNetworkConnectionStatusEvent += new Utility.tcpNetworkConnectionStatusEvent(updateStausBar);


            // The off button is wired to press and release rather than Click, so its image can
            // change while the button is held down.
            toolStripButtonOff.MouseUp += new MouseEventHandler(this.offButton_MouseUp);
            toolStripButtonOff.MouseDown += new MouseEventHandler(this.offButton_MouseDown);

            // Every block starts stale, so the first request passes fetch all of them, beginning
            // with the version block that decides the id set.
            invalidateAll();

        }
        #endregion

        #region void invalidateAll()
        /// <summary>
        /// Marks every settings block stale through invalidateUpdate, so the timer requests each
        /// one again in its fixed order. It is used at start-up and after the disconnect limit is
        /// reached.
        /// </summary>
        private void invalidateAll()
        {
                        
            invalidateUpdate(AboutForm.file_id);        // VERSION request
            invalidateUpdate(DisplayForm.file_id);      // DISPLAY request
            invalidateUpdate(SensorsForm.file_id);      // TRANSDUCERS request
            invalidateUpdate(GpsForm.file_id);          // GNSS request
            invalidateUpdate(RTOutForm.file_id);        // RT OUT request
            invalidateUpdate(RtcmForm.file_id);         // RTCM request
            invalidateUpdate(StatusForm.file_id);       // DIAGNOSTICS request
            invalidateUpdate(EchoSounderForm.file_id_common);   // ECHOSOUNDER CONTROL request
            invalidateUpdate(EchoSounderForm.file_id_hf);       // ECHOSOUNDER HF request
            invalidateUpdate(EchoSounderForm.file_id_lf);       // ECHOSOUNDER LF request

        }
        #endregion

        #region getConnection()
        /// <summary>
        /// Shows a modal dialog seeded with the saved address. On OK it copies IP and port back and
        /// sets the echogram port one higher; for example, port 5000 gives 5001. Any other result
        /// returns false, and main_parent_Activated then exits the application.
        /// </summary>
        private bool getConnection()
        {
            connection conn = new connection();

            conn.initializeSettings(conSettings.networkIP, conSettings.networkPort);
            if (conn.ShowDialog() == DialogResult.OK)
            {
                conSettings.networkIP = conn.networkIP;
                conSettings.networkPort = conn.networkPort;

                EchoForm.port = conSettings.networkPort + 1;        // +1 for echogram

                return true;
            }
            else
                return false;
        }
        #endregion

        #region makeConnection()
        /// <summary>
        /// Hands the chosen address to Utility and starts the polling timer at TIMER_TICK_TIME. The
        /// first request is sent on the timer's first tick, not here.
        /// </summary>
        private void makeConnection()
        {
            Utility.updateTcpSettings(conSettings.networkIP, conSettings.networkPort);

            timerTick.Interval = main_parent.TIMER_TICK_TIME;
            timerTick.Enabled = true;
        }
        #endregion


        #region invalidateUpdate(int file_id)
        /// <summary>
        /// Marks one block as needing a fresh read. Clearing the update flag makes the timer
        /// request it again. Setting changed stops the stored settings from being pushed to the
        /// controls until a new reply parses. The echo sounder form keeps a separate flag pair for
        /// each of its three block ids, and unknown ids are ignored.
        /// </summary>
        public void invalidateUpdate(int file_id)
        {
            switch (file_id)
            {
                case AboutForm.file_id:
                    aboutForm.setUpdateFlag(false);
                    aboutForm.changed = true;
                    break;

                case DisplayForm.file_id:
                    displayForm.setUpdateFlag(false);
                    displayForm.changed = true;
                    break;

                case RTOutForm.file_id:
                    rtoutForm.setUpdateFlag(false);
                    rtoutForm.changed = true;
                    break;
                case SensorsForm.file_id:
                    sensorsForm.setUpdateFlag(false);
                    sensorsForm.changed = true;
                    break;
                case GpsForm.file_id:
                    gpsForm.setUpdateFlag(false);
                    gpsForm.changed = true;
                    break;
                case RtcmForm.file_id:
                    rtcmForm.setUpdateFlag(false);
                    rtcmForm.changed = true;
                    break;
                case EchoSounderForm.file_id_common:
                    esForm.setUpdateFlagCommon(false);
                    esForm.changedCommon = true;
                    break;
                case EchoSounderForm.file_id_hf:
                    esForm.setUpdateFlagHF(false);
                    esForm.changedHF = true;
                    break;
                case EchoSounderForm.file_id_lf:
                    esForm.setUpdateFlagLF(false);
                    esForm.changedLF = true;
                    break;
                case StatusForm.file_id:
                    statusForm.setUpdateFlag(false);
                    statusForm.changed = true;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region  isUpdated
        /// <summary>
        /// Returns a form's update flag for a block id, and false for any id not listed. The RTCM
        /// form is matched here by 130, the id the timer requests for 3.2.0 and later.
        /// </summary>
        public bool isUpdated(int file_id)
        {
            bool isUpdated = false;

            switch (file_id)
            {
                case AboutForm.file_id:
                    isUpdated = aboutForm.getUpdateFlag();
                    break;

                case RTOutForm.file_id:
                    isUpdated = rtoutForm.getUpdateFlag();
                    break;

                case GpsForm.file_id:
                    isUpdated = gpsForm.getUpdateFlag();
                    break;

                case 130:
                    isUpdated = rtcmForm.getUpdateFlag();
                    break;

                case DisplayForm.file_id:
                    isUpdated = displayForm.getUpdateFlag();
                    break;

                case SensorsForm.file_id:
                    isUpdated = sensorsForm.getUpdateFlag();
                    break;

                case EchoSounderForm.file_id_common:
                    isUpdated = esForm.getUpdateFlagCommon();
                    break;

                case EchoSounderForm.file_id_hf:
                    isUpdated = esForm.getUpdateFlagHF();
                    break;

                case EchoSounderForm.file_id_lf:
                    isUpdated = esForm.getUpdateFlagLF();
                    break;

                case StatusForm.file_id:
                    isUpdated = statusForm.getUpdateFlag();
                    break;

                default:
                    break;
            }

            return isUpdated;
        }
        #endregion

        #region void labelMsgText(string show)
        private void labelMsgText ( string show )
        {
        }
        #endregion

        #region  MAIN connete function
        /// <summary>
        /// Activated fires every time the window gains focus. The flag is set before the dialog
        /// opens, because closing that modal dialog activates this form again and would otherwise
        /// start a second dialog.
        /// </summary>
        private void main_parent_Activated(object sender, EventArgs e)
        {
            if (connectionUpdated == true)
            {
                return;
            }

            connectionUpdated = true;

            if (getConnection() == false)
            {
                // Cancelling the dialog ends the application, and the return keeps makeConnection
                // from starting the timer.
                Application.Exit();
                return;
            }

            makeConnection();
        }
        #endregion

        #region  handleTCPdata
        /// <summary>
        /// Runs for each received TCP chunk. It appends the chunk to dataToProcess byte by byte
        /// and tries to decode a frame after each. The buffer holds 1026 bytes, so once the
        /// pointer passes 1025 the partial frame is dropped and accumulation starts over at zero.
        /// </summary>
        private void handleTCPdata(byte[] data, int len)
        {
            int i;

            for(i = 0; i< len; i++)
            {
                dataToProcess[dataToProcessPointer] = data[i];
                dataToProcessPointer++;

                // At 1026 every index from 0 to 1025 is in use, so storing one more byte would run
                // past the array. The partial frame is therefore dropped at this point.
                if (dataToProcessPointer > 1024 + 1)
                {

                    Invoke(new DelegateMsgText(labelMsgText), "Connection Error (Packet)");
                    dataToProcessPointer = 0;
                    // The return also discards the rest of this chunk, so accumulation restarts
                    // with the first byte of the next chunk.
                    return;
                }

                // Each byte is offered as it arrives, so a frame is decoded the moment it is
                // whole and the bytes of a frame behind it in the same chunk are kept.
                processedReceivedBytes();
            }
        }
        #endregion

        #region processedReceivedBytes
        /// <summary>
        /// Reassembles one frame from dataToProcess. Layout: byte 0 is the FRAME_START prefix, bytes 1-2
        /// carry the length, dataToProcess[length] holds the checksum and dataToProcess[length + 1]
        /// the FRAME_END byte, so a whole frame is length + 2 bytes. The method returns early
        /// without clearing the buffer whenever more bytes may still arrive.
        /// </summary>
        private void processedReceivedBytes()
        {
            int length = 0;
            string line = "";

            // Decoding is tried only once at least three bytes are held (start byte plus two
            // length bytes) and the newest byte equals FRAME_END. A payload byte that happens to
            // equal FRAME_END triggers an early attempt, and the length check further down sends
            // that attempt back to waiting.
            if (dataToProcessPointer < 3)
                return;

            // check end byte
            if (dataToProcess[dataToProcessPointer - 1] != Utility.FRAME_END)
                return;

            // step1 ) simple TCP packet decode
            // prefix
            if (dataToProcess[0] != Utility.FRAME_START)
            {
                // A wrong first byte means the buffer is out of step with the stream. The held
                // bytes are discarded so the next frame must begin at index zero.
                dataToProcessPointer = 0;
                Invoke(new DelegateMsgText(labelMsgText), "Connection Error (Packet)");
                return;
            }


            // Byte 2 selects the length format. Below 0x55 it is the high byte of a little-endian
            // 16-bit length: bytes 1 and 2 of 0x10 and 0x01 give 0x0110 = 272, so 274 bytes must
            // be held. A value of 0xAA means byte 1 alone is the length. Any other value rejects
            // the frame.
            if (dataToProcess[2] < 0x55)
            {
                length = ((dataToProcess[2] << 8) & 0xff00) | (dataToProcess[1] & 0xff);

            }
            else if (dataToProcess[2] == 0xaa)
            {
                length = dataToProcess[1];
            }
            else
            {
                dataToProcessPointer = 0;
                Invoke(new DelegateMsgText(labelMsgText), "Connection Error (CRC)");
                return;
            }

            // wait until the whole packet including checksum and end byte has been received
            if (length + 2 > dataToProcessPointer)
                return;

            // line mirrors the buffer position by position. Characters 0 and 1 are bytes 0 and 1,
            // and the loop appends bytes 2 to length + 1, so line[k] equals dataToProcess[k].
            // Substring(Utility.data, length - Utility.data) later yields the bytes from
            // Utility.data up to, but not including, the checksum at index length. Each byte
            // becomes one char in the range 0 to 255.
            line += ((char)dataToProcess[0]).ToString();
            line += ((char)dataToProcess[1]).ToString();

            for (int i = 0; i < length; i++)
                line += ((char)dataToProcess[i + 2]).ToString();

            // The checksum byte at index length is compared with Utility.calculateCRC, called on
            // the buffer with arguments 1 and length - 1. A mismatch discards the whole frame.
            if (dataToProcess[length] != Utility.calculateCRC(dataToProcess, 1, (length - 1)))
            {
                dataToProcessPointer = 0;
                Invoke(new DelegateMsgText(labelMsgText), "Connection Error (CRC)");
                return;
            }

            // Index length + 1 must hold FRAME_END. A frame whose decoded length does not match
            // where its end byte arrived is discarded.
            if (dataToProcess[length + 1] != Utility.FRAME_END)
            {
                dataToProcessPointer = 0;
                Invoke(new DelegateMsgText(labelMsgText), "Connection Error (Packet)");
                return;
            }

            // The frame is whole and valid; a failed check above drops the bytes as well. From
            // here on the bytes are read in place, before the next byte overwrites them.
            dataToProcessPointer = 0;



            // Ack and Nack frames only raise flags on mainParentForm. timerTick_Tick reads and
            // clears those flags to decide whether the pending command is sent again.
            if (dataToProcess[Utility.command] == Utility.Ack)
            {
                mainParentForm.ack = true;
                return;
            }

            if (dataToProcess[Utility.command] == Utility.Nack)
            {
                mainParentForm.nack = true;
                return;
            }

            // Every other frame must reach at least to Utility.data to carry a payload. Shorter
            // frames are reported and ignored, and the buffer has already been reset above.
            if (length < Utility.data)
            {
                Invoke(new DelegateMsgText(labelMsgText), "Connection Error (Packet)");
                return;
            }

            // Status and home-screen frames go to the static ScreenData and HomeScreenData stores.
            // When the update succeeds, the report label is cleared through Invoke so the control
            // is touched on the UI thread.
            if (dataToProcess[Utility.command] == Status.FILE_ID)
            {
                if (ScreenData.updateValues(line.Substring(Utility.data, (length - Utility.data)))  == true)
                    Invoke(new Action(() =>
                    {
                        mainParentForm.labelReportText("");
                    }));
            }
            else if (dataToProcess[Utility.command] == Utility.HOME_SCREEN_REPLY)
            {
                if (HomeScreenData.updateValues(line.Substring(Utility.data, (length - Utility.data))) == true)
                    Invoke(new Action(() =>
                    {
                        mainParentForm.labelReportText("");
                    }));
            }
            else
            {
                // Any other command byte is treated as a settings block id. A false result, which
                // includes ids that no form handles, shows "Invalid setting files" on the main
                // form.
                if (updataDataToRegisters(dataToProcess[Utility.command], line.Substring(Utility.data, (length - Utility.data))) == false)
                {
                    Invoke(new Action(() =>
                    {
                        mainParentForm.labelReportText("Invalid setting files");
                    }));

                }
            }

        }
        #endregion

        #region updataDataToRegisters
        /// <summary>
        /// Hands a settings block to the form that owns its id. Each case accepts both the form's
        /// file_id constant and the numeric id used from 3.2.0 on. A successful parse clears
        /// changed, which lets the next timer pass copy the settings into that form's controls. A
        /// failed parse leaves changed set, so the block is not applied. Unknown ids return false.
        /// </summary>
        public bool updataDataToRegisters(byte msgID, string seDataIn)
        {
            bool retv = false;

            switch (msgID)
            {
                case AboutForm.file_id:
                    retv = aboutForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    aboutForm.changed = false;
                    break;

                case DisplayForm.file_id:
                case 227:
                    retv = displayForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    displayForm.changed = false;
                    break;

                case SensorsForm.file_id:
                case 161:
                    retv = sensorsForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    sensorsForm.changed = false;
                    break;

                case RtcmForm.file_id:
                case 130:
                    retv = rtcmForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    rtcmForm.changed = false;
                    break;

                case GpsForm.file_id:
                case Topic.CFGU:
                    retv = gpsForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    gpsForm.changed = false;
                    break;

                case RTOutForm.file_id:
                case 226:
                    retv = rtoutForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == false)
                        break;

                    rtoutForm.changed = false;
                    break;

                case EchoSounderForm.file_id_common:
                case 147:
                    retv = esForm.updateSettingsFromFileCommon(msgID, seDataIn);
                    if (retv == false)
                        break;

                    esForm.changedCommon = false;
                    break;

                case EchoSounderForm.file_id_hf:
                case 145:
                    retv = esForm.updateSettingsFromFileHF(msgID, seDataIn);
                    if (retv == false)
                        break;

                    esForm.changedHF = false;
                    break;

                case EchoSounderForm.file_id_lf:
                case 146:
                    retv = esForm.updateSettingsFromFileLF(msgID, seDataIn);
                    if (retv == false)
                        break;

                    esForm.changedLF = false;
                    break;

                // Status blocks always return true, so a failed status parse never produces the
                // "Invalid setting files" report. Only a successful parse clears
                // statusForm.changed.
                case StatusForm.file_id:
                    retv = statusForm.updateSettingsFromFile(msgID, seDataIn);
                    if (retv == true)
                        statusForm.changed = false;
                    retv = true;
                    break;

                default:
                    break;
            }

            return retv;
        }
        #endregion


        #region timerTick_Tick
        /// <summary>
        /// A Windows Forms timer, so this runs on the UI thread every TIMER_TICK_TIME or 1000 ms. A
        /// request pass returns right after any send, and the ScreenData.time tracking at the
        /// bottom runs only on ticks that did not return early: ticks without a pass, or passes
        /// that end with the home-screen or status poll.
        /// </summary>
        private void timerTick_Tick(object sender, EventArgs e)
        {
            // Moves the text stored by updateStausBar onto the label from the UI thread.
            toolStripStatusLabelMessage.Text = statusBarMessage;

            // ticksSinceRequest counts 1..10. A request pass runs when Utility reports it is ready, or at the
            // latest on every tenth tick, so polling cannot stall for good if readiness is never
            // reported.
            ticksSinceRequest = ticksSinceRequest >= 10 ? 0 : ticksSinceRequest;
            ticksSinceRequest++;

            if (Utility.isReadyToSend() || ticksSinceRequest == 10)
            {
                // Resetting here restarts the ten-tick fallback from the moment of this pass,
                // whether the pass was triggered by readiness or by the count.
                ticksSinceRequest = 0;
                // requestPassCount cycles 1, 2, 1, 2 across request passes. It is used below to request
                // status on every second pass only.
                requestPassCount = requestPassCount >= 2 ? 0 : requestPassCount;
                requestPassCount++;

                // Nothing else is requested until the version block has arrived, because the
                // version decides which id set every later request uses.
                if (aboutForm.getUpdateFlag() == false)
                {
                    Utility.SendCommandToEvlatec(Utility.Request, AboutForm.file_id);

                    return;
                }

                // changed is false only after updataDataToRegisters has parsed a version reply.
                // From then on, every pass refreshes the About controls and redistributes the
                // version strings until the block is invalidated again.
                if (aboutForm.changed == false)
                {
                    aboutForm.updateGUIFromSettings(AboutForm.file_id);

                    // send version data to the related child forms
                    softwareVersion = "";
                    es1Version = "";
                    es2Version = "";
                    aboutForm.getVersions(out softwareVersion, out es1Version, out es2Version);
                    // The main and echo sounder forms receive all three version strings; the other
                    // settings forms receive only the software version.
                    mainParentForm.setVersion(softwareVersion, es1Version, es2Version);
                    esForm.setVersion( softwareVersion, es1Version, es2Version );
                    rtcmForm.setVersion( softwareVersion );
                    gpsForm.setVersion( softwareVersion );
                    rtoutForm.setVersion( softwareVersion );
                    sensorsForm.setVersion( softwareVersion );
                    displayForm.setVersion( softwareVersion );
                }

                if (aboutForm.getUpdateFlag() == true)
                {
                    // From 3.2.0 on, blocks are requested with numeric ids (227, 161, 226, 130,
                    // Topic.CFGU, 147, 145, 146) instead of the forms' file_id constants, and
                    // updataDataToRegisters maps both sets to the same forms. The order is the
                    // same in both branches, and each block is requested only after every block
                    // before it is loaded.
                    if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
                    {
                        // Each step follows one pattern. If the block is missing, request it and
                        // end the pass, and the reply lets a later pass move on. If the block is
                        // parsed, redraw its form from stored settings on every pass while changed
                        // stays false.
                        if (displayForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 227);

                            return;
                        }

                        if (displayForm.changed == false)
                        {
                            displayForm.updateGUIFromSettings(227);
                        }

                        if (sensorsForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 161);

                            return;
                        }

                        if (sensorsForm.changed == false)
                        {
                            sensorsForm.updateGUIFromSettings(161);
                        }

                        if (rtoutForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 226);

                            return;
                        }

                        if (rtoutForm.changed == false)
                        {
                            rtoutForm.updateGUIFromSettings(226);
                        }

                        if (rtcmForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 130);

                            return;
                        }

                        if (rtcmForm.changed == false)
                        {
                            rtcmForm.updateGUIFromSettings(130);
                        }


                        if (gpsForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, Topic.CFGU);

                            return;
                        }

                        // The raw GNSS console button follows the GNSS port. It is enabled only
                        // when the port text parses as an integer above zero: "5017" enables it,
                        // while "", "0" or "abc" disable it.
                        if (gpsForm.changed == false)
                        {
                            gpsForm.updateGUIFromSettings(Topic.CFGU);
                            // if gpsPortNumber has a > 0 integer, enable rawGNSSConsole button else disable.   
                            int gpsPortNumber = -1;
                            string gpsPort = gpsForm.getGpsPort();
                            if (((gpsPort != null) && (gpsPort.Length > 0)) && (int.TryParse(gpsPort, out gpsPortNumber)) && (gpsPortNumber > 0))
                            {
                                toolStripButtonRawConsole.Enabled = true;
                            }
                            else
                            {
                                toolStripButtonRawConsole.Enabled = false;
                            }
                        }

                        // The echo sounder form holds three blocks (common, HF, LF), each with its
                        // own flag and changed marker. They are fetched one after another in that
                        // order.
                        if (esForm.getUpdateFlagCommon() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 147);

                            return;
                        }

                        if (esForm.changedCommon == false)
                        {
                            esForm.updateGUIFromSettingsCommon(147);
                        }


                        if (esForm.getUpdateFlagHF() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 145);

                            return;
                        }

                        if (esForm.changedHF == false)
                        {
                            esForm.updateGUIFromSettingsHF(145);
                        }

                        if (esForm.getUpdateFlagLF() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, 146);

                            return;
                        }

                        if (esForm.changedLF == false)
                        {
                            esForm.updateGUIFromSettingsLF(146);
                        }
                    }
                    else
                    {
                        // The branch for versions below 3.2.0 uses the same order and logic, with
                        // each form's own file_id constant as the request id.
                        if (displayForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, DisplayForm.file_id);

                            return;
                        }

                        if (displayForm.changed == false)
                        {
                            displayForm.updateGUIFromSettings(DisplayForm.file_id);
                        }

                        if (sensorsForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, SensorsForm.file_id);

                            return;
                        }

                        if (sensorsForm.changed == false)
                        {
                            sensorsForm.updateGUIFromSettings(SensorsForm.file_id);
                        }

                        if (rtoutForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, RTOutForm.file_id);

                            return;
                        }

                        if (rtoutForm.changed == false)
                        {
                            rtoutForm.updateGUIFromSettings(RTOutForm.file_id);
                        }

                        if (rtcmForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, RtcmForm.file_id);

                            return;
                        }

                        if (rtcmForm.changed == false)
                        {
                            rtcmForm.updateGUIFromSettings(RtcmForm.file_id);
                        }

                        if (gpsForm.getUpdateFlag() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, GpsForm.file_id);

                            return;
                        }

                        if (gpsForm.changed == false)
                        {
                            gpsForm.updateGUIFromSettings(GpsForm.file_id);
                            // if gpsPortNumber has a > 0 integer, enable rawGNSSConsole button else disable.   
                            int gpsPortNumber = -1;
                            string gpsPort = gpsForm.getGpsPort();
                            if (((gpsPort != null) && (gpsPort.Length > 0)) && (int.TryParse(gpsPort, out gpsPortNumber)) && (gpsPortNumber > 0))
                            {
                                toolStripButtonRawConsole.Enabled = true;
                            }
                            else
                            {
                                toolStripButtonRawConsole.Enabled = false;
                            }
                        }

                        if (esForm.getUpdateFlagCommon() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, EchoSounderForm.file_id_common);

                            return;
                        }

                        if (esForm.changedCommon == false)
                        {
                            esForm.updateGUIFromSettingsCommon(EchoSounderForm.file_id_common);
                        }

                        if (esForm.getUpdateFlagHF() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, EchoSounderForm.file_id_hf);

                            return;
                        }

                        if (esForm.changedHF == false)
                        {
                            esForm.updateGUIFromSettingsHF(EchoSounderForm.file_id_hf);
                        }

                        if (esForm.getUpdateFlagLF() == false)
                        {
                            Utility.SendCommandToEvlatec(Utility.Request, EchoSounderForm.file_id_lf);

                            return;
                        }

                        if (esForm.changedLF == false)
                        {
                            esForm.updateGUIFromSettingsLF(EchoSounderForm.file_id_lf);
                        }
                    }

                    // For 3.2.0 and later with the status form open, passes where requestPassCount
                    // is 2 request the status block and end the pass. Passes where it is 1 redraw
                    // the form from the last reply, so status is requested on every second pass.
                    if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") == true)
                    {
                        if (statusForm.Visible)
                        {
                            //Access the status screen infrequently to minimize latency impacts
                            //On Status Screen Data transmitted at 1Hz instead of 5Hz
                            if (requestPassCount == 2)
                            {
                                Utility.SendCommandToEvlatec(Utility.Request, StatusForm.file_id);
                                return;
                            }
                            else
                            {
                                statusForm.updateGUIFromSettings(StatusForm.file_id);
                            }
                        }
                    }
                }

                // Reaching this point means every settings block is loaded. The link is counted as
                // established once, and the main form's picture switches to its first state.
                if (connectedToEvlatec == false)
                {
                    connectedToEvlatec = true;
                    mainParentForm.pictureBoxStateOne();
                }

                // A command placed in mainParentForm.cmd is sent on each pass while neither flag
                // is set. An Ack clears both the flag and the command. A Nack clears only the
                // flag, so the same command is sent again on the following pass.
                if (mainParentForm.ack == false && mainParentForm.nack == false)
                    if (mainParentForm.cmd != 0)
                    {
                        Utility.SendCommandToEvlatec(mainParentForm.cmd, 0xff);
                        return;
                    }

                if (mainParentForm.ack == true)
                {
                    mainParentForm.ack = false;
                    mainParentForm.cmd = 0;
                }

                if (mainParentForm.nack == true)
                {
                    mainParentForm.nack = false;
                }

                // When version data says 3.2.0 or later and viewer mode is off, the poll asks for
                // the home screen and keeps the 500 ms rate. Otherwise it asks for Status.FILE_ID,
                // disables the status button and slows the timer to 1000 ms.
                if ( (aboutForm.getUpdateFlag() == true) && (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0") == true) && (viewerModeEnabled == false))
                {
                        Utility.SendCommandToEvlatec(Utility.Request, StatusForm.HOME_SCREEN_REQUEST);

                        toolStripButtonStatus.Enabled = true;
                    // The status button has AutoSize turned off, so its 44 by 44 size is set
                    // explicitly here.
                    toolStripButtonStatus.Width = 44;
                    toolStripButtonStatus.Height = 44;

                        timerTick.Interval = main_parent.TIMER_TICK_TIME;                    
                }
                else
                {
                        Utility.SendCommandToEvlatec(Utility.Request, Status.FILE_ID);                    
                        toolStripButtonStatus.Enabled = false;
                        timerTick.Interval = 1000;                    
                }
            }


            // A change in ScreenData.time since the last tick shows that fresh status frames are
            // arriving. This resets the disconnect count and shows the main form's second picture
            // state. The very first tick has an empty prevTime, so it counts as a missed tick.
            if ((prevTime != ScreenData.time) && (prevTime != ""))
            {
                    mainParentForm.pictureBoxStateTwo();
                    disconnectCnt = 0;
            }
            else
            {
                // The count is tested before it is incremented, so this branch runs on the ninth
                // tick in a row without a new time: about 4.5 s at 500 ms, or 9 s at 1000 ms. The
                // reset leaves the count at 1, so a further reset needs eight more unchanged
                // ticks.
                if (disconnectCnt > 7)
                {
                    disconnectCnt = 0;
                    // Stops the off button image from alternating. timer1 is started when a
                    // shutdown is confirmed in offButton_MouseUp.
                    timer1.Enabled = false;

                        // turn off button turns blue after the connection has been lost
                        if (connectedToEvlatec == true)
                        {
                            makeOffButtonBlue(true);
                        }

                        // After a loss, the stored settings of every form are reset and every
                        // block is invalidated, so a returning unit goes through the full sequence
                        // again from the version block. While connectedToEvlatec is false, every
                        // toolbar handler returns without doing anything.
                        connectedToEvlatec = false;
                    mainParentForm.pictureboxstateThree();
                        statusForm.resetForm();
                        aboutForm.resetForm();
                        displayForm.resetForm();
                        sensorsForm.resetForm();
                        rtcmForm.resetForm();
                        rtoutForm.resetForm();
                        gpsForm.resetForm();
                        esForm.resetFormCommon();
                        esForm.resetFormHF();
                        esForm.resetFormLF();
                        invalidateAll();
                    
                    // The status form is closed and its button disabled. The button is enabled
                    // again only when a later pass reaches the home-screen poll.
                    if (statusForm.Visible)
                    {
                            statusForm.Close();
                    }
                    
                    toolStripButtonStatus.Enabled = false;
                }
                disconnectCnt++;
            }

            prevTime = ScreenData.time;

        }
        #endregion


        #region toolStripButtonClick_Check
        /// <summary>
        /// Collects the conditions reported in the echogram and position console warnings. It
        /// returns five 0/1 flags: [0] firewall, [1] RT output Ethernet, [2] socket error, [3] RT
        /// format, [4] echo sounder channel. Callers pass 1 for HF, 2 for LF and 3 for the position
        /// console; flags 2 to 4 stay 0 for any other value. Each caller maps the flags to popupMsg
        /// lines itself.
        /// </summary>
        private int[] toolStripButtonClick_Check(int sender)
        {
            int[] check = new int[5];

            // Common function : RT Output setting check with Firewall
            // Firewall check part
            try
            {
                // Any exception raised while reading the firewall policy or its rules is shown in
                // a message box, and the Ethernet and socket checks still run.
                INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

                // Get the types of profiles that are currently enabled on the computer. The 
                // return value is a bitmask that means (1) domain (2) private (4) public.
                // More than one profile can be enabled at the same time, so the return value 
                // is a combination of the following values:
                // 1 = NET_FW_PROFILE2_DOMAIN
                // 2 = NET_FW_PROFILE2_PRIVATE
                // 4 = NET_FW_PROFILE2_PUBLIC
                firewallPolicy.CurrentProfileTypes.ToString();
                
                // Get the collection of authorized application rules for this profile type.
                INetFwRules rules = firewallPolicy.Rules;
                // Get the location of the executable
                string location = Assembly.GetExecutingAssembly().Location;

                // Look through the rules for one regarding the Mirazo Connect
                foreach (INetFwRule rule in rules)
                {
                    // Only rules whose application path equals this executable's location,
                    // compared without case, are examined. Among those, only rules whose Profiles
                    // value is exactly 4 or int.MaxValue are checked. The first checked rule that
                    // is not an allow rule, or is disabled, sets flag 0 and ends the scan.
                    if (rule.ApplicationName != null && rule.ApplicationName.Equals(location, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Check whether this rule applies to the public profile
                        if ((rule.Profiles != 4) && (rule.Profiles != int.MaxValue))
                        {
                            continue;
                        }

                        // The type is one of NET_FW_ACTION_ or NET_FW_MODIFY_STATE_
                        if (rule.Action.ToString().Equals("NET_FW_ACTION_ALLOW") == false)
                        {
                            check[0] = 1;
                            break;
                        }

                        // The Rule is Enabled
                        if(!rule.Enabled)
                        {
                            check[0] = 1;
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

            // RT Output Setting Ethernet check
            if (!rtoutForm.GetEthEn.Equals("ENABLE"))
            {
                // The flag is set for any value other than exactly "ENABLE", using a
                // case-sensitive comparison.
                check[1] = 1;
            }

            // Echo & Pos console check
            if ((sender == 1) || (sender == 2))
            {
                // For the echograms, flag 2 mirrors ThreadReader's socket error state, and the
                // format must contain "+CEE" or "+CV3". For the position console,
                // ThreadPosReader's state is used, and only the exact format "NONE" is rejected.
                if (ThreadReader.getSocketEx == true)
                {
                    check[2] = 1;
                }
                
                if (!rtoutForm.GetFormat.Contains("+CEE") && !rtoutForm.GetFormat.Contains("+CV3"))
                {
                    check[3] = 1;
                }

                // Flag 4 checks the channel of the echogram being opened: GetHFEn for HF and
                // GetLFEn for LF.
                if (sender == 1)
                {
                    if (esForm.GetHFEn == false)
                    {
                        check[4] = 1;
                    }
                }
                else
                {
                    if (esForm.GetLFEn == false)
                    {
                        check[4] = 1;
                    }
                }
            }
            else if (sender == 3)
            {
                if (ThreadPosReader.getPosSocketEx == true)
                {
                    check[2] = 1;
                }

                if (rtoutForm.GetFormat.Equals("NONE"))
                {
                    check[3] = 1;
                }

            }

            return check;
        }
        #endregion


        #region toolStripButtonES_Click
        /// <summary>
        /// Does nothing until the link is established. Opening resets all three echo sounder blocks
        /// and invalidates them together with About and Display. Because About is invalidated, the
        /// timer first re-reads the version block and then walks the chain again, fetching Display
        /// and the three echo sounder blocks.
        /// </summary>
        private void toolStripButtonES_Click(object sender, EventArgs e)
        {
            if( connectedToEvlatec == false )
                return;

            if (esForm.Visible== false)
            {
                // The start position is set to Manual so that the fixed top-left Location is the
                // one used when the form is shown.
                esForm.Location = new System.Drawing.Point(0, 0);
                esForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                esForm.resetFormCommon();
                esForm.resetFormHF();
                esForm.resetFormLF();
                esForm.Show();

                // The image set on opening is changed back to its _b variant by timer2_Tick once
                // the form is no longer visible.
                toolStripButtonES.Image = QUALABEX.Properties.Resources.echo_sounder_g;

                invalidateUpdate(AboutForm.file_id);
                invalidateUpdate(DisplayForm.file_id);
                invalidateUpdate(EchoSounderForm.file_id_common);
                invalidateUpdate(EchoSounderForm.file_id_hf);
                invalidateUpdate(EchoSounderForm.file_id_lf);
            }
            else
            {
                // A click on an already open form toggles focus. If it is the active child it goes
                // behind and the main form is raised; otherwise it is brought to the front.
                if (ActiveMdiChild == esForm)
                {
                    esForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    esForm.BringToFront();
                    esForm.Select();
                }
            }
        }
        #endregion

        #region toolStripButtonInfo_Click
        /// <summary>
        /// Same show-or-raise pattern as the echo sounder button. Opening invalidates About and
        /// Display, so both are fetched again before their controls are redrawn.
        /// </summary>
        private void toolStripButtonInfo_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (aboutForm != null)
            {
                if (aboutForm.Visible == false)
                {
                    aboutForm.Location = new System.Drawing.Point(0, 0);
                    aboutForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    aboutForm.Show();

                    toolStripButtonInfo.Image = QUALABEX.Properties.Resources.info_g;

                    invalidateUpdate(AboutForm.file_id);
                    invalidateUpdate(DisplayForm.file_id);
                }
                else
                {
                    if (ActiveMdiChild == aboutForm)
                    {
                        aboutForm.SendToBack();
                        mainParentForm.BringToFront();
                        mainParentForm.Select();
                    }
                    else
                    {
                        aboutForm.BringToFront();
                        aboutForm.Select();
                    }
                }
            }
        }
        #endregion

        #region toolStripButtonStatus_Click
        private void toolStripButtonStatus_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if(statusForm.Visible == false)
            {
                // The status form opens beside the main form, with its left edge at the main
                // form's right edge and the same top.
                statusForm.Location = new System.Drawing.Point(mainParentForm.Location.X + mainParentForm.Width , mainParentForm.Location.Y);
                statusForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                statusForm.Show();
 
                toolStripButtonStatus.Image = QUALABEX.Properties.Resources.diag_b2_g;

                // Only the status flag is cleared here. The status block is then requested on a
                // pass where requestPassCount is 2.
                invalidateUpdate(StatusForm.file_id);
            }
            else
            {
                if (ActiveMdiChild == statusForm)
                {
                    statusForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    statusForm.BringToFront();
                    statusForm.Select();
                }
            }
        }
        #endregion

        #region toolStripButtonRTOUT_Click
        private void toolStripButtonRTOUT_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (rtoutForm.Visible == false)
            {
                rtoutForm.Location = new System.Drawing.Point(0, 0);
                rtoutForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                // Opening invalidates only the RT out block. The chain still walks from the
                // version block, so RT out is re-requested once everything before it is loaded.
                rtoutForm.Show();

                toolStripButtonRTOUT.Image = QUALABEX.Properties.Resources.output_g;

                invalidateUpdate(RTOutForm.file_id);
            }
            else
            {
                if (ActiveMdiChild == rtoutForm)
                {
                    rtoutForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    rtoutForm.BringToFront();
                    rtoutForm.Select();
                }
            }
        }
        #endregion

        #region toolStripButtonGNSS_Click
        private void toolStripButtonGNSS_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (gpsForm.Visible == false)
            {
                gpsForm.Location = new System.Drawing.Point(0, 0);
                gpsForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                // Opening the GNSS form also leads to the raw console button being re-evaluated
                // once the GNSS block has been parsed again.
                gpsForm.Show();

                toolStripButtonGNSS.Image = QUALABEX.Properties.Resources.GPS_g;

                invalidateUpdate(GpsForm.file_id);
            }
            else
            {
                if (ActiveMdiChild == gpsForm)
                {
                    gpsForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    gpsForm.BringToFront();
                    gpsForm.Select();
                }
            }

        }
        #endregion

        #region toolStripButtonRTCM_Click
        private void toolStripButtonRTCM_Click( object sender, EventArgs e )
        {
            if( connectedToEvlatec == false )
                return;

            if( rtcmForm.Visible == false )
            {
                rtcmForm.Location = new System.Drawing.Point(0, 0);
                rtcmForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                rtcmForm.Show();

                toolStripButtonRTCM.Image = QUALABEX.Properties.Resources.correction_g;

                invalidateUpdate( RtcmForm.file_id );
            }
            else
            {
                if( ActiveMdiChild == rtcmForm )
                {
                    rtcmForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    rtcmForm.BringToFront();
                    rtcmForm.Select();
                }
            }
        }
        #endregion

        #region toolStripButtonEcho_hf_Click
        /// <summary>
        /// Before the HF echogram opens, every raised flag is listed in one warning. Flag 4 takes
        /// the HF line popupMsg[5], which gets no trailing blank lines because it is last. The
        /// warning does not block anything: the echogram starts either way. Clicking while it is
        /// visible hides and stops it.
        /// </summary>
        private void toolStripButtonEcho_hf_Click( object sender, EventArgs e )
        {
            if( connectedToEvlatec == false )
                return;

            if (echoForm_hf.Visible == false)
            {
                int[] check = toolStripButtonClick_Check(1);
                if (check.Sum() > 0)
                {
                    String message = "The following problems have been identified:" + Environment.NewLine + Environment.NewLine;

                    // Example: flags {0,1,0,0,1} produce the heading, then the Ethernet line
                    // followed by two newlines, then the HF echo sounder line.
                    for (int idx = 0; idx < check.Length; idx++)
                    {
                        if (check[idx] == 1)
                        {
                            if (idx == 4)
                            {
                                message += popupMsg[5];
                            }
                            else
                            {
                                message += popupMsg[idx] + Environment.NewLine + Environment.NewLine;
                            }
                        }
                    }

                    string title = "MIRAZO Connect Warning";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);
                }

                toolStripButtonEcho_hf.Image = QUALABEX.Properties.Resources.HF_echo_g;
                echoForm_hf.start();
            }
            else
            {
                echoForm_hf.Hide();
                toolStripButtonEcho_hf.Image = QUALABEX.Properties.Resources.HF_echo_b;
                echoForm_hf.stop();
            }
        }
        #endregion

        #region toolStripButtonEcho_lf_Click
        /// <summary>
        /// Same as the HF handler, but uses sender 2, so flag 4 reflects GetLFEn and maps to the LF
        /// line popupMsg[6].
        /// </summary>
        private void toolStripButtonEcho_lf_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (echoForm_lf.Visible == false)
            {
                int[] check = toolStripButtonClick_Check(2);
                if (check.Sum() > 0)
                {
                    String message = "The following problems have been identified:" + Environment.NewLine + Environment.NewLine;

                    for (int idx = 0; idx < check.Length; idx++)
                    {
                        if (check[idx] == 1)
                        {
                            if (idx == 4)
                            {
                                message += popupMsg[6];
                            }
                            else
                            {
                                message += popupMsg[idx] + Environment.NewLine + Environment.NewLine;
                            }
                        }
                    }

                    string title = "MIRAZO Connect Warning";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);                    
                }

                toolStripButtonEcho_lf.Image = QUALABEX.Properties.Resources.LF_echo_g;
                echoForm_lf.start();
            }
            else
            {
                echoForm_lf.Hide();
                toolStripButtonEcho_lf.Image = QUALABEX.Properties.Resources.LF_echo_b;
                echoForm_lf.stop();
            }
        }
        #endregion

        #region toolStripButtonPosConsole_Click
        /// <summary>
        /// For the position console, flag 3 maps to popupMsg[4] (format NONE) instead of
        /// popupMsg[3], and flag 4 is never set for sender 3. Opening initialises the console with
        /// the connection port before showing it. Closing only hides it, without a stop call.
        /// </summary>
        private void toolStripButtonPosConsole_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (consForm.Visible == false)
            {
                int[] check = toolStripButtonClick_Check(3);
                if (check.Sum() > 0)
                {
                    String message = "The following problems have been identified:" + Environment.NewLine + Environment.NewLine;
                                        
                    for (int idx = 0; idx < check.Length; idx++)
                    {
                        if (check[idx] == 1)
                        {
                            if (idx == 3)
                            {
                                message += popupMsg[4];
                            }
                            else
                            {
                                message += popupMsg[idx] + Environment.NewLine + Environment.NewLine;
                            }
                        }                        
                    }

                    string title = "MIRAZO Connect Warning";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);                  
                }

                consForm.init(conSettings.networkPort);
                consForm.Show();
                toolStripButtonPosConsole.Image = QUALABEX.Properties.Resources.POS_g;
            }
            else
            {
                consForm.Hide();
                toolStripButtonPosConsole.Image = QUALABEX.Properties.Resources.POS_b;
            }            
        }
        #endregion

        #region toolStripButtonRawConsole_Click
        /// <summary>
        /// The raw console is shown first and then initialised only when the GNSS port parses as an
        /// integer above zero and the GNSS address parses as an IP address. Otherwise it stays open
        /// without being initialised. Clicking while it is visible hides and stops it.
        /// </summary>
        private void toolStripButtonRawConsole_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (consRawForm.Visible == false)
            {
                consRawForm.Show();
                toolStripButtonRawConsole.Image = QUALABEX.Properties.Resources.RAW_g;

                string gpsPort = gpsForm.getGpsPort();
                string gpsIP = gpsForm.getGpsIpAddress();

                int gpsPortNumber = -1;
                IPAddress ipAddress;

                if ((int.TryParse(gpsPort, out gpsPortNumber)) && (IPAddress.TryParse(gpsIP, out ipAddress)) && ( gpsPortNumber > 0))
                {
                    consRawForm.init(gpsIP, gpsPortNumber);
                }
            }
            else
            {
                consRawForm.Hide();
                toolStripButtonRawConsole.Image = QUALABEX.Properties.Resources.RAW_b;
                consRawForm.stop();
            }
        }
        #endregion

        #region toolStripButtonSensors_Click
        /// <summary>
        /// Same show-or-raise pattern. Opening invalidates only the sensors block, which is
        /// re-requested once every block ahead of it in the chain is loaded.
        /// </summary>
        private void toolStripButtonSensors_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (sensorsForm.Visible == false)
            {
                sensorsForm.Location = new System.Drawing.Point(0, 0);
                sensorsForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                sensorsForm.Show();

                toolStripButtonSensors.Image = QUALABEX.Properties.Resources.heave_g;

                invalidateUpdate(SensorsForm.file_id);

            }
            else
            {
                if (ActiveMdiChild == sensorsForm)
                {
                    sensorsForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    sensorsForm.BringToFront();
                    sensorsForm.Select();
                }
            }

        }
        #endregion

        #region toolStripButtonDisplay_Click
        /// <summary>
        /// Same show-or-raise pattern. Opening invalidates only the display block.
        /// </summary>
        private void toolStripButtonDisplay_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (displayForm.Visible == false)
            {
                displayForm.Location = new System.Drawing.Point(0, 0);
                displayForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                displayForm.Show();

                toolStripButtonDisplay.Image = QUALABEX.Properties.Resources.display_g;

                invalidateUpdate(DisplayForm.file_id);
            }
            else
            {
                if (ActiveMdiChild == displayForm)
                {
                    displayForm.SendToBack();
                    mainParentForm.BringToFront();
                    mainParentForm.Select();
                }
                else
                {
                    displayForm.BringToFront();
                    displayForm.Select();
                }
            }
        }
        #endregion

        #region toolStripButtonViewerToggle_Click
        /// <summary>
        /// Turning viewer mode on stops the polling timer, which also halts disconnect detection.
        /// It disables the settings, status, info and off buttons and hides every settings window,
        /// while the echogram and position console windows stay as they are. Turning it off
        /// restarts the timer and enables the listed buttons again.
        /// </summary>
        private void toolStripButtonViewerToggle_Click(object sender, EventArgs e)
        {
            if (connectedToEvlatec == false)
                return;

            if (!viewerModeEnabled)
            {
                viewerModeEnabled = true;
                timerTick.Enabled = false;
                toolStripButtonViewerToggle.Image = QUALABEX.Properties.Resources.toggle_on;
                toolStripButtonES.Enabled = false;
                toolStripButtonRTOUT.Enabled = false;
                toolStripButtonGNSS.Enabled = false;
                toolStripButtonRTCM.Enabled = false;
                toolStripButtonSensors.Enabled = false;
                toolStripButtonDisplay.Enabled = false;
                toolStripButtonRawConsole.Enabled = false;
                toolStripButtonStatus.Enabled = false;
                toolStripButtonInfo.Enabled = false;
                toolStripButtonOff.Enabled = false;

                //close child forms when view mode toggle on
                if (esForm.Visible == true || rtoutForm.Visible == true || gpsForm.Visible == true || rtcmForm.Visible == true || sensorsForm.Visible == true || displayForm.Visible == true || consRawForm.Visible == true || statusForm.Visible == true || aboutForm.Visible == true)
                {
                    gpsForm.Hide();
                    esForm.Hide();
                    rtcmForm.Hide();
                    rtoutForm.Hide();
                    aboutForm.Hide();
                    statusForm.Hide();
                    consRawForm.Hide();
                    sensorsForm.Hide();
                    displayForm.Hide();
                }
                
                mainParentForm.viewerModeEnable();


            }
            else
            {
                // Restarting the timer resumes both polling and the disconnect count from where
                // they stopped.
                viewerModeEnabled = false;
                timerTick.Enabled = true;
                toolStripButtonViewerToggle.Image = QUALABEX.Properties.Resources.toggle_off;
                toolStripButtonES.Enabled = true;
                toolStripButtonRTOUT.Enabled = true;
                toolStripButtonGNSS.Enabled = true;
                toolStripButtonRTCM.Enabled = true;
                toolStripButtonSensors.Enabled = true;
                toolStripButtonDisplay.Enabled = true;
                toolStripButtonStatus.Enabled = true;
                toolStripButtonInfo.Enabled = true;
                toolStripButtonOff.Enabled = true;
                gpsForm.changed = true; //used first to eliminate required mirror mode re-entry after toggling off

                mainParentForm.viewerModeDisable();
            }
        }
        #endregion


        #region updateStausBar
        /// <summary>
        /// Only stores the text. It is raised from outside the UI thread, so no control is touched
        /// here; timerTick_Tick shows it on the status bar.
        /// </summary>
        private void updateStausBar(String message)
        {
            // thread error workaround
            statusBarMessage = message;
        }
        #endregion

        #region mainScreenToolStripMenuItem
        /// <summary>
        /// Shows the main form again if it has been hidden. An already visible form is left as it
        /// is.
        /// </summary>
        private void mainScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainParentForm.Visible == false)
            {
                mainParentForm.Show();
            }
        }
        #endregion

        #region makeOffButtonBlue
        /// <summary>
        /// Passing true shows OFF_g and passing false shows OFF_b. isOffButton records the choice
        /// so that toggleOffButton can switch to the other image.
        /// </summary>
        private void makeOffButtonBlue(bool off)
        {
            if (off)
            {
                toolStripButtonOff.Image = QUALABEX.Properties.Resources.OFF_g;
            }
            else
            {
                toolStripButtonOff.Image = QUALABEX.Properties.Resources.OFF_b;
            }
            isOffButton = off;
            
        }
        #endregion

        #region toggleOffButton
        /// <summary>
        /// Each call swaps to the other image. timer1 calls it once per second, making the button
        /// alternate while shutdown is in progress.
        /// </summary>
        private void toggleOffButton()
        {
            if (isOffButton)
            {
                makeOffButtonBlue(false);
            }
            else
            {
                makeOffButtonBlue(true);
            }
        }
        #endregion

        #region offButton_MouseDown

        /// <summary>
        /// Pressing shows OFF_g only while connected. offButton_MouseUp sets OFF_b again on
        /// release.
        /// </summary>
        private void offButton_MouseDown(object sender, EventArgs e)
        {
            if (connectedToEvlatec == true)
            {
                makeOffButtonBlue(true);
            }
        }

        #endregion 

        #region offButton_MouseUp

        /// <summary>
        /// While logging is active (isRTOut), shutdown is refused with a message. Otherwise a Yes
        /// in the confirmation runs turn_off through Invoke, which runs at once because this
        /// handler is already on the UI thread. timer1 then alternates the button image every
        /// second until the disconnect path stops it.
        /// </summary>
        private void offButton_MouseUp(object sender, EventArgs e)
        {
            if (connectedToEvlatec == true)
            {
                if (mainParentForm.isRTOut)
                {
                    MessageBox.Show("The Device Cannot be turned off while logging. Please disable Logging by pressing the STOP button and try again.",
                                    "Error: Device is Logging",
                                    MessageBoxButtons.OK);
                    
                }

                else
                {
                    if (MessageBox.Show("Warning: This will shut down the Device!\nConfirm System Shutdown",
                                        "Confirm System Shutdown",
                                        System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {

                        this.Invoke(new Action(() =>
                        {
                            mainParentForm.turn_off();
                        }));
                        // make sure the button turns blue before system hibernates
                        timer1.Enabled = true;
                    }                                          
                }

                // The button returns to OFF_b on every release while connected. After a confirmed
                // shutdown, timer1 flips it from this state onward.
                makeOffButtonBlue(false);

            }
        }

        #endregion

        #region timer1_Tick
        /// <summary>
        /// Fires every 1000 ms while enabled, as set in the designer.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            toggleOffButton();
        }
        #endregion

        #region timer2_Tick, form logo button visual control
        /// <summary>
        /// Enabled from start-up at 1000 ms. It switches the button image back to its _b variant
        /// for every form that is not visible, which also covers forms closed through their own
        /// window controls. An open form's _g image therefore lasts only while it is shown.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (esForm.Visible == false)
                toolStripButtonES.Image = QUALABEX.Properties.Resources.echo_sounder_b;

            if (statusForm.Visible == false)
                toolStripButtonStatus.Image = QUALABEX.Properties.Resources.diag_b2_b;

            if (rtcmForm.Visible == false)
                toolStripButtonRTCM.Image = QUALABEX.Properties.Resources.correction_b;

            if (gpsForm.Visible == false)
                toolStripButtonGNSS.Image = QUALABEX.Properties.Resources.GPS_b;

            if (aboutForm.Visible == false)
                toolStripButtonInfo.Image = QUALABEX.Properties.Resources.info_b;

            if (rtoutForm.Visible == false)
                toolStripButtonRTOUT.Image = QUALABEX.Properties.Resources.output_b;


            if (echoForm_hf.Visible == false)
                toolStripButtonEcho_hf.Image = QUALABEX.Properties.Resources.HF_echo_b;

            if (echoForm_lf.Visible == false)
                toolStripButtonEcho_lf.Image = QUALABEX.Properties.Resources.LF_echo_b;

            if (consForm.Visible == false)
                toolStripButtonPosConsole.Image = QUALABEX.Properties.Resources.POS_b;

            if (consRawForm.Visible == false)
                toolStripButtonRawConsole.Image = QUALABEX.Properties.Resources.RAW_b;

            if (sensorsForm.Visible == false)
                toolStripButtonSensors.Image = QUALABEX.Properties.Resources.heave_b;

            if (displayForm.Visible == false)
                toolStripButtonDisplay.Image = QUALABEX.Properties.Resources.display_b;

        }
        #endregion

        #region form movement, saving position between user sessions
        /// <summary>
        /// Restores the window state, location and size from user settings. A stored width of 0 is
        /// taken as no saved state, so Upgrade is tried first to bring values across from earlier
        /// settings. The window is restored only when both width and height are non-zero, and a
        /// saved Minimized state opens as Normal.
        /// </summary>
        private void main_parent_Load(object sender, EventArgs e)
        {
           
            // if user previously upgraded save state is lost
            if (Settings.Default.main_form_size.Width == 0)
            {
                Settings.Default.Upgrade();
            }
            
            if (Settings.Default.main_form_size.Width != 0)
            {
                if (Settings.Default.main_form_size.Height != 0)
                {
                    this.WindowState = Settings.Default.main_form_state;
                    if (this.WindowState == FormWindowState.Minimized)
                        this.WindowState = FormWindowState.Normal;
                    this.Location = Settings.Default.main_form_location;
                    this.Size = Settings.Default.main_form_size;
                }
            }
        }



        /// <summary>
        /// Calls CleanUp on the echogram and console windows before closing them, then closes every
        /// MDI child and stores the window placement. For a maximized or minimized window,
        /// RestoreBounds is saved, so the next start gets the normal-size position and size.
        /// </summary>
        private void main_parent_FormClosing(object sender, FormClosingEventArgs e)
        {
            echoForm_hf.CleanUp();
            echoForm_lf.CleanUp();
            consForm.CleanUp();
            consRawForm.CleanUp();
            echoForm_hf.Close();
            echoForm_lf.Close();
            consForm.Close();
            consRawForm.Close();

            foreach (Form mdiChildForm in this.MdiChildren)
            {
                mdiChildForm.Close();
            }

            // Keeps the close going regardless of any handler that set Cancel earlier.
            e.Cancel = false;
            
            Settings.Default.main_form_state = this.WindowState;
            if (this.WindowState == FormWindowState.Normal)
            {
                Settings.Default.main_form_location = this.Location;
                Settings.Default.main_form_size = this.Size;
            }
            else
            {
                Settings.Default.main_form_location = this.RestoreBounds.Location;
                Settings.Default.main_form_size = this.RestoreBounds.Size;
            }
            Settings.Default.Save();
            
        }

        /// <summary>
        /// The connection settings are saved only after the window has finished closing.
        /// </summary>
        private void main_parent_FormClosed(object sender, FormClosedEventArgs e)
        {
            conSettings.connectionSaveSettings();
        }
        #endregion
    }
}
