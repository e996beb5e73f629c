/*
 * Draws one echogram row as an amplitude trace into an off-screen buffer, with the header's raw
 * and corrected depths as horizontal lines. Buffer handling matches UserControl1: OnResize
 * reallocates and clears the buffer, OnPaint copies it to the screen and CleanUp releases it, so
 * drawing shows only after a repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QUALABEX
{
    public partial class UserControl2 : UserControl
    {
        BufferedGraphicsContext context;
        BufferedGraphics grafx;


        public UserControl2()
        {
            InitializeComponent();
            EnableDoubleBuffering();
            context = BufferedGraphicsManager.Current;
            context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
            grafx = context.Allocate(this.CreateGraphics(), new Rectangle(0, 0, this.Width, this.Height));
            this.Resize += new System.EventHandler(this.OnResize);
        }

        public void EnableDoubleBuffering()
        {
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);
            this.UpdateStyles();
        }

        private void OnResize(System.Object sender, System.EventArgs e)
        {
            try
            {
                context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
                if (grafx != null) { grafx.Dispose(); grafx = null; }
                using (Graphics g = this.CreateGraphics())
                    grafx = context.Allocate(g, new Rectangle(0, 0, this.Width, this.Height));
                grafx.Graphics.Clear(SystemColors.Window);
                this.Refresh();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Takes the same ring of rows and headers as UserControl1.DrawToBuffer; str_i is the row
        /// before count_str, wrapping to the last row when count_str is 0.
        /// </summary>
        public void DrawToBuffer(EchogramHeader[] headers, byte[] data, int data_width, int data_height, int count_str)
        {
            try
            {
                if (grafx.Graphics != null && data_width > 0 && data_height > 0 && count_str >= 0 && count_str < data_height)
                {
                    grafx.Graphics.Clear(SystemColors.Window);

                    int str_i = count_str - 1;
                    if (str_i < 0) { str_i = data_height - 1; }

                    Point[] points_amp;
                    GraphicsPath path_amp = new GraphicsPath();
                    // Start of the plotted row: data_width·(data_height − str_i − 1). With
                    // data_width 100, data_height 5 and count_str 2, str_i is 1 and the row starts
                    // at byte 300.
                    int pos_i = data_width * data_height - data_width * str_i - data_width;
                    float hr = (float)this.Height / data_width;
                    // Byte values 0–255 span the width and samples span the height, so each
                    // point's x is the amplitude and its y the sample index.
                    float wr = (float)this.Width / 256;
                    // Rows longer than 1600 samples are copied out and passed to
                    // StrMidle.Str_midle with a 1600-byte result array; that result is plotted
                    // instead, with hr recomputed for 1600 points.
                    if (data_width > 1600)
                    {
                        int new_dw = 1600;
                        hr = (float)(this.Height) / new_dw;
                        byte[] src_part = new byte[data_width];
                        for(int i = 0; i < data_width; ++i)
                        {
                            src_part[i] = data[pos_i + i];
                        }
                        byte[] res = new byte[new_dw];
                        StrMidle.Str_midle(src_part, res, data_width, new_dw);
                        points_amp = new Point[new_dw];
                        for (int i = 0; i < new_dw; i++)
                        {
                            points_amp[i] = new Point((int)res[i], i);
                        }
                        path_amp.AddLines(points_amp);
                    }
                    else
                    {
                        points_amp = new Point[data_width];
                        for (int i = 0; i < data_width; i++)
                        {
                            points_amp[i] = new Point((int)data[pos_i + i], i);
                        }
                        path_amp.AddLines(points_amp);
                    }
                    grafx.Graphics.ResetTransform();
                    grafx.Graphics.ScaleTransform(wr, hr);
                    Pen black = new Pen(Color.Black, 1);
                    // The pen gets the inverse of the world scale, so the trace stays one pixel
                    // wide however far the axes are stretched.
                    black.ScaleTransform(1/wr, 1/hr);
                    grafx.Graphics.DrawPath(black, path_amp);

                    Pen blue = new Pen(Color.Blue, 2);
                    Pen red = new Pen(Color.Red, 2);
                    EchogramHeader prev_head = headers[str_i];
                    // Depth lines need a positive scale width; otherwise only the amplitude trace
                    // is drawn.
                    if (prev_head.ScaleWidth > 0)
                    {
                        grafx.Graphics.ResetTransform();
                        // Same mapping as the echogram traces: offset from the window top
                        // (EndOfScale − ScaleWidth) times Height over ScaleWidth.
                        float depthPx = (prev_head.Depth - (prev_head.EndOfScale - prev_head.ScaleWidth)) * this.Height / prev_head.ScaleWidth;
                        grafx.Graphics.DrawLine(blue, 0, depthPx, this.Width, depthPx);
                        // The red line is drawn only when the corrected depth differs from the raw
                        // depth; a corrected depth at or above the window top is pinned to the top
                        // edge.
                        if (prev_head.Depth != prev_head.DepthCorrected)
                        {
                            if (prev_head.DepthCorrected > prev_head.EndOfScale - prev_head.ScaleWidth)
                            {
                                float depthCorr = (prev_head.DepthCorrected - (prev_head.EndOfScale - prev_head.ScaleWidth)) * this.Height / prev_head.ScaleWidth;
                                grafx.Graphics.DrawLine(red, 0, depthCorr, this.Width, depthCorr);
                            }
                            else
                            {
                                grafx.Graphics.DrawLine(red, 0, 0, this.Width, 0);
                            }
                        }
                    }
                    path_amp.Dispose();
                    black.Dispose();
                    blue.Dispose();
                    red.Dispose();
                }
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Copies the buffer only; all drawing happens in DrawToBuffer and OnResize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx != null)
            {
                grafx.Render(e.Graphics);
            }
        }

        public void CleanUp()
        {
            if (grafx != null)
            {
                grafx.Dispose();
                grafx = null;
            }
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
        }
    }
}
