using System;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace QUALABEX
{
    /// <summary>
    /// Fixed ring of MAX_BUFF_LINES slots shared by one writer and one reader; free_lines counts
    /// empty slots and ready_lines counts filled ones, so their sum stays MAX_BUFF_LINES.
    /// </summary>
    public class LinesQueue : IDisposable
    {
        public const int MAX_LINE_BYTES = 4096;
        public const int MAX_BULK_LINES = 15;
        public const int MAX_BUFF_LINES = 20;

        private int line_bytes;

        SemaphoreSlim free_lines;
        SemaphoreSlim ready_lines;

        int wr_count, rd_count;

        EchogramHeader[] block_of_headers;
        private byte[] block_of_lines;
        private object lockObj = new object();
        private object mem_lock = new object();

        private bool disposed = false;

        private bool isInit = false;
        public bool IsInit { get { return isInit; } }

        public int DataBytes{ get { return line_bytes; } }

        public LinesQueue()
        {
            block_of_headers = new EchogramHeader[MAX_BUFF_LINES];
            for (int i = 0; i < MAX_BUFF_LINES; i++)
            {
                block_of_headers[i].Header = new byte[8];
            }

            // Starts with 3200-byte lines; the first write of a different length reallocates the
            // ring.
            init_block_of_lines(3200);

            disposed = false;
        }

        ~LinesQueue()
        {
            Dispose(false);
        }


        /// <summary>
        /// Вызывать обязательно при изменении line_bytes!
        /// </summary>
        /// <param name="line_bytes"></param>
        void init_block_of_lines(int line_bytes)
        {
            if(line_bytes > MAX_LINE_BYTES)
            {
                throw new ArgumentException("Line bytes = " + line_bytes);
            }

            this.line_bytes = line_bytes;

            // Slot i occupies bytes line_bytes*i up to line_bytes*(i+1); with 3200-byte lines the
            // ring holds 64000 bytes.
            block_of_lines = new byte[line_bytes * MAX_BUFF_LINES];
            
            // New semaphores replace the old ones, so any lines still queued are dropped and both
            // counters restart at zero.
            free_lines = new SemaphoreSlim(MAX_BUFF_LINES, MAX_BUFF_LINES);
            ready_lines = new SemaphoreSlim(0, MAX_BUFF_LINES);

            wr_count = 0;
            rd_count = 0;

            disposed = false;

            isInit = true;
        }

        /// <summary>
        /// After reset, line_bytes is 0, so the next write of any length reallocates the ring, and
        /// reads return false until then.
        /// </summary>
        public void reset()
        {
            line_bytes = 0;

            free_lines = new SemaphoreSlim(MAX_BUFF_LINES, MAX_BUFF_LINES);
            ready_lines = new SemaphoreSlim(0, MAX_BUFF_LINES);

            wr_count = 0;
            rd_count = 0;

            isInit = false;
        }

        public int available_lines()
        {
            // Snapshot only; the writer may add lines right after this returns.
            return ready_lines.CurrentCount;
        }


        public bool write_line_async(EchogramHeader header, IntPtr p_line, int line_bytes, int timeout_ms)
        {
            bool res = false;

            if (disposed)
            {
                throw new ObjectDisposedException("Resource was disposed.");
            }
            

            // Takes one free slot or returns false after timeout_ms, meaning the reader has fallen
            // behind by a full ring.
            if (free_lines.Wait(timeout_ms))
            {
                try
                {
                    if (this.line_bytes != line_bytes)
                    {
                        // A new line length starts a fresh empty ring, and the slot taken above
                        // belonged to the old semaphore. The reader copies under the same lock.
                        lock (lockObj) init_block_of_lines(line_bytes);
                        // Takes a slot from the new free_lines so its count matches the slot
                        // written below; it cannot block because the new ring is empty.
                        free_lines.Wait(0);
                        res = false;
                    }

                    lock (lockObj)
                    {
                        // Slot writes happen under lockObj so the reader never copies a
                        // half-written header and line pair.
                        block_of_headers[wr_count] = header;
                        Marshal.Copy(p_line, block_of_lines, line_bytes * wr_count, line_bytes);
                    }

                    wr_count++;

                    if (wr_count == MAX_BUFF_LINES)
                    {
                        wr_count = 0;
                    }

                    // Publishes the slot only after its data is copied in.
                    ready_lines.Release();

                    res = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // The slot taken above is given back, as no line was queued in it.
                    free_lines.Release();
                    res = false;
                }
            }
            else
            {
                Console.WriteLine("OVERFLOW!!!");
                res = false;
            }

            return res;
        }

        public bool read_line_async(EchogramHeader[] headers, byte[] lines, out int num_lines, out int str_bytes, int timeout_ms)
        {
            bool res = false;

            num_lines = 0;
            str_bytes = 0;

            if (disposed)
            {
                throw new ObjectDisposedException("Resource was disposed.");
            }

            // Waits without decrementing; ready_lines.Wait below takes each line one at a time
            // inside the lock.
            if (isInit && ready_lines.AvailableWaitHandle.WaitOne(timeout_ms))
            {
                try
                {
                    lock (lockObj)
                    {
                        // Reads at most MAX_BULK_LINES per call; headers needs that many entries
                        // and lines needs MAX_BULK_LINES*line_bytes bytes. Counted under the lock,
                        // as the writer starts a new ring of another line length under it.
                        int n_lines = Math.Min(MAX_BULK_LINES, ready_lines.CurrentCount);

                        num_lines = n_lines;
                        str_bytes = line_bytes;

                        for (int i = 0; i < n_lines; i++)
                        {
                            // Does not block here, because only this reader decrements ready_lines
                            // and at least n_lines were counted above.
                            ready_lines.Wait();

                            headers[i] = block_of_headers[rd_count];
                            System.Buffer.BlockCopy(block_of_lines, line_bytes * rd_count, lines, line_bytes * i, line_bytes);

                            rd_count++;

                            if (rd_count == MAX_BUFF_LINES)
                            {
                                rd_count = 0;
                            }

                            // Returns each slot only after it has been copied out, so the writer
                            // cannot overwrite unread data.
                            free_lines.Release();
                        }
                    }

                    res = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    res = false;
                }
            }
            else
            {
                res = false;
            }

            return res;
        }

        public void Dispose() // Реализация Dispose, которая вызовет Dispose(bool)
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // вызов SuppressFinalize исключает дополнительный вызов финализатора
        }

        // Шаблонный Dispose, кот. нужно вызывать для каждой владеющей ресурсом ссылки
        // Вызывать его нужно в явном или неявном блоке using
        // При явном вызове параметр = true -> true = освободить managed ресурсы, false = не освобождать managed ресурсы
        protected virtual void Dispose(bool disposing)
        {
            // Выполняем очистку, только если объект ещё не был очищен
            if (!this.disposed)
            {
                if (disposing) // если вызван явный Dispose (true)
                {
                    // очистка managed объектов, т.е. вызывает
                    // Dispose для managed ресурсов владемых ссылками
                    if (free_lines != null)
                    {
                        free_lines.Dispose();
                    }
                    if (ready_lines != null)
                    {
                        ready_lines.Dispose();
                    }
                }

                // Cleared in both the finalizer and Dispose paths, so a later call fails on the
                // disposed flag before it touches a semaphore.
                free_lines = null;
                ready_lines = null;

                // Устанавливаем переменную, показывающую, что очистка ресурсов уже
                // имела место
                this.disposed = true;
            }
        }
    }
}
