/*
 * Tests for the shared frame helpers: the CRC over a byte range, the part-by-part version
 * comparison, how long settings frames are built, and how the running program's link handles
 * incoming bytes, bad frames, requests and acknowledgements. Every test shares one ProgramFixture
 * and its unit peer, so each test that changes shared state (the GPS form's update flag, the byte
 * event handlers) puts it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so they can share the fixture's
    /// program and unit peer.
    /// </summary>
    [Collection("Program")]
    public class UtilityTests
    {
        readonly ProgramFixture program;
        public UtilityTests(ProgramFixture program) { this.program = program; }

        /// <summary>
        /// Each line ends with CRLF, the last one too.
        /// </summary>
        static string Lines(params string[] lines) { return string.Join("\r\n", lines) + "\r\n"; }

        [Fact]
        public void CrcIsCrc8OverCountBytesFromOffset()
        {
            byte[] buffer = Encoding.ASCII.GetBytes("x123456789y");
            // Offset 1 and count 9 cover only the digits, leaving out the x and the y.
            Assert.Equal(0xF4, Utility.calculateCRC(buffer, 1, 9));
            Assert.Equal(0xF4, Utility.calculateCRC(buffer, 1, 9u));
            // A count of zero gives 0.
            Assert.Equal(0, Utility.calculateCRC(buffer, 1, 0));
        }

        [Fact]
        public void VersionCompareIsNumericPerPart()
        {
            // The parts are compared as numbers: 10 is greater than 2, although "3.10.0" sorts
            // before "3.2.0" as a string.
            Assert.True(Utility.isVersionEqualOrHigher("3.10.0", "3.2.0"));
            Assert.True(Utility.isVersionEqualOrHigher("3.2.0", "3.2.0"));
            // A missing third part still counts as equal.
            Assert.True(Utility.isVersionEqualOrHigher("3.2", "3.2.0"));
            Assert.True(Utility.isVersionEqualOrHigher("4.0.0", "3.2.1"));
            Assert.False(Utility.isVersionEqualOrHigher("3.1.14", "3.2.0"));
            // Empty, null or non-numeric input gives false.
            Assert.False(Utility.isVersionEqualOrHigher("", "3.2.0"));
            Assert.False(Utility.isVersionEqualOrHigher(null, "3.2.0"));
            Assert.False(Utility.isVersionEqualOrHigher("3.x.0", "3.2.0"));
        }

        /// <summary>
        /// A settings block whose text is over 250 characters, here through a long serial number,
        /// goes out with the 16-bit length and a CRC over the whole frame.
        /// </summary>
        [Fact]
        public void LongSettingsFrameCarriesItsWholeLengthAndCrc()
        {
            // The serial is 253 characters, which alone puts the block's text over 250.
            string serial = "SN-" + new string('0', 250);
            var errors = new List<string>();
            var gps = new GpsData();
            gps.updateValues(Topic.CFGU, Lines("ENABLE [DISABLE,ENABLE]", "INTERNAL [INTERNAL,EXTERNAL]", "GPS [GPS]",
                "1HZ [OFF,1HZ]", "1HZ [OFF,1HZ]", "1HZ [OFF,1HZ]", "OFF [OFF,1HZ]", "OFF [OFF,1HZ]", "OFF [OFF,1HZ]",
                "OFF [OFF,1HZ]", "OFF [OFF,1HZ]", "ON [OFF,ON]", "OFF [OFF,ON]", "OFF [OFF,ON]", "115200 [9600,115200]",
                "115200 [9600,115200]", "10 [0,45,1,°]", "2.00 [0,100,0.01,m]", "127.0.0.1", serial), errors);
            var rtcm = new RtcmData();
            rtcm.updateValues(0x82, Lines("NONE [NONE,EXTERNAL]", "V3 [V2,V3]", "NONE", "NONE", "38400 [9600,38400]", serial), errors);

            // The GPS frame and the RTCM frame both go through the same checks.
            foreach (Func<byte[], int> make in new Func<byte[], int>[] { f => gps.makeFrame(ref f), f => rtcm.makeFrame(ref f) })
            {
                var frame = new byte[1100];
                int size = make(frame);
                // The length is 16-bit little-endian. For example, a size of 300 gives a length of
                // 298, with the CRC at 298 taken over bytes 1 to 297 and the end marker at 299.
                int length = frame[1] | frame[2] << 8;
                Assert.True(size > 260);
                Assert.Equal(size - 2, length);
                Assert.Equal(Utility.calculateCRC(frame, 1, length - 1), frame[length]);
                Assert.Equal(Utility.FRAME_END, frame[length + 1]);
            }
        }

        [Fact]
        public void BadCrcFrameIsNotTaken()
        {
            var gps = program.Get<GpsForm>("gpsForm");
            // Clearing the flag first keeps a true value left by an earlier test from passing the
            // check.
            program.Ui(() => gps.setUpdateFlag(false));
            byte[] frame = UnitPeer.Frame(Topic.CFGU, Lines("ENABLE [ENABLE,DISABLE]"));
            // Flipping the byte before the last spoils the CRC.
            frame[frame.Length - 2] ^= 0xFF;
            program.Unit.Send(frame);
            // Over 500 ms the flag must stay false.
            Assert.False(ProgramFixture.WaitFor(() => gps.getUpdateFlag(), 500));

            // The bad frame is dropped, so the good frame after it is taken.
            frame[frame.Length - 2] ^= 0xFF;
            program.Unit.Send(frame);
            Assert.True(ProgramFixture.WaitFor(() => gps.getUpdateFlag()));
            // The flag is reset for later tests.
            program.Ui(() => gps.setUpdateFlag(false));
        }

        [Fact]
        public void LinkRaisesReceivedBytesAndSendsRequestFrames()
        {
            var got = new List<byte>();
            // The event may be raised on another thread, so the list is locked both here and where
            // it is read.
            Utility.tcpReceivedByteEvent handler = (data, len) => { lock (got) got.AddRange(data.Take(len)); };
            Utility.ontcpReceivedByteEvent += handler;
            try
            {
                program.Unit.Send(new byte[] { 1, 2, 3 });
                Assert.True(ProgramFixture.WaitFor(() => { lock (got) return got.Count == 3; }));
            }
            finally
            {
                Utility.ontcpReceivedByteEvent -= handler;
                // The parent's dataToProcessPointer is set back to 0 after the raw bytes.
                Private.Set(program.Parent, "dataToProcessPointer", 0);
            }

            // Earlier output is cleared, so Next returns the request frame.
            program.Unit.Clear();
            Utility.SendCommandToEvlatec(Utility.Request, AboutForm.file_id);
            byte[] frame = program.Unit.Next();
            Assert.Equal(new byte[] { 0x7F, 5, 0x55, Utility.Request, AboutForm.file_id }, frame.Take(5));
            Assert.Equal(Utility.calculateCRC(frame, 1, 4), frame[5]);
            Assert.Equal(0x7E, frame[6]);
            // After a request the link is not ready to send until the Ack at 165 comes back.
            Assert.False(Utility.isReadyToSend());

            // The status text of the link reaches the status bar on the next tick.
            program.Call("timerTick_Tick", null, EventArgs.Empty);
            var label = program.Get<ToolStripStatusLabel>("toolStripStatusLabelMessage");
            Assert.StartsWith("Connected to 127.0.0.1", program.Ui(() => label.Text));
            program.Unit.Send(UnitPeer.Frame(Utility.Ack, ""));
            Assert.True(ProgramFixture.WaitFor(() => Utility.isReadyToSend()));
        }
    }
}
