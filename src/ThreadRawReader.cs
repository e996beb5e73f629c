using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;

namespace QUALABEX
{
    /// <summary>
    /// State for one TCP receive; read_bytes is the count from the last EndReceive into the
    /// 1024-byte buffer.
    /// </summary>
    public class TcpStateObject
    {
        public Socket socket = null;
        public byte[] buffer = new byte[1024];
        public int read_bytes;
    }

    /// <summary>
    /// Static TCP client that connects to the raw data endpoint and appends every received byte to
    /// the file at path. It reconnects until stop is called.
    /// </summary>
    public class ThreadRawReader : IDisposable
    {
        static ManualResetEvent receiveDone = new ManualResetEvent(false);
        static private bool disposed = false;
        static public event MessageHandler msg_async;
        static public event LenHandler len_async;
        static private readonly object stopLock = new object();
        static private bool stopping = false;
        static private bool stopped = true;
        static Thread thread = null;
        static string path;

        static private bool Stopping
        {
            get
            {
                lock(stopLock)
                {
                    return stopping;
                }
            }
        }

        static private void SetStopped()
        {
            lock(stopLock)
            {
                stopped = true;
            }
        }

        static private void SetRunning()
        {
            lock (stopLock)
            {
                stopped = false;
                stopping = false;
            }
        }

        static private void Stop()
        {
            lock (stopLock)
            {
                stopping = true;
            }
        }

        static public bool Stopped
        {
            get
            {
                lock (stopLock)
                {
                    return stopped;
                }
            }
        }

        public ThreadRawReader()
        {
        }

        ~ThreadRawReader()
        {
            // The object went out of scope and finalize is called
            // Lets call dispose in to release unamanaged resources 
            // the managed resources will anyways be released when GC 
            // runs the next time.
            Dispose(false);
        }

        /// <summary>
        /// Start tread work
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ip_address"></param>
        /// <param name="port"></param>
        static public void start(string p, string ip_address, int port)
        {
            path = p;
            try
            {
                if (Stopped)
                {
                    thread = new Thread(Run);
                    thread.IsBackground = true;
                    thread.Name = "RawReader";
                    IPAddress ip;
                    if (IPAddress.TryParse(ip_address, out ip))
                    {
                        IPEndPoint ep = new IPEndPoint(ip, port);
                        // Marked running at once, so a second start before the thread runs
                        // starts no second reader on the same file.
                        SetRunning();
                        thread.Start(ep);
                    }
                    else
                    {
                        msg_async.Invoke("Init error");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Stop tread work gracefully
        /// </summary>
        static public void stop()
        {
            if (!Stopped)
            {
                Stop();
            }
        }

        /// <summary>
        /// Tread start method
        /// </summary>
        public static void Run(object addr)
        {
            Socket socket = null;
            try
            {
                SetRunning();
                // Outer loop: each pass makes a new socket and connection, so after a connection
                // error the client tries again.
                while (!Stopping)
                {
                    try
                    {
                        IPEndPoint ipEndPoint = (IPEndPoint)addr;
                        socket = new Socket(ipEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                        socket.ReceiveTimeout = 5000;
                        socket.SendTimeout = 5000;
                        msg_async.Invoke("Connecting...");
                        // The connect is waited on for 5 s at most, because a blocking connect
                        // could hang far longer.
                        IAsyncResult result = socket.BeginConnect(ipEndPoint, null, null);
                        if (result.AsyncWaitHandle.WaitOne(5000))
                        {
                            socket.EndConnect(result);
                            msg_async.Invoke("Connected");
                            TcpStateObject state = new TcpStateObject();
                            state.socket = socket;
                            // The file is opened in append mode for each connection, so data from
                            // reconnects is added to the same file.
                            using (System.IO.FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
                            {
                                while (!Stopping)
                                {
                                    receiveDone.Reset();
                                    socket.BeginReceive(state.buffer, 0, state.buffer.Length, 0, ReceiveCallback, state);
                                    // 5 s with no data counts as a lost connection; the loop
                                    // breaks and reconnects.
                                    if (receiveDone.WaitOne(5000))
                                    {
                                        if (state.read_bytes > 0)
                                        {
                                            fs.Write(state.buffer, 0, state.read_bytes);
                                            len_async.Invoke(fs.Length);
                                        }
                                        // A socket that is readable but has no bytes available has
                                        // been closed by the peer.
                                        if (socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0)
                                        {
                                            msg_async.Invoke("Connection error");
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        msg_async.Invoke("Connection error");
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            msg_async.Invoke("Connection error");
                        }
                    }
                    catch (SocketException e)
                    {
                        msg_async.Invoke("Connection error");
                        System.Console.WriteLine(e.Message);
                    }
                    if (socket != null)
                    {
                        socket.Close();
                        socket.Dispose();
                    }
                    // Waiting for refresh
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch(Exception e)
            {
                msg_async.Invoke("Error");
                System.Console.WriteLine(e.Message);
            }
            finally
            {
                SetStopped();
                if (socket != null)
                {
                    socket.Close();
                    socket.Dispose();
                }
            }
        }

        public static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                TcpStateObject state = (TcpStateObject)ar.AsyncState;
                Socket socket = state.socket;
                // A count of 0 means the peer closed; no bytes are written for it.
                state.read_bytes = socket.EndReceive(ar);
                receiveDone.Set();
            }
            catch (Exception e)
            {
                msg_async.Invoke("Connection error");
                System.Console.WriteLine(e.ToString());
            }
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            stop();
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Dispose managed resources here
            }

            // Dispose unmanaged resources here
            disposed = true;
        }


    }

}
