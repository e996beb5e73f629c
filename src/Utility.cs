using System;
using System.Net.Sockets;
using System.Threading;

namespace QUALABEX
{
    #region delegates of the reader threads
    public delegate void MessageHandler(string message);
    public delegate void LenHandler(long len);
    #endregion

    #region protocol ids
    /// <summary>
    /// The old status-screen file, parsed by ScreenData.
    /// </summary>
    public static class Status
    {
        public const byte FILE_ID = Utility.SCREEN_FILE_ID;
    }

    /// <summary>
    /// The GNSS settings ids: CFG before 3.2.0, CFGU (CFG | 0x80) from 3.2.0 on.
    /// </summary>
    public static class Topic
    {
        public const byte CFG = 0x01;
        public const byte CFGU = 0x81;
    }

    /// <summary>
    /// The echo sounder common settings ids. The frame of BOOT_SETTINGS_ID carries a two-byte
    /// length.
    /// </summary>
    public static class MIRAZO_UI_MODES
    {
        public const byte COMMON_DATA_ID = 0x13;
        public const byte BOOT_SETTINGS_ID = 0x93;
    }
    #endregion

    /// <summary>
    /// The TCP link to the unit, the frame layout and CRC, and the version compare. Frames to the
    /// unit are 0x7F, length, 0x55, command or 0x87, id, payload, CRC, 0x7E; the CRC covers bytes
    /// 1 to length - 1 and sits at index length.
    /// </summary>
    public static class Utility
    {
        #region frame constants
        public const byte FRAME_START = 0x7F;
        public const byte FRAME_END = 0x7E;
        /// <summary>
        /// Offsets in a received frame: the id, Ack or Nack at command, the payload from data.
        /// </summary>
        public const int command = 4;
        public const int data = 5;
        #endregion

        #region protocol values (shared with the device stand-in)
        public const byte Ack = 0x06;
        public const byte Nack = 0x15;
        public const byte Request = 0x86;
        /// <summary>
        /// Id of the home screen, in its request and in the unit's reply.
        /// </summary>
        public const byte HOME_SCREEN_REPLY = 0x31;
        public const byte SCREEN_FILE_ID = 0x0A;
        public const byte ABOUT_FILE_ID = 0x10;
        public const byte STATUS_FILE_ID = 0x30;

        public const byte LOGGING_START = 0x88;
        public const byte LOGGING_PAUSE = 0x89;
        public const byte LOGGING_STOP = 0x8A;
        public const byte SHUTDOWN = 0x8F;
        #endregion

        #region events
        public delegate void tcpReceivedByteEvent(byte[] data, int len);
        public delegate void tcpNetworkConnectionStatusEvent(string message);
        public static event tcpReceivedByteEvent ontcpReceivedByteEvent;
        public static event tcpNetworkConnectionStatusEvent onTcpNetworkConnectionStatusEvent;
        #endregion

        #region variables
        private const int RECONNECT_WAIT_MS = 1000;
        private static readonly object linkLock = new object();
        private static string tcpIP;
        private static int tcpPort;
        private static TcpClient client;
        private static NetworkStream stream;
        private static Thread linkThread;
        private static volatile bool waitingForReply = false;
        #endregion

        #region calculateCRC
        /// <summary>
        /// CRC-8 (polynomial 0x07, start 0) over count bytes from offset.
        /// </summary>
        public static byte calculateCRC(byte[] buffer, int offset, int count)
        {
            byte crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }

        public static byte calculateCRC(byte[] buffer, int offset, uint count)
        {
            return calculateCRC(buffer, offset, (int)count);
        }
        #endregion

        #region isVersionEqualOrHigher
        /// <summary>
        /// Compares dotted numbers part by part, a missing part counting as 0: "3.10.0" is above
        /// "3.2.0". An empty or unreadable version is not higher.
        /// </summary>
        public static bool isVersionEqualOrHigher(string version, string atLeast)
        {
            int[] v = parseVersion(version);
            int[] min = parseVersion(atLeast);
            if (v == null || min == null)
                return false;

            for (int i = 0; i < Math.Max(v.Length, min.Length); i++)
            {
                int a = i < v.Length ? v[i] : 0;
                int b = i < min.Length ? min[i] : 0;
                if (a != b)
                    return a > b;
            }
            return true;
        }

        private static int[] parseVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
                return null;

            string[] parts = version.Trim().Split('.');
            int[] numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], out numbers[i]))
                    return null;
            }
            return numbers;
        }
        #endregion

        #region updateTcpSettings
        /// <summary>
        /// Points the link at ip:port. A background thread connects, raises every received chunk
        /// and reconnects after a loss; a new endpoint drops the current connection.
        /// </summary>
        public static void updateTcpSettings(string ip, int port)
        {
            lock (linkLock)
            {
                tcpIP = ip;
                tcpPort = port;
                closeLink();
                if (linkThread == null)
                {
                    linkThread = new Thread(linkLoop);
                    linkThread.IsBackground = true;
                    linkThread.Start();
                }
            }
        }

        private static void linkLoop()
        {
            byte[] buffer = new byte[1024];
            while (true)
            {
                string ip;
                int port;
                TcpClient tcp = new TcpClient();
                lock (linkLock)
                {
                    ip = tcpIP;
                    port = tcpPort;
                    client = tcp;
                }
                try
                {
                    raiseStatus("Connecting to " + ip + ":" + port);
                    tcp.Connect(ip, port);
                    lock (linkLock)
                    {
                        if (client != tcp)
                            continue;
                        stream = tcp.GetStream();
                        waitingForReply = false;
                    }
                    raiseStatus("Connected to " + ip + ":" + port);

                    int len;
                    while ((len = tcp.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // A chunk ending in the end byte completes the reply that was waited for.
                        if (buffer[len - 1] == FRAME_END)
                            waitingForReply = false;
                        ontcpReceivedByteEvent?.Invoke(buffer, len);
                    }
                }
                catch (Exception)
                {
                }

                lock (linkLock)
                {
                    if (client == tcp)
                        closeLink();
                }
                raiseStatus("Disconnected from " + ip + ":" + port);
                Thread.Sleep(RECONNECT_WAIT_MS);
            }
        }

        private static void closeLink()
        {
            if (client != null)
                client.Close();
            client = null;
            stream = null;
            waitingForReply = false;
        }

        private static void raiseStatus(string message)
        {
            onTcpNetworkConnectionStatusEvent?.Invoke(message);
        }
        #endregion

        #region isReadyToSend
        /// <summary>
        /// True while connected and no request is waiting for its reply.
        /// </summary>
        public static bool isReadyToSend()
        {
            lock (linkLock)
            {
                return stream != null && !waitingForReply;
            }
        }
        #endregion

        #region sending
        /// <summary>
        /// Sends 0x7F, 5, 0x55, command, id, CRC, 0x7E: a request (command Request, id the block)
        /// or a command (id 0xFF).
        /// </summary>
        public static void SendCommandToEvlatec(byte command, byte id)
        {
            byte[] frame = { FRAME_START, 5, 0x55, command, id, 0, FRAME_END };
            frame[5] = calculateCRC(frame, 1, 4);
            send(frame, frame.Length);
        }

        /// <summary>
        /// Sends the first length bytes of a frame built by a data class's makeFrame, unchanged.
        /// </summary>
        public static void SendFileToEvlatec(ref byte[] frame, int length)
        {
            send(frame, length);
        }

        private static void send(byte[] frame, int length)
        {
            lock (linkLock)
            {
                if (stream == null)
                    return;
                try
                {
                    // Set before writing: the reply may arrive before Write returns.
                    waitingForReply = true;
                    stream.Write(frame, 0, length);
                }
                catch (Exception)
                {
                    client.Close();
                }
            }
        }
        #endregion
    }
}
