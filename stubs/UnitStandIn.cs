// UnitStandIn: a plain stand-in for the survey unit, the device the program talks to, for trying
// and testing the program by hand. It is not the unit's firmware and rebuilds nothing of it: it
// answers the program's frames from the text files in data/ and sends made-up echogram, position
// and raw GNSS data, so that every job of the program can run against it on one machine.
//
//   mono UnitStandIn.exe [port] [--firmware X.Y.Z]
//
// port (default 5000): TCP command port on 127.0.0.1. Echogram datagrams go by UDP to
// 127.0.0.1:port+1, NMEA position datagrams by UDP to 127.0.0.1:port, and the raw GNSS stream is
// served on TCP 127.0.0.1:port+2 (written into the GNSS block's raw-port line at start, as the
// command port is written into the RT out block's port line).
// --firmware: the firmware version in the about block (data/about.txt says 3.2.0). Below 3.2.0
// the "[...]" lists and ranges are left out of every block, as older units send plain values.
//
// Frames, ids and CRC come from src/Utility.cs, compiled in, so they stay shared with the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QUALABEX.StandIn
{
    /// <summary>
    /// The stand-in unit: settings blocks in memory, logging state, and the threads that serve the
    /// command link, the echogram, the position text and the raw GNSS stream.
    /// </summary>
    static class UnitStandIn
    {
        #region variables
        private const byte WRITE = 0x87;
        private const int MAX_FRAME = 4096;
        private static readonly Encoding latin1 = Encoding.GetEncoding(28591);
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        private static readonly DateTime started = DateTime.Now;
        private static readonly object stateLock = new object();

        /// <summary>
        /// Data file per block id; the new id (old | 0x80) is looked up by its old id.
        /// </summary>
        private static readonly Dictionary<int, string> blockFiles = new Dictionary<int, string>
        {
            { Utility.ABOUT_FILE_ID, "about" }, { Topic.CFG, "gnss" }, { 0x02, "rtcm" },
            { 0x11, "es_hf" }, { 0x12, "es_lf" }, { 0x13, "es_common" }, { 0x21, "sensors" },
            { 0x62, "rtout" }, { 0x63, "display" }, { Utility.STATUS_FILE_ID, "status" },
        };
        private static readonly Dictionary<string, string[]> blocks = new Dictionary<string, string[]>();
        private static string loggingState = "STOP";
        private static bool plainValues;
        #endregion

        #region Main
        static int Main(string[] args)
        {
            int port = 5000;
            string firmware = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--firmware" && i + 1 < args.Length)
                    firmware = args[++i];
                else if (!int.TryParse(args[i], out port))
                {
                    Console.WriteLine("usage: UnitStandIn.exe [port] [--firmware X.Y.Z]");
                    return 2;
                }
            }

            string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (string name in blockFiles.Values)
                blocks[name] = lines(File.ReadAllText(Path.Combine(dataDir, name + ".txt"), Encoding.UTF8));
            if (firmware != null)
                blocks["about"][0] = firmware;
            firmware = blocks["about"][0];
            plainValues = !Utility.isVersionEqualOrHigher(firmware, "3.2.0");
            blocks["rtout"][4] = port.ToString(inv);
            blocks["gnss"][22] = (port + 2).ToString(inv);
            int rawPort = int.Parse(blocks["gnss"][22], inv);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var raw = new TcpListener(IPAddress.Loopback, rawPort);
            raw.Start();
            startThread(() => acceptLoop(raw, serveRaw));
            startThread(() => echogramLoop(port + 1));
            startThread(() => positionLoop(port));
            Console.WriteLine("Stand-in unit, firmware {0}: commands TCP 127.0.0.1:{1}, echogram UDP {2}, " +
                "position UDP {1}, raw GNSS TCP {3}", firmware, port, port + 1, rawPort);
            acceptLoop(listener, serveCommands);
            return 0;
        }

        private static void startThread(ThreadStart run)
        {
            new Thread(run) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Accepts clients for ever, each served on its own thread, so a dropped program can
        /// connect again.
        /// </summary>
        private static void acceptLoop(TcpListener listener, Action<TcpClient> serve)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                startThread(() =>
                {
                    try { using (client) serve(client); }
                    catch (Exception e) { Console.WriteLine("client dropped: " + e.Message); }
                });
            }
        }
        #endregion

        #region command link
        /// <summary>
        /// Reads the program's frames and answers each with one frame, written in one piece. A
        /// partial frame that stays incomplete for a second is answered with Nack and dropped.
        /// </summary>
        private static void serveCommands(TcpClient client)
        {
            Console.WriteLine("program connected");
            NetworkStream stream = client.GetStream();
            var buf = new List<byte>();
            var chunk = new byte[MAX_FRAME];
            while (true)
            {
                if (buf.Count > 0 && !client.Client.Poll(1000000, SelectMode.SelectRead))
                {
                    send(stream, frame(Utility.Nack, ""));
                    buf.Clear();
                    continue;
                }
                int n = stream.Read(chunk, 0, chunk.Length);
                if (n <= 0)
                {
                    Console.WriteLine("program disconnected");
                    return;
                }
                buf.AddRange(chunk.Take(n));
                while (buf.Count >= 3)
                {
                    int start = buf.IndexOf(Utility.FRAME_START);
                    buf.RemoveRange(0, start < 0 ? buf.Count : start);
                    if (buf.Count < 3)
                        break;
                    // Byte 2 is 0x55 after a one-byte length, else the high byte of a two-byte one.
                    int length = buf[2] == 0x55 ? buf[1] : buf[2] < 0x55 ? buf[1] | buf[2] << 8 : -1;
                    if (length < 5 || length + 2 > MAX_FRAME)
                    {
                        send(stream, frame(Utility.Nack, ""));
                        buf.Clear();
                        break;
                    }
                    if (buf.Count < length + 2)
                        break;
                    byte[] f = buf.GetRange(0, length + 2).ToArray();
                    buf.RemoveRange(0, length + 2);
                    send(stream, answer(f, length));
                    if (shuttingDown)
                    {
                        Console.WriteLine("shutdown");
                        client.Close();
                        Environment.Exit(0);
                    }
                }
            }
        }

        /// <summary>
        /// The reply to one whole frame: a request gets its block, a settings write and a command
        /// get Ack, and anything malformed or unknown gets Nack.
        /// </summary>
        private static byte[] answer(byte[] f, int length)
        {
            byte nack = Utility.Nack;
            if (f[length] != Utility.calculateCRC(f, 1, length - 1) || f[length + 1] != Utility.FRAME_END)
                return frame(nack, "");

            byte op = f[3], id = f[4];
            if (op == Utility.Request && length == 5)
            {
                string text = requestedText(id);
                return text == null ? frame(nack, "") : frame(id, text);
            }
            if (op == WRITE)
            {
                bool stored = store(id, latin1.GetString(f, 5, length - 5));
                Console.WriteLine("settings 0x{0:X2}: {1}", id, stored ? "stored" : "refused");
                return frame(stored ? Utility.Ack : nack, "");
            }
            if (length == 5 && id == 0xFF && command(op))
                return frame(Utility.Ack, "");
            return frame(nack, "");
        }

        /// <summary>
        /// 0x7F, length (byte 2 0xAA, or the high byte from 256 on), 0x87, id, payload, CRC over
        /// bytes 1 to length - 1, 0x7E; an Ack or Nack is sent as the id of an empty frame.
        /// </summary>
        private static byte[] frame(byte id, string text)
        {
            byte[] payload = latin1.GetBytes(text);
            int length = payload.Length + 5;
            var f = new byte[length + 2];
            f[0] = Utility.FRAME_START;
            f[1] = (byte)length;
            f[2] = length < 256 ? (byte)0xAA : (byte)(length >> 8);
            f[3] = WRITE;
            f[4] = id;
            payload.CopyTo(f, 5);
            f[length] = Utility.calculateCRC(f, 1, length - 1);
            f[length + 1] = Utility.FRAME_END;
            return f;
        }

        private static void send(NetworkStream stream, byte[] f)
        {
            stream.Write(f, 0, f.Length);
        }
        #endregion

        #region blocks
        /// <summary>
        /// Lines without the trailing empty ones; CR and LF endings both read.
        /// </summary>
        private static string[] lines(string text)
        {
            return text.Replace("\r", "").TrimEnd('\n').Split('\n');
        }

        /// <summary>
        /// One value a line, CRLF, ending with CRLF, since the program's parsers never read the
        /// part after the last line break.
        /// </summary>
        private static string wire(IEnumerable<string> values)
        {
            return string.Join("\r\n", values) + "\r\n";
        }

        private static string blockName(byte id)
        {
            string name;
            return blockFiles.TryGetValue(id & 0x7F, out name) ? name : null;
        }

        private static string requestedText(byte id)
        {
            if (id == Utility.HOME_SCREEN_REPLY)
                return wire(homeScreen());
            if (id == Status.FILE_ID)
                return wire(oldScreen());
            if (id == Utility.STATUS_FILE_ID)
                return wire(diagnostics());
            string name = blockName(id);
            if (name == null)
                return null;
            lock (stateLock)
            {
                // Old units send plain values: the text before " [".
                return wire(blocks[name].Select(l => plainValues && l.Contains('[') ? l.Substring(0, l.IndexOf('[')).Trim() : l));
            }
        }

        /// <summary>
        /// Stores the values of a settings write as the block's new text. The program writes back
        /// values only, so each stored line keeps its "[...]" list or range after the new value,
        /// and an empty value (the display block's unused lines) keeps the stored line.
        /// </summary>
        private static bool store(byte id, string payload)
        {
            string name = blockName(id);
            if (name == null || name == "about" || name == "status" || payload.Length == 0)
                return false;
            string[] values = lines(payload);
            lock (stateLock)
            {
                string[] old = blocks[name];
                var now = new List<string>();
                for (int i = 0; i < Math.Max(old.Length, values.Length); i++)
                {
                    string oldLine = i < old.Length ? old[i] : "";
                    if (i >= values.Length || values[i].Length == 0)
                        now.Add(oldLine);
                    else if (oldLine.Contains('['))
                        now.Add(values[i] + " " + oldLine.Substring(oldLine.IndexOf('[')));
                    else
                        now.Add(values[i]);
                }
                blocks[name] = now.ToArray();
            }
            return true;
        }
        #endregion

        #region commands and screens
        private static volatile bool shuttingDown;

        /// <summary>
        /// Logging: START from STOP or PAUSE to LOGGING, PAUSE from LOGGING to PAUSE, STOP to STOP;
        /// SHUTDOWN exits after its Ack. False for an unknown command.
        /// </summary>
        private static bool command(byte cmd)
        {
            lock (stateLock)
            {
                if (cmd == Utility.LOGGING_START && loggingState != "LOGGING")
                    loggingState = "LOGGING";
                else if (cmd == Utility.LOGGING_PAUSE && loggingState == "LOGGING")
                    loggingState = "PAUSE";
                else if (cmd == Utility.LOGGING_STOP)
                    loggingState = "STOP";
                else if (cmd == Utility.SHUTDOWN)
                    shuttingDown = true;
                else if (cmd != Utility.LOGGING_START && cmd != Utility.LOGGING_PAUSE)
                    return false;
                Console.WriteLine("command 0x{0:X2}: logging {1}", cmd, loggingState);
                return true;
            }
        }

        private static double seconds { get { return (DateTime.Now - started).TotalSeconds; } }

        /// <summary>
        /// The boat drifts east-north-east at about 0.6 m/s, weaving a little; in metres.
        /// </summary>
        private static void drift(out double east, out double north)
        {
            double t = seconds;
            east = 0.5 * t + 3 * Math.Sin(t / 30);
            north = 0.3 * t + 2 * Math.Cos(t / 40);
        }

        /// <summary>
        /// HF depth in metres, slowly between 10.5 and 13.5; LF reads a little deeper.
        /// </summary>
        private static double depth { get { return 12.0 + 1.5 * Math.Sin(2 * Math.PI * seconds / 120); } }

        private static string f2(double v) { return v.ToString("F2", inv); }

        private static string battery { get { return Math.Max(20, 87 - (int)(seconds / 600)).ToString(inv) + "%"; } }

        private static string logging { get { lock (stateLock) return loggingState; } }

        /// <summary>
        /// HomeScreenData's lines: logging, RT output, position quality, time, easting, northing,
        /// depth prefix, depth A (HF), depth B (LF), battery, messages.
        /// </summary>
        private static string[] homeScreen()
        {
            double e, n;
            drift(out e, out n);
            return new[] { logging, "ON", "RTK FIXED", DateTime.Now.ToString("HH:mm:ss", inv),
                f2(500000 + e), f2(4650000 + n), "D", f2(depth), f2(depth + 0.12), battery, "" };
        }

        /// <summary>
        /// ScreenData's 17 lines: logging, RT output, correction source, multi-purpose, mode, heave
        /// error, time, easting, northing, depth A, depth B, then the GNSS, sounder, correction, low
        /// battery, logging and file error flags (0 = none).
        /// </summary>
        private static string[] oldScreen()
        {
            double e, n;
            drift(out e, out n);
            return new[] { logging, "ON", "NONE", "", "HF+LF", "0", DateTime.Now.ToString("HH:mm:ss", inv),
                f2(500000 + e), f2(4650000 + n), f2(depth), f2(depth + 0.12), "0", "0", "0", "0", "0", "0" };
        }

        /// <summary>
        /// The diagnostics block from data/status.txt, "name: value" lines; each number moves a
        /// little over time, keeping its decimals and unit.
        /// </summary>
        private static string[] diagnostics()
        {
            string[] text;
            lock (stateLock) text = (string[])blocks["status"].Clone();
            for (int i = 1; i < text.Length; i++)
            {
                int colon = text[i].IndexOf(':');
                string value = colon < 0 ? "" : text[i].Substring(colon + 1).Trim();
                string number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
                double v;
                if (number.Length == 0 || !double.TryParse(number, NumberStyles.Float, inv, out v))
                    continue;
                int decimals = number.Contains('.') ? number.Length - number.IndexOf('.') - 1 : 0;
                v *= 1 + 0.01 * Math.Sin(seconds / 7 + i);
                text[i] = text[i].Substring(0, colon + 1) + " " + v.ToString("F" + decimals, inv) + value.Substring(number.Length);
            }
            return text;
        }
        #endregion

        #region data streams
        /// <summary>
        /// Four HF and four LF "#CEE" lines a second to UDP 127.0.0.1:port: a 58-byte big-endian
        /// header and 400 one-byte samples over a 0..30 m window (metres, 'M'), with a surface band
        /// and the bottom echo at the drifting depth, heave given (Control 4).
        /// </summary>
        private static void echogramLoop(int port)
        {
            const int samples = 400, endOfScale = 30, scaleWidth = 30;
            var rnd = new Random();
            int index = 0;
            using (var udp = new UdpClient())
            {
                while (true)
                {
                    double t = seconds;
                    short heave = (short)Math.Round(6 * Math.Sin(t * 1.3));
                    for (char channel = '1'; channel <= '2'; channel++)
                    {
                        double d = (channel == '1' ? depth : depth + 0.12) + heave / 100.0;   // as measured
                        var line = new List<byte>(Encoding.ASCII.GetBytes("#CEE-" + channel + "-M"));
                        Action<long, int> put = (v, size) => { for (int b = size - 1; b >= 0; b--) line.Add((byte)(v >> (8 * b))); };
                        put((long)DateTime.Now.TimeOfDay.TotalMilliseconds, 4);   // time
                        put(50, 2);                                              // draft, cm
                        put((long)Math.Round(d * 100), 4);                       // depth, cm
                        put(channel - '0', 4);                                   // channel index
                        put(endOfScale, 2);
                        put(scaleWidth, 2);
                        put(0, 4);                                               // data source
                        put(index, 4);                                           // line index
                        put(0, 2);                                               // display overlap
                        put(0, 2);                                               // tow
                        line.Add(4);                                             // control: heave, roll, pitch
                        line.Add(0);
                        put(heave, 2);                                           // cm
                        put((short)Math.Round(150 * Math.Sin(t / 3)), 2);       // roll, 0.01 deg
                        put((short)Math.Round(80 * Math.Sin(t / 4)), 2);        // pitch, 0.01 deg
                        put(0, 4);                                               // tide correction
                        put(samples, 2);
                        put(1, 2);                                               // sample bytes
                        put(samples * 1500 / (2 * endOfScale), 4);               // sampling frequency, Hz
                        int bottom = (int)(d / endOfScale * samples);
                        int tail = channel == '1' ? 12 : 30;
                        for (int i = 0; i < samples; i++)
                        {
                            double level = 10 + rnd.Next(20);
                            if (i < 8) level += 200 - 25 * i;
                            if (i >= bottom) level += 230 * Math.Exp(-(i - bottom) / (double)tail) + 40;
                            line.Add((byte)Math.Min(255, level));
                        }
                        trySend(udp, line.ToArray(), port);
                    }
                    index++;
                    Thread.Sleep(250);
                }
            }
        }

        /// <summary>
        /// One datagram a second to UDP 127.0.0.1:port with GGA, VTG and ZDA sentences (CRLF, valid
        /// checksums) for the drifting position.
        /// </summary>
        private static void positionLoop(int port)
        {
            using (var udp = new UdpClient())
            {
                while (true)
                {
                    double e, n;
                    drift(out e, out n);
                    double lat = 43.0 + n / 111320, lon = 5.0 + e / (111320 * Math.Cos(43.0 * Math.PI / 180));
                    DateTime now = DateTime.UtcNow;
                    string time = now.ToString("HHmmss.ff", inv);
                    string text = nmea(string.Format(inv, "GPGGA,{0},{1},N,{2},E,4,14,0.7,3.20,M,47.50,M,1.0,0001",
                                      time, degMin(lat, 2), degMin(lon, 3)))
                                + nmea(string.Format(inv, "GPVTG,59.0,T,,M,{0:F2},N,{1:F2},K,D", 0.6 * 1.944, 0.6 * 3.6))
                                + nmea(string.Format(inv, "GPZDA,{0},{1:dd},{1:MM},{1:yyyy},00,00", time, now));
                    trySend(udp, Encoding.ASCII.GetBytes(text), port);
                    Thread.Sleep(1000);
                }
            }
        }

        private static string degMin(double deg, int digits)
        {
            int whole = (int)deg;
            return whole.ToString(new string('0', digits), inv) + ((deg - whole) * 60).ToString("00.00000", inv);
        }

        private static string nmea(string body)
        {
            int sum = 0;
            foreach (char c in body)
                sum ^= c;
            return "$" + body + "*" + sum.ToString("X2", inv) + "\r\n";
        }

        private static void trySend(UdpClient udp, byte[] data, int port)
        {
            try { udp.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port)); }
            catch (SocketException) { }
        }

        /// <summary>
        /// The raw GNSS stream: a made-up 32-byte binary block (0xD3, length, counter, time) every
        /// 200 ms until the client goes.
        /// </summary>
        private static void serveRaw(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            for (uint count = 0; ; count++)
            {
                var block = new byte[32];
                block[0] = 0xD3;
                block[2] = 29;
                BitConverter.GetBytes(count).CopyTo(block, 3);
                BitConverter.GetBytes(DateTime.UtcNow.Ticks).CopyTo(block, 7);
                stream.Write(block, 0, block.Length);
                Thread.Sleep(200);
            }
        }
        #endregion
    }
}
