/*
 * Drives the settings windows through main_parent's toolbar handlers and timer tick, with the
 * program's frames forwarded by the peer to a StandIn and its answers sent back. Each test
 * instance connects anew in its constructor and detaches in Dispose. Poll runs the ticks by hand
 * and keeps every frame the program sends in sent, which the asserts search by byte 3 (0x87 taken
 * as a write, Utility.Request as a request) and byte 4, the block id. Windows are hidden before
 * they are opened, so each opening fetches its block anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    /// <summary>
    /// The settings windows (echo sounder, GNSS, RT output, sensors), viewer mode and
    /// link loss, with main_parent polling the device stand-in as its timer does.
    /// </summary>
    [Collection("Program")]
    public class SettingsWindowsTests : IClassFixture<StandIn>, IDisposable
    {
        readonly ProgramFixture program;
        readonly StandIn unit;
        /// <summary>
        /// xUnit builds a new instance for each test, so sent holds only this test's frames, from
        /// its Connect on.
        /// </summary>
        readonly List<byte[]> sent = new List<byte[]>();

        public SettingsWindowsTests(ProgramFixture program, StandIn unit)
        {
            this.program = program;
            this.unit = unit;
            Connect(unit.Port);
        }

        /// <summary>
        /// The StandIn stops receiving frames at the end of each test; the next constructor
        /// forwards again.
        /// </summary>
        public void Dispose() { program.Unit.Detach(); }

        /// <summary>Links to a stand-in and fetches every block again, version first.</summary>
        void Connect(int port)
        {
            program.Unit.Detach();
            program.Unit.Forward(port);
            // The wait ends at the first request for the home screen or the Status block among
            // frames sent from here on, which is what from marks.
            program.Call("invalidateAll");
            int from = sent.Count;
            Assert.True(Poll(() => sent.Skip(from).Any(f => f[3] == Utility.Request
                && (f[4] == Utility.HOME_SCREEN_REPLY || f[4] == Status.FILE_ID))));
        }

        /// <summary>
        /// Runs main_parent's timer tick until the condition holds, a tick after the unit's
        /// answer, paced so that link supervision sees the unit's clock advance; every frame the
        /// program sends is kept in sent.
        /// </summary>
        bool Poll(Func<bool> condition, int ticks = 60)
        {
            for (int i = 0; i < ticks; i++)
            {
                program.Call("timerTick_Tick", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => Utility.isReadyToSend(), 1000);
                // The 120 ms pause makes 60 ticks last at least 7.2 s, time for the StandIn's
                // answer and its clock to advance.
                Thread.Sleep(120);
                byte[] f;
                while ((f = program.Unit.Next(0)) != null) sent.Add(f);
                if (program.Ui(condition)) return true;
            }
            return false;
        }

        T Control<T>(object form, string name) { return (T)Private.Get(form, name); }

        /// <summary>The control's value as the window shows it.</summary>
        string Shown(Form form, string control)
        {
            return program.Ui(() => Control<Control>(form, control).Text);
        }

        /// <summary>Changes a combo box to its next item or a spinner by one step.</summary>
        void Edit(Form form, string control)
        {
            program.Ui(() =>
            {
                var c = Control<Control>(form, control);
                // A combo box wraps round: with 3 items index 2 goes to 0, and an unselected box
                // (-1) goes to 0; a spinner steps up, or down when a step up would pass its
                // Maximum, so the value changes even at the top.
                if (c is ComboBox box) box.SelectedIndex = (box.SelectedIndex + 1) % box.Items.Count;
                else if (c is NumericUpDown n) n.Value = n.Value + n.Increment <= n.Maximum ? n.Value + n.Increment : n.Value - n.Increment;
            });
        }

        /// <summary>Opens a window from its toolbar button and waits until it shows the unit's block.</summary>
        Form Open(string button, string form, string control)
        {
            var window = program.Get<Form>(form);
            // Hidden first so the button shows it again and it fetches the unit's block anew.
            program.Ui(() => window.Hide());
            program.Call(button, null, EventArgs.Empty);
            Assert.True(program.Ui(() => window.Visible));
            Assert.True(Poll(() => Control<Control>(window, control).Enabled && Control<Control>(window, control).Text != ""));
            return window;
        }

        [Theory]
        [InlineData("toolStripButtonES_Click", "esForm", "numericUpDownPingPerSec", "buttonApplyCommon", 0x93)]
        [InlineData("toolStripButtonGNSS_Click", "gpsForm", "numericUpDownMask", "buttonApply", 0x81)]
        [InlineData("toolStripButtonRTOUT_Click", "rtoutForm", "comboBoxPrefix", "buttonApply", 0xE2)]
        [InlineData("toolStripButtonSensors_Click", "sensorsForm", "comboBoxHeaveBaud", "buttonApply", 0xA1)]
        public void AppliedValueComesBackFromTheUnit(string button, string form, string control, string apply, int id)
        {
            Form window = Open(button, form, control);
            Edit(window, control);
            string edited = Shown(window, control);
            var applyButton = Control<Button>(window, apply);
            // After the edit the test expects the apply button drawn in red, and back from red
            // once the write is through.
            Assert.Equal(System.Drawing.Color.Red, program.Ui(() => applyButton.ForeColor));

            sent.Clear();
            program.Click(applyButton);
            // The write carries 0x87 at byte 3 and the theory's block id at byte 4.
            Assert.True(Poll(() => sent.Any(f => f[3] == 0x87 && f[4] == id) && applyButton.ForeColor != System.Drawing.Color.Red));

            // Opened again, the window fetches the block anew: the unit kept the applied value.
            program.Ui(() => window.Hide());
            sent.Clear();
            Open(button, form, control);
            // The reopened window must have requested the block again, so the edited value it
            // shows comes from the unit and not from the window.
            Assert.Contains(sent, f => f[3] == Utility.Request && f[4] == id);
            Assert.Equal(edited, Shown(window, control));
            program.Ui(() => window.Hide());
        }

        /// <summary>
        /// On a PC whose culture writes a decimal comma, the unit's values (decimal point) are
        /// read as they are, and an applied fraction goes out with a point.
        /// </summary>
        [Fact]
        public void FractionalValueGoesOutWithADecimalPointOnACommaPc()
        {
            var comma = new System.Globalization.CultureInfo("de-DE");
            var before = program.Ui(() => Thread.CurrentThread.CurrentCulture);
            // The culture is switched for new threads and for the UI thread, which already exists
            // and so keeps its own culture until it is set.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = comma;
            program.Ui(() => Thread.CurrentThread.CurrentCulture = comma);
            try
            {
                Form window = Open("toolStripButtonES_Click", "esForm", "numericUpDownWaterTemp");
                decimal shown = program.Ui(() => Control<NumericUpDown>(window, "numericUpDownWaterTemp").Value);
                Assert.Equal(15.0m, shown);
                Edit(window, "numericUpDownWaterTemp");
                sent.Clear();
                program.Click(Control<Button>(window, "buttonApplyCommon"));
                Assert.True(Poll(() => sent.Any(f => f[3] == 0x87 && f[4] == 0x93)));
                string text = System.Text.Encoding.ASCII.GetString(sent.Last(f => f[3] == 0x87 && f[4] == 0x93));
                // One step up from 15.0 must go out as 15.1 on its own CRLF-ended line.
                Assert.Contains("\r\n15.1\r\n", text);
                program.Ui(() => window.Hide());
            }
            finally
            {
                // Null gives new threads the system culture again; the UI thread gets back the
                // culture saved before.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
                program.Ui(() => Thread.CurrentThread.CurrentCulture = before);
            }
        }

        /// <summary>
        /// A sounder block the window cannot read is noticed in a box, and the sounder data stays
        /// free for its other users while the box is open.
        /// </summary>
        [Fact]
        public void BadSounderBlockIsNoticedWithItsDataFree()
        {
            var es = (EchoSounderForm)Open("toolStripButtonES_Click", "esForm", "numericUpDownPingPerSec");
            // A common block whose only line is deep is handed to the window through the UI
            // thread's queue, because the box it opens is modal and a direct call would not
            // return.
            program.Parent.BeginInvoke((Action)(() => es.updateSettingsFromFileCommon(0x93, "deep\r\n")));
            Form box = null;
            Assert.True(ProgramFixture.WaitFor(() => (box = program.Ui(() => Application.OpenForms.Cast<Form>()
                .FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")))) != null));
            // Called from the test thread while the box is still open, and expected to return
            // true.
            try { Assert.True(es.setUpdateFlagCommon(false)); }
            finally { program.Ui(() => { box.Close(); es.Hide(); }); }
        }

        [Fact]
        public void DepthPickedInTheDepthDialogIsStored()
        {
            Form window = Open("toolStripButtonES_Click", "esForm", "numericUpDownMaxDepth");
            decimal before = program.Ui(() => Control<NumericUpDown>(window, "numericUpDownMaxDepth").Value);
            var edit = Control<Button>(window, "buttonDepthEdit");
            // The click is queued because the depth dialog is modal and a direct call would not
            // return until it closed.
            program.Parent.BeginInvoke((Action)(() => Private.Call(edit, "OnClick", EventArgs.Empty)));
            Form dialog = null;
            Assert.True(ProgramFixture.WaitFor(() => (dialog = program.Ui(() =>
                Application.OpenForms.OfType<depthOnlyEdit>().FirstOrDefault())) != null));
            program.Click(Control<Button>(dialog, "buttonUp"));
            // Two presses of buttonUp are expected to raise the maximum depth by 2, as checked
            // after reopening.
            program.Click(Control<Button>(dialog, "buttonUp"));
            sent.Clear();
            program.Click(Control<Button>(dialog, "buttonApply"));
            Assert.True(Poll(() => sent.Any(f => f[3] == 0x87 && f[4] == 0x93)));

            program.Ui(() => window.Hide());
            Open("toolStripButtonES_Click", "esForm", "numericUpDownMaxDepth");
            Assert.Equal(before + 2, program.Ui(() => Control<NumericUpDown>(window, "numericUpDownMaxDepth").Value));
            program.Ui(() => window.Hide());
        }

        [Fact]
        public void CancelDropsTheEdit()
        {
            Form window = Open("toolStripButtonGNSS_Click", "gpsForm", "numericUpDownMask");
            string before = Shown(window, "numericUpDownMask");
            Edit(window, "numericUpDownMask");
            program.Click(Control<Button>(window, "buttonCancel"));
            Assert.True(Poll(() => Control<Control>(window, "numericUpDownMask").Text == before));
            // No write at all among this test's frames, including those from connecting and
            // opening.
            Assert.DoesNotContain(sent, f => f[3] == 0x87);
            program.Ui(() => window.Hide());
        }

        [Fact]
        public void ApplyIsRefusedWhileTheUnitLogs()
        {
            var home = program.Get<MAIN>("mainParentForm");
            Form window = Open("toolStripButtonGNSS_Click", "gpsForm", "numericUpDownMask");
            // Setting cmd makes the next ticks send the logging command, and the poll waits until
            // the home screen reports LOGGING.
            home.cmd = Utility.LOGGING_START;
            try
            {
                Assert.True(Poll(() => ScreenData.loggingState == "LOGGING"));
                Edit(window, "numericUpDownMask");
                sent.Clear();
                // Apply is expected to open a box asking to stop logging; CloseBoxAfter queues the
                // click and closes the box.
                Assert.Contains("Stop logging", program.CloseBoxAfter(() => program.Click(Control<Button>(window, "buttonApply"))));
                // The condition holds at once, so this runs exactly one tick, which moves any
                // frame the program sent since into sent.
                Assert.True(Poll(() => true, 2));
                Assert.DoesNotContain(sent, f => f[3] == 0x87);
            }
            finally
            {
                home.cmd = Utility.LOGGING_STOP;
                Assert.True(Poll(() => ScreenData.loggingState == "STOP"));
                program.Ui(() => window.Hide());
            }
        }

        [Fact]
        public void OlderUnitIsAskedForTheOldIds()
        {
            // A second StandIn started with an older firmware argument; disposing it at the end
            // leaves the class's own one, which the next test's constructor links to again.
            using (var old = new StandIn("--firmware 3.1.0"))
            {
                sent.Clear();
                Connect(old.Port);
                var asked = sent.Where(f => f[3] == Utility.Request).Select(f => (int)f[4]).ToList();
                // The first nine requests, in this order, are the ids asked of the older firmware,
                // starting with ABOUT_FILE_ID.
                Assert.Equal(new[] { Utility.ABOUT_FILE_ID, 99, 33, 98, 2, 1, 19, 17, 18 }, asked.Take(9));
                Assert.Contains(Status.FILE_ID, asked);
                Assert.Equal("127.0.0.1", program.Get<GpsForm>("gpsForm").getGpsIpAddress());
                // The status button is expected to stay disabled for this firmware even though the
                // Status block is requested.
                Assert.False(program.Ui(() => program.Get<ToolStripButton>("toolStripButtonStatus").Enabled));
            }
        }

        [Fact]
        public void RawConsoleButtonFollowsTheGnssRawPort()
        {
            var raw = program.Get<ToolStripButton>("toolStripButtonRawConsole");
            Assert.True(program.Ui(() => raw.Enabled));

            // Eighteen switch lines, then five more, sent straight to the program as a CFGU reply.
            var lines = Enumerable.Repeat("OFF [OFF,ON]", 18).ToList();
            lines.AddRange(new[] { "127.0.0.1", "SN", "OFF [OFF,ON]", "1.0", "0" });
            program.Unit.Send(Topic.CFGU, string.Join("\r\n", lines) + "\r\n");
            Assert.True(Poll(() => !raw.Enabled));
        }

        [Fact]
        public void ViewerModeStopsPollingAndHidesTheSettingsWindows()
        {
            var timer = program.Get<System.Windows.Forms.Timer>("timerTick");
            Form window = Open("toolStripButtonGNSS_Click", "gpsForm", "numericUpDownMask");
            // The toggle is called twice, on and then off, the second time in finally so a failed
            // assert does not leave the program in viewer mode.
            program.Call("toolStripButtonViewerToggle_Click", null, EventArgs.Empty);
            try
            {
                Assert.False(program.Ui(() => timer.Enabled));
                Assert.False(program.Ui(() => window.Visible));
                Assert.False(program.Ui(() => program.Get<ToolStripButton>("toolStripButtonGNSS").Enabled));
                program.Unit.Clear();
                Thread.Sleep(1200);
                Assert.Null(program.Unit.Next(0));
            }
            finally
            {
                program.Call("toolStripButtonViewerToggle_Click", null, EventArgs.Empty);
            }
            // Leaving it, the timer polls again.
            Assert.True(program.Ui(() => program.Get<ToolStripButton>("toolStripButtonGNSS").Enabled));
            Assert.NotNull(program.Unit.Next(2000));
            // Left on, the timer would tick beside Poll's hand-run ticks in later tests, so it is
            // switched off again.
            program.Ui(() => timer.Enabled = false);
        }

        [Fact]
        public void LinkLossResetsEveryFormAndReconnectFetchesVersionFirst()
        {
            var gps = program.Get<GpsForm>("gpsForm");
            program.Unit.Detach();
            // With the unit silent, up to 30 ticks are run until the program marks the link down.
            Assert.True(Poll(() => !program.Get<bool>("connectedToEvlatec"), 30));
            Assert.False(gps.getUpdateFlag());
            Assert.False(program.Get<AboutForm>("aboutForm").getUpdateFlag());
            // Link loss is expected to clear every form's update flag and the GNSS address.
            Assert.Equal("", gps.getGpsIpAddress());

            // The unit answers again: everything is fetched anew, the version first.
            sent.Clear();
            program.Unit.Forward(unit.Port);
            Assert.True(Poll(() => program.Get<bool>("connectedToEvlatec") && gps.getUpdateFlag()));
            Assert.Equal(Utility.ABOUT_FILE_ID, sent.First(f => f[3] == Utility.Request)[4]);
            Assert.Equal("127.0.0.1", gps.getGpsIpAddress());
        }
    }
}
