/*
 * Checks the home screen MAIN and the connection dialog through the local peer that plays the
 * unit. Replies go out through the peer and are waited for until MAIN's labels show them; timer
 * passes are run by hand and each returns the frame it sent. Every test restores in finally what
 * it changed, because the tests share one running program.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class HomeTests
    {
        readonly ProgramFixture program;
        readonly MAIN home;
        public HomeTests(ProgramFixture program)
        {
            this.program = program;
            home = program.Get<MAIN>("mainParentForm");
        }

        string Shown(string label) { return program.Ui(() => ((Label)Private.Get(home, label)).Text); }

        /// <summary>A home-screen reply from the unit, waited for until MAIN shows it.</summary>
        void Reply(string logging, string time, string depthA = "")
        {
            // Eleven CRLF-ended lines with the logging state first, the time fourth and depth A
            // eighth; the wait checks only logging and time, so depth A is read afterwards.
            string[] lines = { logging, "ON", "RTK", time, "500000.00", "5800000.00", "DBT", depthA, "", "87%", "" };
            program.Unit.Send(Utility.HOME_SCREEN_REPLY, string.Join("\r\n", lines) + "\r\n");
            Assert.True(ProgramFixture.WaitFor(() => Shown("labelLogging") == logging && Shown("labelTime") == time));
        }

        /// <summary>One request pass of the timer (ticksSinceRequest at 9 makes the pass run without waiting
        /// for a reply); returns the frame it sent.</summary>
        byte[] Tick()
        {
            program.Unit.Clear();
            Private.Set(program.Parent, "ticksSinceRequest", 9);
            program.Call("timerTick_Tick", null, EventArgs.Empty);
            return program.Unit.Next();
        }

        [Fact]
        public void HomeScreenReplyShowsOnMain()
        {
            try
            {
                Reply("LOGGING", "12:00:01", "12.34");
                Assert.Equal("12.34", Shown("labelDepthA"));
                Assert.Equal("Depth A (DBT):", Shown("labelDepthACaption"));
                Assert.True(home.isRTOut);
            }
            finally { Reply("", ""); }
            Assert.False(home.isRTOut);
        }

        [Fact]
        public void LoggingCommandIsResentAfterNackAndClearedAfterAck()
        {
            Action<bool> setFlags = on =>
            {
                foreach (string f in new[] { "aboutForm", "displayForm", "sensorsForm", "rtoutForm", "rtcmForm", "gpsForm" })
                    Private.Call(program.Get<object>(f), "setUpdateFlag", on);
                var es = program.Get<EchoSounderForm>("esForm");
                es.setUpdateFlagCommon(on); es.setUpdateFlagHF(on); es.setUpdateFlagLF(on);
            };
            // The link state is saved here and set back in finally, so the ticks this test runs by
            // hand leave it as they found it.
            bool connected = program.Get<bool>("connectedToEvlatec");
            int disconnectCnt = program.Get<int>("disconnectCnt");
            program.Ui(() => setFlags(true));
            try
            {
                home.ack = home.nack = false;
                program.Click((Button)Private.Get(home, "buttonREC"));
                // A seven-byte frame: start, length 5, 0x55 where the peer reads a single-byte
                // length, the command, then 0xFF; only the first five bytes are compared.
                byte[] start = { 0x7F, 5, 0x55, Utility.LOGGING_START, 0xFF };
                Assert.Equal(start, Tick().Take(5));

                program.Unit.Send(Utility.Nack, "");
                Assert.True(ProgramFixture.WaitFor(() => home.nack));
                // After a nack the next pass sends a request instead, and the pass after that
                // sends the logging command again.
                Assert.Equal(Utility.Request, Tick()[3]);
                Assert.Equal(start, Tick().Take(5));

                program.Unit.Send(Utility.Ack, "");
                Assert.True(ProgramFixture.WaitFor(() => home.ack));
                Assert.Equal(Utility.Request, Tick()[3]);
                // After the ack the pass is a plain request and cmd is back at 0.
                Assert.Equal(0, home.cmd);
            }
            finally
            {
                home.cmd = 0;
                program.Ui(() => setFlags(false));
                Private.Set(program.Parent, "connectedToEvlatec", connected);
                Private.Set(program.Parent, "disconnectCnt", disconnectCnt);
            }
        }

        [Fact]
        public void ShutdownIsRefusedWhileLogging()
        {
            bool connected = program.Get<bool>("connectedToEvlatec");
            Private.Set(program.Parent, "connectedToEvlatec", true);
            try
            {
                Reply("PAUSE", "12:00:02");
                // offButton_MouseUp is queued on the UI thread because the box it opens is modal;
                // CloseBoxAfter closes that box and returns its caption and message.
                string box = program.CloseBoxAfter(() => Private.Call(program.Parent, "offButton_MouseUp", null, EventArgs.Empty));
                Assert.StartsWith("Error: Device is Logging", box);
                Assert.Equal(0, home.cmd);
            }
            finally
            {
                Private.Set(program.Parent, "connectedToEvlatec", connected);
                Reply("", "");
            }
        }

        [Fact]
        public void ConnectionDialogClosesOnlyOnAReadableAddress()
        {
            var saved = program.Get<connectionSetting>("conSettings");
            string ip = saved.networkIP;
            int port = saved.networkPort, echoPort = EchoForm.port;
            object result = null;
            // getConnection shows a modal dialog, so it is queued on the UI thread and its return
            // value is picked up later in result.
            program.Parent.BeginInvoke(new Action(() => result = Private.Call(program.Parent, "getConnection")));
            connection dialog = null;
            try
            {
                Assert.True(ProgramFixture.WaitFor(() => (dialog = program.Ui(() =>
                    Application.OpenForms.OfType<connection>().FirstOrDefault(f => f.Visible))) != null));
                // Fills both text boxes and presses OK on the UI thread; PerformClick works here
                // because the dialog is shown.
                Action<string, string> ok = (address, p) => program.Ui(() =>
                {
                    ((TextBox)Private.Get(dialog, "textBoxIP")).Text = address;
                    ((TextBox)Private.Get(dialog, "textBoxPort")).Text = p;
                    ((Button)Private.Get(dialog, "buttonOK")).PerformClick();
                });

                ok("no address", "5200");
                // Text that is no IP address, and a port of 70000 above the largest TCP port
                // 65535, each leave the dialog open with no result.
                Assert.Equal(DialogResult.None, program.Ui(() => dialog.DialogResult));
                ok("127.0.0.1", "70000");
                Assert.Equal(DialogResult.None, program.Ui(() => dialog.DialogResult));
                ok("127.0.0.1", "5200");
                Assert.True(ProgramFixture.WaitFor(() => result != null));
                Assert.Equal(true, result);
                Assert.Equal(5200, saved.networkPort);
                // The echo port is expected to be the network port plus one: 5200 gives 5201.
                Assert.Equal(5201, EchoForm.port);
            }
            finally
            {
                if (dialog != null)
                    program.Ui(() => dialog.Close());
                saved.networkIP = ip;
                saved.networkPort = port;
                EchoForm.port = echoPort;
            }
        }
    }
}
