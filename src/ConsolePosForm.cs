using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QUALABEX
{
    /// <summary>
    /// Position console: shows the text datagrams that ThreadPosReader receives on the command port
    /// and records them into a file chosen with REC. The reader keeps running while the window is
    /// hidden; only CleanUp stops it.
    /// </summary>
    public class ConsolePosForm : Form
    {
        private IContainer components;
        private ToolStrip toolStripRec;
        private ToolStripButton toolStripButtonRec;
        private ToolStripButton toolStripButtonPause;
        private ToolStripButton toolStripButtonStop;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelReader;
        private ToolStripStatusLabel toolStripStatusLabelFile;
        private ToolStripStatusLabel toolStripStatusLabelSize;
        private TextBox textBoxPos;

        /// <summary>
        /// When the shown text passes MAX_TEXT_LENGTH characters, it is cut back to about
        /// KEEP_TEXT_LENGTH, at a line start.
        /// </summary>
        private const int MAX_TEXT_LENGTH = 32000;
        private const int KEEP_TEXT_LENGTH = 16000;

        /// <summary>
        /// The file being recorded into, null when not recording. The reader writes to it from its
        /// own thread, so it is closed only after disable_rec.
        /// </summary>
        private FileStream recFile = null;
        private bool recPaused = false;

        #region constructor
        /// <summary>
        /// The reader raises its static events without a null check, so the handlers are attached
        /// once here, before init can start it.
        /// </summary>
        public ConsolePosForm()
        {
            InitializeComponent();
            ThreadPosReader.msg_async += new MessageHandler(onPosText);
            ThreadPosReader.msg2_async += new MessageHandler(onReaderStatus);
            ThreadPosReader.len_async += new LenHandler(onRecordedLength);
            updateRecButtons();
        }
        #endregion

        #region init, CleanUp
        /// <summary>
        /// Called each time main_parent shows the window. The reader is started only when it is not
        /// running already, so showing the window again keeps the running reader and its recording.
        /// </summary>
        public void init(int port)
        {
            if (ThreadPosReader.Stopped)
            {
                toolStripStatusLabelReader.Text = "Listening on UDP port " + port;
                ThreadPosReader.start(port);
            }
        }

        /// <summary>
        /// Stops the reader and closes the file being recorded, if any.
        /// </summary>
        public void CleanUp()
        {
            ThreadPosReader.stop();
            stopRecording();
        }
        #endregion

        #region reader events
        /// <summary>
        /// The reader's events arrive on its own thread and are passed to the UI thread. Nothing is
        /// shown before the window has a handle or after it is disposed.
        /// </summary>
        private void runOnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }

        private void onPosText(string text)
        {
            runOnUi(() => showText(text));
        }

        private void onReaderStatus(string message)
        {
            runOnUi(() => toolStripStatusLabelReader.Text = message);
        }

        private void onRecordedLength(long len)
        {
            runOnUi(() => toolStripStatusLabelSize.Text = len + " bytes");
        }

        /// <summary>
        /// Appends one datagram as a line and drops the oldest lines once the text grows past
        /// MAX_TEXT_LENGTH.
        /// </summary>
        private void showText(string text)
        {
            toolStripStatusLabelReader.Text = "Receiving";
            if (!text.EndsWith("\n"))
            {
                text += Environment.NewLine;
            }
            textBoxPos.AppendText(text);
            if (textBoxPos.TextLength > MAX_TEXT_LENGTH)
            {
                string all = textBoxPos.Text;
                int cut = all.IndexOf('\n', all.Length - KEEP_TEXT_LENGTH);
                textBoxPos.Text = all.Substring(cut + 1);
                textBoxPos.SelectionStart = textBoxPos.TextLength;
                textBoxPos.ScrollToCaret();
            }
        }
        #endregion

        #region recording
        /// <summary>
        /// Opens path, replacing any file there, and turns recording on in the reader.
        /// </summary>
        private void startRecording(string path)
        {
            try
            {
                recFile = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
            }
            catch (Exception ex)
            {
                toolStripStatusLabelFile.Text = "File error: " + ex.Message;
                return;
            }
            recPaused = false;
            ThreadPosReader.enable_rec(recFile);
            toolStripStatusLabelFile.Text = "Recording " + path;
            toolStripStatusLabelSize.Text = "0 bytes";
            updateRecButtons();
        }

        /// <summary>
        /// Turns recording off before closing the file, so the reader no longer writes to it.
        /// </summary>
        private void stopRecording()
        {
            if (recFile == null)
            {
                return;
            }
            ThreadPosReader.disable_rec();
            toolStripStatusLabelFile.Text = "Recorded " + recFile.Name;
            recFile.Close();
            recFile = null;
            recPaused = false;
            updateRecButtons();
        }

        private void updateRecButtons()
        {
            bool recording = recFile != null;
            toolStripButtonRec.Enabled = !recording;
            toolStripButtonRec.Image = recording ? QUALABEX.Properties.Resources.REC_g : QUALABEX.Properties.Resources.REC_b;
            toolStripButtonPause.Enabled = recording;
            toolStripButtonPause.Text = recPaused ? "RESUME" : "PAUSE";
            toolStripButtonPause.Image = recPaused ? QUALABEX.Properties.Resources.pause_g : QUALABEX.Properties.Resources.pause_b;
            toolStripButtonStop.Enabled = recording;
        }

        private void toolStripButtonRec_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = "Record position to";
                dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dialog.FileName = "position_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    startRecording(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Pausing keeps the file open; resuming appends to it again.
        /// </summary>
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            if (recFile == null)
            {
                return;
            }
            if (recPaused)
            {
                ThreadPosReader.rec_pause_off();
                toolStripStatusLabelFile.Text = "Recording " + recFile.Name;
            }
            else
            {
                ThreadPosReader.rec_pause_on();
                toolStripStatusLabelFile.Text = "Paused " + recFile.Name;
            }
            recPaused = !recPaused;
            updateRecButtons();
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            stopRecording();
        }
        #endregion

        #region closing
        /// <summary>
        /// Closing only hides the window; the reader and any recording go on.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStripRec = new ToolStrip();
            this.toolStripButtonRec = new ToolStripButton();
            this.toolStripButtonPause = new ToolStripButton();
            this.toolStripButtonStop = new ToolStripButton();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelReader = new ToolStripStatusLabel();
            this.toolStripStatusLabelFile = new ToolStripStatusLabel();
            this.toolStripStatusLabelSize = new ToolStripStatusLabel();
            this.textBoxPos = new TextBox();
            this.toolStripRec.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripRec
            // 
            this.toolStripRec.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripRec.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonRec,
            this.toolStripButtonPause,
            this.toolStripButtonStop});
            this.toolStripRec.Name = "toolStripRec";
            // 
            // toolStripButtonRec
            // 
            this.toolStripButtonRec.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.toolStripButtonRec.Image = QUALABEX.Properties.Resources.REC_b;
            this.toolStripButtonRec.Name = "toolStripButtonRec";
            this.toolStripButtonRec.Text = "REC";
            this.toolStripButtonRec.Click += new EventHandler(this.toolStripButtonRec_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.toolStripButtonPause.Image = QUALABEX.Properties.Resources.pause_b;
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Text = "PAUSE";
            this.toolStripButtonPause.Click += new EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.toolStripButtonStop.Image = QUALABEX.Properties.Resources.stop_b;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Text = "STOP";
            this.toolStripButtonStop.Click += new EventHandler(this.toolStripButtonStop_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabelReader,
            this.toolStripStatusLabelFile,
            this.toolStripStatusLabelSize});
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabelReader
            // 
            this.toolStripStatusLabelReader.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabelReader.Name = "toolStripStatusLabelReader";
            this.toolStripStatusLabelReader.Text = "Not listening";
            // 
            // toolStripStatusLabelFile
            // 
            this.toolStripStatusLabelFile.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabelFile.Name = "toolStripStatusLabelFile";
            this.toolStripStatusLabelFile.Spring = true;
            this.toolStripStatusLabelFile.TextAlign = ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelFile.Text = "Not recording";
            // 
            // toolStripStatusLabelSize
            // 
            this.toolStripStatusLabelSize.Name = "toolStripStatusLabelSize";
            this.toolStripStatusLabelSize.Text = "0 bytes";
            // 
            // textBoxPos
            // 
            this.textBoxPos.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxPos.Dock = DockStyle.Fill;
            this.textBoxPos.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxPos.Multiline = true;
            this.textBoxPos.Name = "textBoxPos";
            this.textBoxPos.ReadOnly = true;
            this.textBoxPos.ScrollBars = ScrollBars.Both;
            this.textBoxPos.WordWrap = false;
            // 
            // ConsolePosForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.textBoxPos);
            this.Controls.Add(this.toolStripRec);
            this.Controls.Add(this.statusStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "ConsolePosForm";
            this.Text = "Position console";
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.toolStripRec.ResumeLayout(false);
            this.toolStripRec.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
