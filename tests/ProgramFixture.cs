using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUALABEX.Tests
{
    /// <summary>
    /// The program as Program.Main builds it: one main_parent on its own UI thread with a running
    /// message loop, its Utility link connected to a local TCP peer that plays the unit.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public main_parent Parent;
        public readonly UnitPeer Unit = new UnitPeer();

        public ProgramFixture()
        {
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                Parent = new main_parent();
                // Shown as Program.Main shows it, without the connection dialog of its first
                // activation: the tests link it themselves.
                Private.Set(Parent, "connectionUpdated", true);
                Parent.Show();
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            Unit.Attach();
        }

        /// <summary>Runs on the UI thread, as the program's own events do.</summary>
        public T Ui<T>(Func<T> f) { return (T)Parent.Invoke(f); }
        public void Ui(Action a) { Parent.Invoke(a); }

        /// <summary>A private field of main_parent, such as one of its child forms.</summary>
        public T Get<T>(string field) { return (T)Private.Get(Parent, field); }

        /// <summary>A private method of main_parent, called on the UI thread.</summary>
        public object Call(string method, params object[] args)
        {
            return Ui(() => Private.Call(Parent, method, args));
        }

        /// <summary>
        /// Raises a button's Click as a click does, on the UI thread; PerformClick would do
        /// nothing in a window that is not shown.
        /// </summary>
        public void Click(Button button) { Ui(() => Private.Call(button, "OnClick", EventArgs.Empty)); }

        /// <summary>
        /// Runs an action that opens a modal message box from the UI thread's queue, closes the
        /// box, and returns its caption and message.
        /// </summary>
        public string CloseBoxAfter(Action action)
        {
            Parent.BeginInvoke(action);
            Form box = null;
            Assert.True(WaitFor(() => (box = Ui(() => Application.OpenForms.Cast<Form>()
                .FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")))) != null));
            Ui(() => box.Close());
            return box.Text + "\n" + Private.Get(box, "msgbox_text");
        }

        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            Ui(() => Application.ExitThread());
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }

    public static class Private
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Get(object o, string field) { return o.GetType().GetField(field, All).GetValue(o); }
        public static void Set(object o, string field, object value) { o.GetType().GetField(field, All).SetValue(o, value); }
        public static object Call(object o, string method, params object[] args)
        {
            try { return o.GetType().GetMethod(method, All).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    /// <summary>
    /// A local TCP peer in the unit's place: frames from the program are collected as they
    /// arrive, frames in the unit's layout are sent back.
    /// </summary>
    public sealed class UnitPeer
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        NetworkStream stream;
        public readonly BlockingCollection<byte[]> Received = new BlockingCollection<byte[]>();
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public UnitPeer() { listener.Start(); }

        /// <summary>Points the program's link at this peer and takes its connection.</summary>
        public void Attach()
        {
            Utility.updateTcpSettings("127.0.0.1", Port);
            stream = listener.AcceptTcpClient().GetStream();
            var reader = new Thread(ReadFrames);
            reader.IsBackground = true;
            reader.Start();
            ProgramFixture.WaitFor(() => Utility.isReadyToSend());
        }

        void ReadFrames()
        {
            var head = new byte[3];
            try
            {
                while (true)
                {
                    ReadAll(head, 0, 3);
                    int length = head[2] == 0x55 ? head[1] : head[1] | head[2] << 8;
                    var frame = new byte[length + 2];
                    Array.Copy(head, frame, 3);
                    ReadAll(frame, 3, frame.Length - 3);
                    Received.Add(frame);
                    lock (this)
                    {
                        try { if (unit != null) unit.Write(frame, 0, frame.Length); }
                        catch (Exception) { unit = null; }
                    }
                }
            }
            catch (Exception) { }
        }

        void ReadAll(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n = stream.Read(buf, offset, count);
                if (n <= 0) throw new System.IO.EndOfStreamException();
                offset += n;
                count -= n;
            }
        }

        NetworkStream unit;

        /// <summary>
        /// Hands the program's frames on to a device stand-in listening on port, and its answers
        /// back, until Detach; the frames are still collected in Received.
        /// </summary>
        public void Forward(int port)
        {
            var to = new TcpClient("127.0.0.1", port).GetStream();
            lock (this) unit = to;
            var back = new Thread(() =>
            {
                var buf = new byte[2048];
                int n;
                try
                {
                    while ((n = to.Read(buf, 0, buf.Length)) > 0)
                        lock (this) if (unit == to) stream.Write(buf, 0, n);
                }
                catch (Exception) { }
            });
            back.IsBackground = true;
            back.Start();
        }

        /// <summary>Stops handing frames on: the unit falls silent.</summary>
        public void Detach()
        {
            lock (this)
            {
                if (unit != null) unit.Close();
                unit = null;
            }
        }

        /// <summary>Drops what the program sent so far.</summary>
        public void Clear() { byte[] f; while (Received.TryTake(out f)) { } }

        /// <summary>The next frame from the program, or null after ms.</summary>
        public byte[] Next(int ms = 5000) { byte[] f; return Received.TryTake(out f, ms) ? f : null; }

        /// <summary>
        /// A frame as the unit sends it: 0x7F, length (byte 2 0xAA, or two bytes little-endian
        /// from 256 on), 0x87, id, payload, CRC over bytes 1 to length - 1, 0x7E.
        /// </summary>
        public static byte[] Frame(byte id, string text)
        {
            byte[] payload = Encoding.GetEncoding(28591).GetBytes(text);
            int length = payload.Length + 5;
            var frame = new byte[length + 2];
            frame[0] = Utility.FRAME_START;
            frame[1] = (byte)length;
            frame[2] = length < 256 ? (byte)0xAA : (byte)(length >> 8);
            frame[3] = 0x87;
            frame[4] = id;
            payload.CopyTo(frame, 5);
            frame[length] = Utility.calculateCRC(frame, 1, length - 1);
            frame[length + 1] = Utility.FRAME_END;
            return frame;
        }

        public void Send(byte[] frame) { stream.Write(frame, 0, frame.Length); }
        public void Send(byte id, string text) { Send(Frame(id, text)); }
    }
}
