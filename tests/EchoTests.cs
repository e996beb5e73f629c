/*
 * Feeds the two echo windows UDP datagrams in the unit's line layout and reads the result back
 * from each window's private ring. Each test starts a window's reader, proves it listens with a
 * fresh first line, then sends its own lines and waits until their index is the newest in the
 * ring. The class moves the static EchoForm.port to one free loopback port and puts it back in
 * Dispose, after hiding and stopping both windows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class EchoTests : IDisposable
    {
        readonly ProgramFixture program;
        readonly EchoForm hf, lf;
        /// <summary>
        /// Read before the constructor changes the static port, so Dispose can put back the value
        /// the program had.
        /// </summary>
        readonly int oldPort = EchoForm.port;
        /// <summary>One port for the class: a listener kept running between tests stays on it.</summary>
        static readonly int port = FreeUdpPort();
        static readonly byte[] samples = { 0, 40, 80, 120, 160, 200, 240, 255 };

        public EchoTests(ProgramFixture program)
        {
            this.program = program;
            hf = program.Get<EchoForm>("echoForm_hf");
            lf = program.Get<EchoForm>("echoForm_lf");
            EchoForm.port = port;
        }

        public void Dispose()
        {
            program.Ui(() => { hf.Hide(); hf.stop(); lf.Hide(); lf.stop(); });
            EchoForm.port = oldPort;
        }

        static int FreeUdpPort()
        {
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }

        static void Put(byte[] d, int at, long v, int n)
        {
            // Writes the low n bytes of v most significant first: for v = 1500 and n = 4 the
            // shifts 24, 16, 8 and 0 give 00 00 05 DC, and a heave of -20 in two bytes gives FF
            // EC.
            for (int i = 0; i < n; i++) d[at + i] = (byte)(v >> 8 * (n - 1 - i));
        }

        /// <summary>
        /// A line as the unit sends it: the 8-byte id, then big-endian fields at the "#CEE"
        /// offsets ("#MK3" has no tide correction at 46, so its last three fields come 4 earlier),
        /// Control 4 (heave given) unless told otherwise, one byte per sample.
        /// </summary>
        static byte[] Line(string id, int index, int depth, int endOfScale, int scaleWidth, int heave, int tide, byte control = 4)
        {
            // A #CEE line has 58 header bytes and any other id 54, and the eight samples follow,
            // so the datagrams are 66 and 62 bytes long.
            int size = id.StartsWith("#CEE") ? 58 : 54;
            var d = new byte[size + samples.Length];
            Encoding.ASCII.GetBytes(id).CopyTo(d, 0);
            Put(d, 14, depth, 4);
            Put(d, 22, endOfScale, 2);
            Put(d, 24, scaleWidth, 2);
            Put(d, 30, index, 4);
            d[38] = control;
            Put(d, 40, heave, 2);
            if (size == 58) Put(d, 46, tide, 4);
            Put(d, size - 8, samples.Length, 2);
            Put(d, size - 6, 1, 2);
            samples.CopyTo(d, size);
            return d;
        }

        static void Send(byte[] datagram)
        {
            using (var u = new UdpClient()) u.Send(datagram, datagram.Length, "127.0.0.1", port);
        }

        /// <summary>Index of the next first line that Start sends, one of its own each time.</summary>
        static int firstIndex = 8000;

        /// <summary>
        /// Starts the window's reader and sends a first line again until the window shows it, so
        /// the reader is known to listen before the test sends.
        /// </summary>
        void Start(EchoForm form)
        {
            program.Ui(() => form.start());
            // Indices from 8001 up never meet the 7000s the tests send, so a line left in the ring
            // by an earlier test cannot pass this wait.
            int index = ++firstIndex;
            byte[] first = form == hf ? Line("#CEE-1-M", index, 1500, 25, 20, 0, 0) : Line("#MK3-2-D", index, 1500, 250, 200, 0, 0);
            Assert.True(ProgramFixture.WaitFor(() =>
            {
                Send(first);
                return ProgramFixture.WaitFor(() => Newest(form).Item1.Index == index, 500);
            }));
        }

        int Count(EchoForm form) { return program.Ui(() => (int)Private.Get(form, "count_str")); }

        /// <summary>The window's newest line in its ring: header and data row.</summary>
        Tuple<EchogramHeader, byte[]> Newest(EchoForm form)
        {
            return program.Ui(() =>
            {
                var headers = (EchogramHeader[])Private.Get(form, "headers");
                var data = (byte[])Private.Get(form, "data");
                int width = (int)Private.Get(form, "data_width"), height = headers.Length;
                if (height == 0) return Tuple.Create(default(EchogramHeader), new byte[0]);
                // Count minus one, wrapped to the ring's height, is the slot of the newest line:
                // with 100 rows and a count of 101 it is (101 + 99) % 100 = 0.
                int i = ((int)Private.Get(form, "count_str") + height - 1) % height;
                // Rows are stored in the reverse order of the header slots, so slot i is the row
                // at width * (height - 1 - i); slot 0 of 100 is the last row, at width * 99.
                return Tuple.Create(headers[i], data.Skip(width * (height - 1 - i)).Take(width).ToArray());
            });
        }

        bool Arrives(EchoForm form, int index)
        {
            return ProgramFixture.WaitFor(() => Newest(form).Item1.Index == index, 2000);
        }

        [Fact]
        public void CeeLineReachesHfRingInCentimetresWithHeaveAndTide()
        {
            Start(hf);
            Send(Line("#CEE-1-M", 7001, 1500, 25, 20, 20, 30));

            Assert.True(Arrives(hf, 7001));
            var line = Newest(hf);
            Assert.Equal(1500, line.Item1.Depth);
            // The test expects the #CEE scale fields multiplied by 100, so 25 becomes 2500 and 20
            // becomes 2000, while depth stays 1500.
            Assert.Equal(2500, line.Item1.EndOfScale);
            Assert.Equal(2000, line.Item1.ScaleWidth);
            Assert.Equal(20, line.Item1.Heave);
            Assert.Equal(30, line.Item1.TideCorrection);
            // With Control 4 both heave and tide are taken off: 1500 - 20 - 30 = 1450.
            Assert.Equal(1450, line.Item1.DepthCorrected);
            Assert.Equal(samples, line.Item2);

            // Without Control 4 the heave field holds no heave, and only the tide corrects.
            Send(Line("#CEE-1-M", 7003, 1500, 25, 20, 20, 30, 0));
            Assert.True(Arrives(hf, 7003));
            // 1500 - 30 = 1470, the heave of 20 left out.
            Assert.Equal(1470, Newest(hf).Item1.DepthCorrected);
        }

        [Fact]
        public void Mk3LineReachesLfRingInCentimetresWithHeave()
        {
            Start(lf);
            Send(Line("#MK3-2-D", 7002, 1500, 250, 200, -20, 0));

            Assert.True(Arrives(lf, 7002));
            var line = Newest(lf);
            // The #MK3 scale fields are expected multiplied by 10 instead: 250 becomes 2500 and
            // 200 becomes 2000.
            Assert.Equal(2500, line.Item1.EndOfScale);
            Assert.Equal(2000, line.Item1.ScaleWidth);
            // A negative heave is taken off as well, raising the depth: 1500 - (-20) = 1520.
            Assert.Equal(1520, line.Item1.DepthCorrected);
            Assert.Equal(samples, line.Item2);

            Send(Line("#MK3-2-D", 7004, 1500, 250, 200, -20, 0, 0));
            Assert.True(Arrives(lf, 7004));
            Assert.Equal(1500, Newest(lf).Item1.DepthCorrected);
        }

        [Fact]
        public void DatagramShorterThanItsHeaderIsDropped()
        {
            Start(hf);
            Send(Line("#CEE-1-M", 7003, 1500, 25, 20, 0, 0));
            Assert.True(Arrives(hf, 7003));
            int before = Count(hf);

            // 57 bytes is one short of the 58-byte #CEE header.
            Send(Line("#CEE-1-M", 7004, 1500, 25, 20, 0, 0).Take(57).ToArray());
            Send(Line("#CEE-1-M", 7005, 1500, 25, 20, 0, 0));

            Assert.True(Arrives(hf, 7005));
            // Exactly one more line: 7005 arrived and the truncated 7004 added none.
            Assert.Equal(1, Count(hf) - before);
        }

        [Fact]
        public void StoppingLfLeavesHfListening()
        {
            Start(hf);
            Start(lf);
            program.Ui(() => { lf.Hide(); lf.stop(); });

            Send(Line("#CEE-1-M", 7006, 1500, 25, 20, 0, 0));
            Assert.True(Arrives(hf, 7006));
        }

        [Fact]
        public void StartRightAfterStopKeepsListening()
        {
            Start(hf);
            // Stop and start run in a single UI call with no pause between them, and the restarted
            // reader must then take two lines in a row.
            program.Ui(() => { hf.stop(); hf.start(); });

            Send(Line("#CEE-1-M", 7007, 1500, 25, 20, 0, 0));
            Assert.True(Arrives(hf, 7007));
            Send(Line("#CEE-1-M", 7008, 1500, 25, 20, 0, 0));
            Assert.True(Arrives(hf, 7008));
        }
    }
}
