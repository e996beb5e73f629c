using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class UtilityTests
    {
        readonly ProgramFixture program;
        public UtilityTests(ProgramFixture program) { this.program = program; }

        static string Lines(params string[] lines) { return string.Join("\r\n", lines) + "\r\n"; }

        [Fact]
        public void CrcIsCrc8OverCountBytesFromOffset()
        {
            byte[] buffer = Encoding.ASCII.GetBytes("x123456789y");
            Assert.Equal(0xF4, Utility.calculateCRC(buffer, 1, 9));
            Assert.Equal(0xF4, Utility.calculateCRC(buffer, 1, 9u));
            Assert.Equal(0, Utility.calculateCRC(buffer, 1, 0));
        }

        [Fact]
        public void VersionCompareIsNumericPerPart()
        {
            Assert.True(Utility.isVersionEqualOrHigher("3.10.0", "3.2.0"));
            Assert.True(Utility.isVersionEqualOrHigher("3.2.0", "3.2.0"));
            Assert.True(Utility.isVersionEqualOrHigher("3.2", "3.2.0"));
            Assert.True(Utility.isVersionEqualOrHigher("4.0.0", "3.2.1"));
            Assert.False(Utility.isVersionEqualOrHigher("3.1.14", "3.2.0"));
            Assert.False(Utility.isVersionEqualOrHigher("", "3.2.0"));
            Assert.False(Utility.isVersionEqualOrHigher(null, "3.2.0"));
            Assert.False(Utility.isVersionEqualOrHigher("3.x.0", "3.2.0"));
        }

        [Fact]
        public void BadCrcFrameIsNotTaken()
        {
            var gps = program.Get<GpsForm>("gpsForm");
            program.Ui(() => gps.setUpdateFlag(false));
            byte[] frame = UnitPeer.Frame(Topic.CFGU, Lines("ENABLE [ENABLE,DISABLE]"));
            frame[frame.Length - 2] ^= 0xFF;
            program.Unit.Send(frame);
            Assert.False(ProgramFixture.WaitFor(() => gps.getUpdateFlag(), 500));
            // Frames after it wait behind the bad one until the buffer runs over; a new link
            // starts clean.
            Private.Set(program.Parent, "dataToProcessPointer", 0);
        }

        [Fact]
        public void LinkRaisesReceivedBytesAndSendsRequestFrames()
        {
            var got = new List<byte>();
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
                Private.Set(program.Parent, "dataToProcessPointer", 0);
            }

            program.Unit.Clear();
            Utility.SendCommandToEvlatec(Utility.Request, AboutForm.file_id);
            byte[] frame = program.Unit.Next();
            Assert.Equal(new byte[] { 0x7F, 5, 0x55, Utility.Request, AboutForm.file_id }, frame.Take(5));
            Assert.Equal(Utility.calculateCRC(frame, 1, 4), frame[5]);
            Assert.Equal(0x7E, frame[6]);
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
