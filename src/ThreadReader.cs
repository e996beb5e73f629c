/*
 * Listens for UDP datagrams on a background thread and turns each one into an echogram line for
 * one of two LinesQueue buffers. Datagrams starting with "#CEE" or "#MK3" are byte-swapped, read
 * into their own header structure, and mapped to a common EchogramHeader. The header byte at index
 * 5 then routes them to the '1' or '2' queue. All state is static, so every instance shares one
 * listener, its stop flags and its channel gates. init_hf and init_lf set the target queues, and
 * lines for a queue that is still null are dropped.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;

namespace QUALABEX
{
    public class ThreadReader : IDisposable
    {
        /// <summary>
        /// Target for channel '1' lines; while null or while Ch1Enabled is false, those datagrams
        /// are parsed and then dropped.
        /// </summary>
        private static LinesQueue circularBuf_hf;
        /// <summary>
        /// Target for channel '2' lines, gated by Ch2Enabled in the same way.
        /// </summary>
        private static LinesQueue circularBuf_lf;
        /// <summary>
        /// Set by ReceiveCallback once state.buffer holds a datagram, and reset by Run before each
        /// new receive is begun.
        /// </summary>
        static ManualResetEvent receiveDone = new ManualResetEvent(false);
        static private bool disposed = false;
        /// <summary>
        /// stopLock guards the stop flags, while ch1Lock and ch2Lock each guard one channel flag,
        /// so reading a channel gate never waits on the stop flags.
        /// </summary>
        static private readonly object stopLock = new object();
        static private readonly object ch1Lock = new object();
        static private readonly object ch2Lock = new object();
        /// <summary>
        /// stopping is a request for the listener loop to end; stopped tells start whether a new
        /// thread must be made, and it begins true so the first start creates one.
        /// </summary>
        static private bool stopping = false;
        static private bool stopped = true;
        static private bool ch1Enabled = false;
        static private bool ch2Enabled = false;
        static Thread thread = null;
        /// <summary>
        /// True after Run's setup or loop has thrown, false again after the next successful bind;
        /// it is read and written without a lock.
        /// </summary>
        static bool socketEx = false;

        static public bool getSocketEx
        {
            get
            {
                return socketEx;
            }
        }

        static private bool Stopping
        {
            get
            {
                lock (stopLock)
                {
                    // The listener ends when this is true, so it is marked stopped in the same
                    // lock: start either withdraws the stop first or finds it stopped.
                    if (stopping) { stopped = true; }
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

        /// <summary>
        /// Clears both flags together, so a stop requested before this point does not end the
        /// listener that is starting.
        /// </summary>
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

        /// <summary>
        /// Read on the listener thread for each channel '1' datagram; stop sets it to false.
        /// </summary>
        static public bool Ch1Enabled
        {
            get
            {
                lock (ch1Lock)
                {
                    return ch1Enabled;
                }
            }
            set
            {
                lock (ch1Lock)
                {
                    ch1Enabled = value;
                }
            }
        }

        /// <summary>
        /// stop leaves this flag unchanged, and while it is true a call to stop does not end the
        /// listener.
        /// </summary>
        static public bool Ch2Enabled
        {
            get
            {
                lock (ch2Lock)
                {
                    return ch2Enabled;
                }
            }
            set
            {
                lock (ch2Lock)
                {
                    ch2Enabled = value;
                }
            }
        }

        public ThreadReader()
        {
        }

        ~ThreadReader()
        {
            // The object went out of scope and finalize is called
            // Lets call dispose in to release unamanaged resources 
            // the managed resources will anyways be released when GC 
            // runs the next time.
            Dispose(false);
        }

        /// <summary>
        /// Only stores the reference; later channel '1' datagrams go to whichever queue was set
        /// last.
        /// </summary>
        static public void init_hf(LinesQueue queue_hf)
        {
            circularBuf_hf = queue_hf;
        }

        static public void init_lf(LinesQueue queue_lf)
        {
            circularBuf_lf = queue_lf;
        }

        /// <summary>
        /// While a listener is already running, this only withdraws a pending stop; the port
        /// argument is then ignored and the running listener keeps its own port.
        /// </summary>
        static public void start(int port)
        {
            try
            {
                // A stop the listener has not acted on yet (it waits up to 5 s for a datagram)
                // is withdrawn; otherwise it would end after this start and leave none running.
                lock (stopLock) { stopping = false; }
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
                System.Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Always turns channel 1 off, but ends the listener only when channel 2 is off too. With
        /// Ch2Enabled true, channel '2' lines keep flowing. Otherwise the loop sees the request
        /// after its current wait, which takes at most 5 s.
        /// </summary>
        static public void stop()
        {
            if (!Stopped)
            {
                Ch1Enabled = false;
                if (!Ch2Enabled)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// Thread body. It binds to the given port on every local address, then repeats one receive
        /// and one parse per datagram until Stopping turns true, and it closes the socket on every
        /// way out.
        /// </summary>
        public static void Run(object p)
        {
            using (UdpClient socket = new UdpClient())
            {
                try
                {
                    int port = (int)p;
                    IPEndPoint ep = new IPEndPoint(IPAddress.Any, port);
                    
                    // Address reuse and non-exclusive use are set before Bind, because they only
                    // affect binding; they let another socket share this port.
                    socket.Client.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.ReuseAddress, true);
                    socket.ExclusiveAddressUse = false;
                    socket.Client.Bind(ep);
                    UdpStateObject state = new UdpStateObject();
                    state.client = socket;
                    state.endpoint = ep;
                    socketEx = false;

                    // Called again here, so a stop that arrives between start and this point is
                    // cleared and the listener keeps running.
                    SetRunning();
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
                        // On a timeout nothing is reported; the loop checks Stopping and waits
                        // again on the same pending receive.
                        if (receiveDone.WaitOne(5000))
                        {
                            receiving = false;
                            // A zero-length datagram is skipped; writeToBuf also ignores anything
                            // shorter than 8 bytes.
                            if (state.buffer.Length > 0)
                            {
                                writeToBuf(state.buffer);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception ends the listener; it is marked stopped so that the next start
                    // creates a new thread.
                    Console.WriteLine(e.ToString());
                    socketEx = true;
                    SetStopped();
                }
                finally
                {
                    if (socket != null)
                    {
                        socket.Close();
                        socket.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. EndReceive fills a local copy of the endpoint, so
        /// state.endpoint is unchanged. If it throws, the event stays unset and Run's wait times
        /// out.
        /// </summary>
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
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// The array is pinned so that the pointer used by PtrToStructure and the sample pointer
        /// passed to write_line_async stay fixed, but only until handle.Free at the end of this
        /// method. The byte swaps and sample conversion below change dataGram in place.
        /// </summary>
        static private void writeToBuf(byte[] dataGram)
        {
            if (dataGram != null && dataGram.Length >= 8)
            {
                GCHandle handle = GCHandle.Alloc(dataGram, GCHandleType.Pinned);

                try
                {
                    // Eight bytes are read as an ANSI string, and only the first four choose the
                    // format; byte 5 later picks the channel.
                    string dataGramHeader = Marshal.PtrToStringAnsi(handle.AddrOfPinnedObject(), 8).Substring(0, 4);

                    if (dataGramHeader == "#CEE")
                    {
                        // The datagram must hold at least the whole header structure before it is
                        // read as one.
                        if (dataGram.Length >= Marshal.SizeOf(typeof(EchogramHeaderCEE)))
                        {
                            // Header fields arrive big-endian and are reversed in place on a
                            // little-endian host, so that PtrToStructure reads native values. The
                            // offsets must match the EchogramHeaderCEE layout, and bytes 0–7 and
                            // 38–39 are left as they arrive.
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(dataGram, 8, 4); // time
                                Array.Reverse(dataGram, 12, 2); // draft
                                Array.Reverse(dataGram, 14, 4); // depthMeters
                                Array.Reverse(dataGram, 18, 4); // channelIndex
                                Array.Reverse(dataGram, 22, 2); // endOfScale
                                Array.Reverse(dataGram, 24, 2); // scaleWidth
                                Array.Reverse(dataGram, 26, 4); // dataSourceNo
                                Array.Reverse(dataGram, 30, 4); // line index
                                Array.Reverse(dataGram, 34, 2); // displayOverlap
                                Array.Reverse(dataGram, 36, 2); // tow
                                Array.Reverse(dataGram, 40, 2); // heave
                                Array.Reverse(dataGram, 42, 2); // roll_
                                Array.Reverse(dataGram, 44, 2); // pitch_
                                Array.Reverse(dataGram, 46, 4); // tide_correction
                                Array.Reverse(dataGram, 50, 2); // numSamples
                                Array.Reverse(dataGram, 52, 2); // sample bytes
                                Array.Reverse(dataGram, 54, 4); // freq
                            }
                            EchogramHeaderCEE datagramStructure = new EchogramHeaderCEE();
                            datagramStructure = (EchogramHeaderCEE)Marshal.PtrToStructure(handle.AddrOfPinnedObject(),
                                typeof(EchogramHeaderCEE));
                            // Rejects a datagram shorter than its header plus
                            // NumSamples·SampleBytes. The queue is given NumSamples bytes after
                            // the header, and the last check keeps that range inside the datagram
                            // even when SampleBytes is 0. For example, 500 samples of 2 bytes need
                            // the header size plus 1000 bytes.
                            int trueSize = datagramStructure.NumSamples * datagramStructure.SampleBytes + Marshal.SizeOf(typeof(EchogramHeaderCEE));
                            if (trueSize <= dataGram.Length && datagramStructure.NumSamples >= 0 && datagramStructure.SampleBytes >= 0
                                && datagramStructure.NumSamples + Marshal.SizeOf(typeof(EchogramHeaderCEE)) <= dataGram.Length)
                            {
                                // Two-byte samples are reduced in place to one byte each and
                                // packed right after the header. This matches the NumSamples byte
                                // count handed to the queue.
                                if (datagramStructure.SampleBytes == 2)
                                {
                                    litleToBigEndian16bitTo8bit(dataGram, Marshal.SizeOf(typeof(EchogramHeaderCEE)));
                                }
                                // Converts units and applies heave and tide into the common header
                                // that the queues take.
                                EchogramHeader tmpStruct = copyToStructure(datagramStructure);
                                // Only '1' and '2' are routed; any other channel byte drops the
                                // datagram.
                                switch (datagramStructure.Header[5])
                                {
                                    case (byte)'1':
                                        if (Ch1Enabled)
                                        {
                                            // The sample pointer starts right after the header
                                            // structure, inside the pinned datagram.
                                            if (circularBuf_hf != null && circularBuf_hf.write_line_async(tmpStruct, IntPtr.Add(handle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(EchogramHeaderCEE))),
                                            tmpStruct.NumSamples, 5))
                                            { }
                                        }
                                        break;
                                    case (byte)'2':
                                        if (Ch2Enabled)
                                        {
                                            if (circularBuf_lf != null && circularBuf_lf.write_line_async(tmpStruct, IntPtr.Add(handle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(EchogramHeaderCEE))),
                                            tmpStruct.NumSamples, 5))
                                            { }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    else if (dataGramHeader == "#MK3")
                    {
                        // The "#MK3" layout differs from "#CEE" from offset 46 on: the sample
                        // count is two bytes at 46, the sample size is at 48, the frequency is at
                        // 50, and there is no tide field.
                        if (dataGram.Length >= Marshal.SizeOf(typeof(EchogramHeaderCV3)))
                        {
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(dataGram, 8, 4); // time
                                Array.Reverse(dataGram, 12, 2); // draft
                                Array.Reverse(dataGram, 14, 4); // depthMeters
                                Array.Reverse(dataGram, 18, 4); // channelIndex
                                Array.Reverse(dataGram, 22, 2); // endOfScale
                                Array.Reverse(dataGram, 24, 2); // scaleWidth
                                Array.Reverse(dataGram, 26, 4); // dataSourceNo
                                Array.Reverse(dataGram, 30, 4); // line index
                                Array.Reverse(dataGram, 34, 2); // displayOverlap
                                Array.Reverse(dataGram, 36, 2); // tow
                                Array.Reverse(dataGram, 40, 2); // heave
                                Array.Reverse(dataGram, 42, 2); // roll_
                                Array.Reverse(dataGram, 44, 2); // pitch_
                                Array.Reverse(dataGram, 46, 2); // numSamples_
                                Array.Reverse(dataGram, 48, 2); // sample bytes
                                Array.Reverse(dataGram, 50, 4); // freq
                            }
                            EchogramHeaderCV3 datagramStructure = new EchogramHeaderCV3();
                            datagramStructure = (EchogramHeaderCV3)Marshal.PtrToStructure(handle.AddrOfPinnedObject(),
                                typeof(EchogramHeaderCV3));
                            int trueSize = datagramStructure.NumSamples * datagramStructure.SampleBytes + Marshal.SizeOf(typeof(EchogramHeaderCV3));
                            if (trueSize <= dataGram.Length && datagramStructure.NumSamples >= 0 && datagramStructure.SampleBytes >= 0
                                && datagramStructure.NumSamples + Marshal.SizeOf(typeof(EchogramHeaderCV3)) <= dataGram.Length)
                            {
                                if (datagramStructure.SampleBytes == 2)
                                {
                                    litleToBigEndian16bitTo8bit(dataGram, Marshal.SizeOf(typeof(EchogramHeaderCV3)));
                                }
                                EchogramHeader tmpStruct = copyToStructure(datagramStructure);
                                switch (datagramStructure.Header[5])
                                {
                                    case (byte)'1':
                                        if (Ch1Enabled)
                                        {
                                            if (circularBuf_hf != null && circularBuf_hf.write_line_async(tmpStruct, IntPtr.Add(handle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(EchogramHeaderCV3))),
                                            tmpStruct.NumSamples, 5))
                                            { }
                                        }
                                        break;
                                    case (byte)'2':
                                        if (Ch2Enabled)
                                        {
                                            // Channel '2' of this format goes to the second queue
                                            // in the same way as channel '1'.
                                            if (circularBuf_lf != null)
                                            {
                                                circularBuf_lf.write_line_async(tmpStruct,
                                                    IntPtr.Add(handle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(EchogramHeaderCV3))), tmpStruct.NumSamples, 5);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A parse error drops only this datagram; it is logged and the listener keeps
                    // running.
                    Console.WriteLine(e.ToString());
                }
                finally
                {
                    // Unpins the array on every path.
                    handle.Free();
                }
            }
        }

        /// <summary>
        /// Copies a "#CEE" header into the common form. Header byte 7 equal to 'M' multiplies both
        /// scale fields by 100, and any other value multiplies them by 10, so a width of 50 becomes
        /// 5000 or 500. Heave, roll and pitch are kept only when Control is 4 and are otherwise 0.
        /// DepthCorrected is Depth − Heave − TideCorrection, so 1200, 15 and 30 give 1155.
        /// </summary>
        static private EchogramHeader copyToStructure(EchogramHeaderCEE src)
        {
            EchogramHeader dest = new EchogramHeader();
            dest.Header = new byte[8];
            Buffer.BlockCopy(src.Header, 0, dest.Header, 0, 8);
            dest.Time = src.Time;
            dest.Depth = (int)src.Depth;
            dest.Draft = src.Draft;
            dest.Index = src.Index;
            // Decoded with the system default encoding; only the character at index 7 is checked.
            string sonarId = new string(System.Text.Encoding.Default.GetChars(src.Header, 0, 8));
            if(sonarId[7] == 'M')
            {
                // scale width in meters
                dest.ScaleWidth = src.ScaleWidth * 100; // to centimeters
                dest.EndOfScale = src.EndOfScale * 100; // to centimeters
            }
            else
            {
                // scaleWidth in decimeters
                dest.ScaleWidth = src.ScaleWidth * 10; // to centimeters
                // EOS is also in decimeters
                dest.EndOfScale = src.EndOfScale * 10; // EOS to centimeters
            }
            dest.Control = src.Control;
            if (src.Control == 4)
            {
                // Control 4 means that other fields displays heave, pitch and roll
                dest.Heave = src.Heave;
                dest.Roll = src.Roll;
                dest.Pitch = src.Pitch;
            }
            else
            {
                dest.Heave = 0;
                dest.Roll = 0;
                dest.Pitch = 0;
            }
            dest.TideCorrection = src.TideCorrection;
            // depth offset includes heave and tide correction
            dest.DepthCorrected = (int)src.Depth - dest.Heave - src.TideCorrection;
            dest.NumSamples = src.NumSamples;
            dest.SampleBytes = src.SampleBytes;
            dest.SamplingFreq = (int)src.SamplingFreq;
            return dest;
        }

        /// <summary>
        /// Same mapping for "#MK3", except that this format carries no tide correction, so
        /// DepthCorrected is Depth − Heave.
        /// </summary>
        static private EchogramHeader copyToStructure(EchogramHeaderCV3 src)
        {
            EchogramHeader dest = new EchogramHeader();
            dest.Header = new byte[8];
            Buffer.BlockCopy(src.Header, 0, dest.Header, 0, 8);
            dest.Time = src.Time;
            dest.Depth = (int)src.Depth;
            dest.Draft = src.Draft;
            dest.Index = src.Index;
            string sonarId = new string(System.Text.Encoding.Default.GetChars(src.Header, 0, 8));
            if (sonarId[7] == 'M')
            {
                // scale width in meters
                dest.ScaleWidth = src.ScaleWidth * 100; // to centimeters
                dest.EndOfScale = src.EndOfScale * 100; // to centimeters
            }
            else
            {
                // scaleWidth in decimeters
                dest.ScaleWidth = src.ScaleWidth * 10; // to centimeters
                // EOS is also in decimeters
                dest.EndOfScale = src.EndOfScale * 10; // EOS to centimeters
            }
            dest.Control = src.Control;
            if (src.Control == 4)
            {
                // Control 4 means that other fields displays heave, pitch and roll
                dest.Heave = src.Heave;
                dest.Roll = src.Roll;
                dest.Pitch = src.Pitch;
            }
            else
            {
                dest.Heave = 0;
                dest.Roll = 0;
                dest.Pitch = 0;
            }
            // This header has no tide field, so 0 is stored and nothing is subtracted for tide.
            dest.TideCorrection = 0;
            // depth offset includes heave
            dest.DepthCorrected = (int)src.Depth - dest.Heave;
            dest.NumSamples = src.NumSamples;
            dest.SampleBytes = src.SampleBytes;
            dest.SamplingFreq = (int)src.SamplingFreq;
            return dest;
        }

        /// <summary>
        /// For each two-byte sample after offset, this swaps its bytes unconditionally, so it
        /// assumes a little-endian host, and reads the result as UInt16. It then scales the value
        /// to 0–255 and stores it at offset + i/2. The write index never passes the read index, so
        /// samples not yet read are not overwritten. Bytes 0x80 0x00 give 32768, and
        /// 255·32768/65535 rounds to 128. With an odd byte count after offset, the last step
        /// throws, the exception is logged, and earlier samples stay converted.
        /// </summary>
        static private void litleToBigEndian16bitTo8bit(byte[] buf, int offset)
        {
            try
            {
                if (offset > 0)
                {
                    for (int i = 0; i < buf.Length - offset; i += 2)
                    {
                        Array.Reverse(buf, offset + i, 2);
                        float value = BitConverter.ToUInt16(buf, offset + i);
                        buf[offset + i / 2] = (byte)Math.Round(255 * value / 65535);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // stop is static, so disposing any instance stops channel 1 and the shared listener
            // for all instances.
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
            // disposed is static, so after any one instance is disposed, this returns at once for
            // every other instance.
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
