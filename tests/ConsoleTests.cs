/*
 * Drives the position console with UDP datagrams and the raw console with a TCP stream, and checks
 * what each one shows and writes to file. Every test instance picks its own free UDP port and
 * keeps a sender and a list of temp files. Dispose stops both readers and deletes those files.
 * Position tests open the console through OpenPos, start recording with the private startRecording
 * and end it through the toolbar click handlers. The raw test plays the remote end itself with a
 * TcpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class ConsoleTests : IDisposable
    {
        readonly ProgramFixture program;
        readonly ConsolePosForm cons;
        readonly ConsoleRawForm raw;
        readonly int posPort = FreeUdpPort();
        readonly UdpClient sender = new UdpClient();
        readonly List<string> files = new List<string>();

        public ConsoleTests(ProgramFixture program)
        {
            this.program = program;
            cons = program.Get<ConsolePosForm>("consForm");
            raw = program.Get<ConsoleRawForm>("consRawForm");
        }

        static int FreeUdpPort()
        {
            // Binding to port 0 lets the OS choose a free port; the client is disposed at once so
            // that cons.init can bind that port.
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            }
        }

        string TempFile()
        {
            string path = Path.GetTempFileName();
            files.Add(path);
            return path;
        }

        static byte[] Read(string path)
        {
            // FileShare.ReadWrite lets the read open a file that another handle still has open for
            // writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var ms = new MemoryStream();
                fs.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// As the POS button does: init with the port, then show; a first text is sent again until
        /// the console shows it, so the reader is known to listen before the test sends.
        /// </summary>
        void OpenPos()
        {
            program.Ui(() => { cons.init(posPort); cons.Show(); });
            // A Guid makes the text unique, so Contains cannot match text left in the box by an
            // earlier test.
            string first = "$GPGGA,first," + Guid.NewGuid() + "\r\n";
            // WaitFor calls Shows again and again, and each call sends the text anew and waits 500
            // ms. This makes up for datagrams sent before the reader is bound.
            Assert.True(ProgramFixture.WaitFor(() => Shows(first, 500)));
        }

        string PosText()
        {
            return program.Ui(() => ((TextBox)Private.Get(cons, "textBoxPos")).Text);
        }

        /// <summary>Sends one datagram and waits up to ms until the console shows it.</summary>
        bool Shows(string text, int ms)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            sender.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, posPort));
            return ProgramFixture.WaitFor(() => PosText().Contains(text), ms);
        }

        void SendPos(string text)
        {
            Assert.True(Shows(text, 5000));
        }

        void PosClick(string handler)
        {
            program.Ui(() => Private.Call(cons, handler, null, EventArgs.Empty));
        }

        [Fact]
        public void PositionTextIsShownAndRecordedWhileRecording()
        {
            OpenPos();
            string before = "$GPGGA,before," + Guid.NewGuid() + "\r\n";
            string recorded = "$GPGGA,recorded," + Guid.NewGuid() + "\r\n";
            string path = TempFile();
            // Sent and shown before recording starts, so it must not reach the file.
            SendPos(before);

            program.Ui(() => Private.Call(cons, "startRecording", path));
            SendPos(recorded);
            // The size label counts only the recorded text: a 16-character prefix, a 36-character
            // Guid and CRLF give "54 bytes".
            long len = recorded.Length;
            Assert.True(ProgramFixture.WaitFor(() => program.Ui(() =>
                ((ToolStripStatusLabel)Private.Get(cons, "toolStripStatusLabelSize")).Text) == len + " bytes"));
            PosClick("toolStripButtonStop_Click");

            Assert.Equal(recorded, File.ReadAllText(path));
        }

        [Fact]
        public void PausedTextIsShownButNotRecorded()
        {
            OpenPos();
            string path = TempFile();
            SendPos("$GPRMC,first," + Guid.NewGuid() + "\r\n");
            program.Ui(() => Private.Call(cons, "startRecording", path));

            // The first click pauses and the second resumes, so only the resumed text should be
            // written.
            PosClick("toolStripButtonPause_Click");
            SendPos("$GPRMC,paused," + Guid.NewGuid() + "\r\n");
            PosClick("toolStripButtonPause_Click");
            string resumed = "$GPRMC,resumed," + Guid.NewGuid() + "\r\n";
            SendPos(resumed);
            PosClick("toolStripButtonStop_Click");

            Assert.Equal(resumed, File.ReadAllText(path));
        }

        /// <summary>
        /// Saving ends when the RAW button hides the console (hide, then stop, as main_parent does)
        /// or when the window is closed as a user closes it; what comes afterwards is not saved.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RawConsoleSavesTheStreamUntilHiddenOrClosed(bool close)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string path = TempFile();
            // A fixed seed gives the same 3000 bytes on every run.
            byte[] data = new byte[3000];
            new Random(7).NextBytes(data);
            try
            {
                program.Ui(() => { raw.Show(); Private.Call(raw, "startSaving", path, "127.0.0.1", port); });
                // Pending turns true once the raw console's connect reaches the listener.
                Assert.True(ProgramFixture.WaitFor(() => listener.Pending()));
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    peer.GetStream().Write(data, 0, data.Length);
                    Assert.True(ProgramFixture.WaitFor(() => program.Ui(() =>
                        ((Label)Private.Get(raw, "labelSize")).Text) == data.Length + " bytes"));
                    Assert.Equal("Connected", program.Ui(() => ((Label)Private.Get(raw, "labelStatus")).Text));
                    // close picks between Close, as a user would do it, and Hide followed by stop.
                    program.Ui(() => { if (close) raw.Close(); else { raw.Hide(); raw.stop(); } });
                    Assert.True(ProgramFixture.WaitFor(() => ThreadRawReader.Stopped, 7000));
                    Assert.False(program.Ui(() => raw.Visible));
                    // Writing after the stop may fail with IOException once the other end has
                    // closed; either way these bytes must not be saved.
                    try { peer.GetStream().Write(data, 0, data.Length); } catch (IOException) { }
                    // Gives the reader time to write any bytes that arrived, so the compare below
                    // would see them.
                    Thread.Sleep(300);
                }
                // The file must hold exactly the first 3000 bytes.
                Assert.Equal(data, Read(path));
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Stops the position reader and wakes it with a datagram so that it ends at once, rather
        /// than after its 5 s receive timeout.
        /// </summary>
        public void Dispose()
        {
            program.Ui(() => { cons.CleanUp(); cons.Hide(); raw.CleanUp(); raw.Hide(); });
            byte[] poke = Encoding.ASCII.GetBytes("\r\n");
            // The datagram is sent at every check until ThreadPosReader.Stopped. The result is not
            // asserted, so a reader that stays up does not fail Dispose.
            ProgramFixture.WaitFor(() =>
            {
                sender.Send(poke, poke.Length, new IPEndPoint(IPAddress.Loopback, posPort));
                return ThreadPosReader.Stopped;
            });
            sender.Close();
            foreach (string f in files)
            {
                File.Delete(f);
            }
        }
    }
}
