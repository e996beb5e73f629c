using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;

namespace QUALABEX
{
    /// <summary>
    /// State passed through BeginReceive; buffer holds the last datagram returned by EndReceive.
    /// </summary>
    public class UdpStateObject
    {
        public UdpClient client = null;
        public IPEndPoint endpoint = null;
        public byte[] buffer = null;
    }

    /// <summary>
    /// Static UDP listener for position and status text. Every datagram is passed on as ASCII
    /// through msg_async and, while recording is on, appended to the file given to enable_rec. Only
    /// one listener runs at a time because all its state is static.
    /// </summary>
    public class ThreadPosReader : IDisposable
    {
        /// <summary>
        /// Set by ReceiveCallback once a datagram is in state.buffer; the loop resets it before
        /// each receive.
        /// </summary>
        static ManualResetEvent receiveDone = new ManualResetEvent(false);
        public static event MessageHandler msg_async;
        public static event MessageHandler msg2_async;
        public static event LenHandler len_async;
        // *-----
        static private bool disposed = false;
        /// <summary>
        /// Guards stopping, stopped and recEnabled, which are shared by the UI thread and the
        /// listener thread.
        /// </summary>
        static private readonly object stopLock = new object();
        static private bool stopping = false;
        static private bool stopped = true;
        static Thread thread = null;
        static bool recEnabled = false;
        static FileStream fs = null;
        /// <summary>
        /// Set when the listener thread ends with an exception, for example when the port cannot be
        /// bound.
        /// </summary>
        static bool posSocketEx = false;
        
        static public bool getPosSocketEx
        {
            get
            {
                return posSocketEx;
            }
        }

        static private bool Stopping
        {
            get
            {
                lock (stopLock)
                {
                    return stopping;
                }
            }
        }

        static private void SetStopped()
        {
            lock (stopLock)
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

        static private void SetRecDisabled()
        {
            lock (stopLock)
            {
                recEnabled = false;
            }
        }

        static private void SetRecEnabled()
        {
            lock (stopLock)
            {
                recEnabled = true;
            }
        }

        static private bool RecEnabled
        {
            get
            {
                lock (stopLock)
                {
                    return recEnabled;
                }
            }
        }
        // ------*

        public ThreadPosReader()
        {
        }

        ~ThreadPosReader()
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
        /// <param name="port"></param>
        static public void start(int port)
        {
            try
            {
                if (Stopped)
                {
                    thread = new Thread(Run);
                    thread.IsBackground = true;
                    // Marked running at once, so a second start before the thread runs starts
                    // no second listener.
                    SetRunning();
                    thread.Start(port);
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
        /// f must stay open and writable while recording is on, because the listener writes to it
        /// from its own thread.
        /// </summary>
        static public void enable_rec(FileStream f)
        {
            fs = f;
            SetRecEnabled();
        }

        static public void disable_rec()
        {
            SetRecDisabled();
        }

        /// <summary>
        /// Pausing and resuming only toggle the flag and keep the same file.
        /// </summary>
        static public void rec_pause_on()
        {
            SetRecDisabled();
        }

        static public void rec_pause_off()
        {
            SetRecEnabled();
        }

        /// <summary>
        /// Tread start method
        /// </summary>
        public static void Run(object p)
        {
            int port = (int)p;
            UdpClient socket = new UdpClient();
            try
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, port);
                socket.Client.SetSocketOption(SocketOptionLevel.Socket,
                    SocketOptionName.ReuseAddress, true);
                // ReuseAddress together with non-exclusive use lets more than one listener bind
                // the same port.
                socket.ExclusiveAddressUse = false;
                socket.Client.Bind(ep);
                UdpStateObject state = new UdpStateObject();
                state.client = socket;
                state.endpoint = ep;
                posSocketEx = false;

                SetRunning();
                // Each new run begins with recording off until enable_rec is called again.
                SetRecDisabled();
                bool receiving = false;
                while (!Stopping)
                {
                    // After a timeout the receive begun before stays pending and is waited on
                    // again, so only one receive at a time fills state.buffer.
                    if (!receiving)
                    {
                        receiveDone.Reset();
                        socket.BeginReceive(ReceiveCallback, state);
                        receiving = true;
                    }
                    // A 5 s wait with no datagram is reported as a connection error and the loop
                    // continues, so a stop request is seen within 5 s.
                    if (receiveDone.WaitOne(5000))
                    {
                        receiving = false;
                        if (state.buffer.Length > 0)
                        {
                            // Recording is turned off under the same lock, so the file is not
                            // closed while a datagram is written to it.
                            lock (stopLock)
                            {
                                if (RecEnabled)
                                {
                                    if (fs.CanWrite)
                                    {
                                        fs.Write(state.buffer, 0, state.buffer.Length);
                                        len_async.Invoke(fs.Length);
                                    }
                                    else
                                    {
                                        msg2_async.Invoke("File error");
                                    }
                                }
                            }
                            // Status text is decoded as ASCII, whether or not it was recorded.
                            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                            String s = enc.GetString(state.buffer);
                            msg_async.Invoke(s);
                        }
                    }
                    else
                    {
                        msg2_async.Invoke("Connection error");
                    }
                }
            }
            catch (Exception)
            {
                // Any failure ends the thread; posSocketEx lets the UI find out about it.
                msg2_async.Invoke("Error");
                posSocketEx = true;
            }
            finally
            {
                // Stopped is set before the socket closes, so start may be called again as soon as
                // the thread exits.
                SetStopped();
                if (socket != null)
                {
                    socket.Close();
                    socket.Dispose();
                }
            }
        }

        /// <summary>
        /// Receive UDP data
        /// </summary>
        /// <param name="ar"></param>
        public static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpStateObject state = (UdpStateObject)ar.AsyncState;
                UdpClient client = state.client;
                IPEndPoint endpoint = state.endpoint;
                state.buffer = client.EndReceive(ar, ref endpoint);
                receiveDone.Set();
            }
            catch (Exception)
            {
                msg2_async.Invoke("Connection error");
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
