using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// The echogram window of one sounder channel ('1' HF, '2' LF): the scrolling echogram
    /// (UserControl1) and the amplitude of the newest ping (UserControl2). ThreadReader queues the
    /// channel's lines in this window's LinesQueue; a timer on the UI thread moves them into the
    /// ring the controls draw.
    /// </summary>
    public class EchoForm : Form
    {
        #region fields
        /// <summary>
        /// The echogram UDP port, the command port + 1; set by main_parent on connecting.
        /// </summary>
        public static int port;

        private IContainer components;
        private UserControl1 userControl1;
        private UserControl2 userControl2;
        private Timer timerRead;

        private readonly char channel;
        private readonly LinesQueue queue = new LinesQueue();
        /// <summary>
        /// Set by CleanUp: from then on a close is not turned into a hide, so the program can exit.
        /// </summary>
        private bool cleanedUp = false;

        /// <summary>
        /// One read_line_async call gives at most MAX_BULK_LINES lines of at most MAX_LINE_BYTES.
        /// </summary>
        private readonly EchogramHeader[] bulkHeaders = new EchogramHeader[LinesQueue.MAX_BULK_LINES];
        private readonly byte[] bulkLines = new byte[LinesQueue.MAX_BULK_LINES * LinesQueue.MAX_LINE_BYTES];

        /// <summary>
        /// The ring DrawToBuffer expects: data_height rows of data_width bytes, one row per pixel
        /// column of the echogram. The line of header index i is data row data_height - 1 - i, and
        /// count_str is the next header index to write, so the newest line is count_str - 1.
        /// </summary>
        private EchogramHeader[] headers = new EchogramHeader[0];
        private byte[] data = new byte[0];
        private int data_width = 0;
        private int data_height = 0;
        private int count_str = 0;
        #endregion

        #region constructor
        public EchoForm(char channel)
        {
            this.channel = channel;
            InitializeComponent();
            Text = (channel == '1' ? "HF" : "LF") + " Echogram";
        }
        #endregion

        #region start, stop, CleanUp
        /// <summary>
        /// Shows the window, gives ThreadReader this channel's queue, enables the channel, starts
        /// the listener on port (a running one is kept) and starts reading the queue.
        /// </summary>
        public void start()
        {
            Show();
            if (channel == '1')
            {
                ThreadReader.init_hf(queue);
                ThreadReader.Ch1Enabled = true;
            }
            else
            {
                ThreadReader.init_lf(queue);
                ThreadReader.Ch2Enabled = true;
            }
            ThreadReader.start(port);
            timerRead.Start();
        }

        /// <summary>
        /// Stops reading and disables this channel; the listener ends only when the other channel
        /// is off too. ThreadReader.stop turns channel 1 off and ends the listener whenever
        /// channel 2 is off, so the LF window calls it only when channel 1 is off already.
        /// </summary>
        public void stop()
        {
            timerRead.Stop();
            if (channel == '1')
            {
                ThreadReader.Ch1Enabled = false;
                ThreadReader.stop();
            }
            else
            {
                ThreadReader.Ch2Enabled = false;
                if (!ThreadReader.Ch1Enabled)
                {
                    ThreadReader.stop();
                }
            }
        }

        /// <summary>
        /// Called by main_parent before it closes this window on exit.
        /// </summary>
        public void CleanUp()
        {
            cleanedUp = true;
            stop();
            userControl1.CleanUp();
            userControl2.CleanUp();
        }
        #endregion

        #region timerRead_Tick
        /// <summary>
        /// Moves the queued lines into the ring and redraws both controls when any came. At most
        /// a full queue is read per tick, so a flood of datagrams cannot hold the UI thread.
        /// </summary>
        private void timerRead_Tick(object sender, EventArgs e)
        {
            int num_lines, str_bytes, read = 0;
            while (read < LinesQueue.MAX_BUFF_LINES
                && queue.read_line_async(bulkHeaders, bulkLines, out num_lines, out str_bytes, 0) && num_lines > 0)
            {
                addLines(num_lines, str_bytes);
                read += num_lines;
            }
            if (read > 0 && data_height > 0)
            {
                userControl1.DrawToBuffer(headers, data, data_width, data_height, count_str);
                userControl2.DrawToBuffer(headers, data, data_width, data_height, count_str);
                userControl1.Invalidate();
                userControl2.Invalidate();
            }
        }

        /// <summary>
        /// Writes the lines read into the ring. A new line length or echogram width starts an
        /// empty ring, since UserControl1 draws one row per pixel column from the right edge.
        /// </summary>
        private void addLines(int num_lines, int str_bytes)
        {
            int width = userControl1.Width;
            if (str_bytes <= 0 || width <= 0)
            {
                return;
            }
            if (str_bytes != data_width || width != data_height)
            {
                data_width = str_bytes;
                data_height = width;
                headers = new EchogramHeader[data_height];
                data = new byte[data_width * data_height];
                count_str = 0;
            }
            for (int i = 0; i < num_lines; i++)
            {
                headers[count_str] = bulkHeaders[i];
                Buffer.BlockCopy(bulkLines, str_bytes * i, data, data_width * (data_height - 1 - count_str), data_width);
                count_str = (count_str + 1) % data_height;
            }
        }
        #endregion

        #region closing
        /// <summary>
        /// The user's close hides the window and stops its channel, as its toolbar button does;
        /// after CleanUp, or when the program itself exits, the close goes through.
        /// </summary>
        private void EchoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!cleanedUp && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new Container();
            this.userControl1 = new UserControl1();
            this.userControl2 = new UserControl2();
            this.timerRead = new Timer(this.components);
            this.SuspendLayout();
            // 
            // userControl1
            // 
            this.userControl1.Dock = DockStyle.Fill;
            this.userControl1.Name = "userControl1";
            // 
            // userControl2
            // 
            this.userControl2.Dock = DockStyle.Right;
            this.userControl2.Name = "userControl2";
            this.userControl2.Width = 160;
            // 
            // timerRead
            // 
            this.timerRead.Interval = 50;
            this.timerRead.Tick += new EventHandler(this.timerRead_Tick);
            // 
            // EchoForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.userControl1);
            this.Controls.Add(this.userControl2);
            this.MinimumSize = new Size(300, 200);
            this.Name = "EchoForm";
            this.FormClosing += new FormClosingEventHandler(this.EchoForm_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
