/*
 * Paints an echogram into an off-screen buffer and copies that buffer to the screen when the
 * control paints. The host passes a ring of byte rows, a header for each row and the ring's write
 * position. DrawToBuffer unrolls the ring into an 8-bit indexed bitmap, colours it through the
 * palette built by init_palette and draws it turned on its side. It then adds depth-scale labels,
 * grid lines and depth traces taken from the headers. OnPaint only copies the finished buffer, so
 * new drawing shows only after a repaint; OnResize reallocates and clears the buffer, and CleanUp
 * releases it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace QUALABEX
{
    public partial class UserControl1 : UserControl
    {
        BufferedGraphicsContext context;
        BufferedGraphics grafx;
        /// <summary>
        /// Palette for the 8-bit bitmap, indexed by data byte value; init_palette fills it and
        /// DrawToBuffer copies it into every bitmap it builds.
        /// </summary>
        Color[] colors = new Color[256];
        private bool isSepia;


        public UserControl1()
        {
            InitializeComponent();
            // UserPaint plus AllPaintingInWmPaint stop the background from being erased
            // separately, so OnPaint's buffer copy is the only drawing.
            EnableDoubleBuffering();
            context = BufferedGraphicsManager.Current;
            // MaximumBuffer is one pixel above the control size because BufferedGraphicsContext
            // serves requests larger than MaximumBuffer with a temporary buffer instead of its
            // reusable one.
            context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
            grafx = context.Allocate(this.CreateGraphics(), new Rectangle(0, 0, this.Width, this.Height));
            isSepia = true;
            init_palette(isSepia);
            // Without this handler the buffer would keep the size the control had at construction.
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

        /// <summary>
        /// Fills colors in reverse, so byte 0 gets the brightest entry and byte 255 gets black in
        /// both schemes; the parameter chooses the scheme, not the isSepia field.
        /// </summary>
        public void init_palette(bool isSepia)
        {
            if (isSepia == true)
            {
                for (int i = 0; i < 256; i++)
                {
                    // Red grows as a square root, green linearly and blue as a fourth power, each
                    // reaching 255 at i=255. For i=64: red 16·8=128, green 64, blue 64⁴/65025/255
                    // ≈ 1.01, cast to 1, stored at index 191.
                    colors[255 - i] = Color.FromArgb(255, (byte)(16 * Math.Sqrt(i)), (byte)(i), (byte)((double)i*i*i*i/65025/255));
                }
            }
            else
            {
                for (int i = 0; i < 256; i++)
                {
                    // Equal channels give a grey ramp, from white at index 0 to black at index
                    // 255.
                    colors[255 - i] = Color.FromArgb(255, (byte)(i), (byte)(i), (byte)(i));
                }
            }
        }

        private void OnResize(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Must change before Allocate so the new size stays within MaximumBuffer.
                context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
                // The old buffer is freed first because its surface no longer matches the
                // control's size.
                if (grafx != null) { grafx.Dispose(); grafx = null; }
                using (Graphics g = this.CreateGraphics())
                    grafx = context.Allocate(g, new Rectangle(0, 0, this.Width, this.Height));
                // The new buffer starts blank, and Refresh shows it blank; the echogram returns
                // only with the next DrawToBuffer call and repaint.
                grafx.Graphics.Clear(SystemColors.Window);
                this.Refresh();
            }
            catch (Exception ex)
            {
                // Failures are only printed to the console, and the buffer stays in whatever state
                // it reached.
                System.Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Redraws the whole buffer on each call. data holds data_height rows of data_width bytes;
        /// bitmap row 0 takes data row count_str, and the row just before it, wrapping, is treated
        /// as newest. Nothing is drawn when grafx or data is null, a size is not positive, or
        /// count_str is outside 0..data_height-1.
        /// </summary>
        public void DrawToBuffer(EchogramHeader[] headers, byte[] data, int data_width, int data_height, int count_str)
        {
            try
            {
                if (grafx != null && data != null && data_width > 0 && data_height > 0 && count_str >= 0 && count_str < data_height)
                {
                    grafx.Graphics.Clear(SystemColors.Window);
                    // Vertical scale that makes data_width samples fill the control height, e.g.
                    // 400 px over 800 samples gives 0.5.
                    float hr = (float)this.Height / data_width;

                    Bitmap bitmap = new Bitmap(data_width, data_height, PixelFormat.Format8bppIndexed);
                    Rectangle rect = new Rectangle(0, 0, data_width, data_height);
                    BitmapData bmpData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                    IntPtr ptr = bmpData.Scan0;
                    // The ring is unrolled into chronological order. The count_str rows stored at
                    // the end of data go to the top of the bitmap, and the rest follow. For
                    // example, with data_height=5, width=1, count_str=2: data[3..4] are copied
                    // first, then data[0..2]. Each row starts at its bitmap stride, which pads a
                    // width that is not a multiple of four.
                    for (int row = 0; row < data_height; row++)
                        Marshal.Copy(data, data_width * ((row + data_height - count_str) % data_height), IntPtr.Add(ptr, bmpData.Stride * row), data_width);
                    bitmap.UnlockBits(bmpData);
                    // Palette is read, edited and assigned back because Bitmap.Palette returns a
                    // copy; changing its entries alone would not alter the bitmap.
                    ColorPalette cp = bitmap.Palette;

                    for (int i = 0; i < 256; i++)
                    {
                        cp.Entries[i] = colors[i];
                    }
                    bitmap.Palette = cp;



                    // Transforms act on the image in reverse order: rotated 90 degrees, stretched
                    // by hr, then shifted right by Width. Bitmap column x lands at screen y = x·hr
                    // and bitmap row r at screen x = Width − r.
                    grafx.Graphics.ResetTransform();
                    grafx.Graphics.TranslateTransform(this.Width, 0);
                    grafx.Graphics.ScaleTransform(1, hr);
                    grafx.Graphics.RotateTransform(90);
                    grafx.Graphics.DrawImage(bitmap, new Point(0, 0));
                    bitmap.Dispose();

                    //Подписи меток
                    GraphicsPath pathCorr = new GraphicsPath();
                    GraphicsPath pathDip = new GraphicsPath();
                    StringFormat stringFormat = new StringFormat();
                    Font myFont = new Font("Arial", 10);
                    SolidBrush myBrush = new SolidBrush(Color.Black);
                    Pen lightgreen = new Pen(Color.LightGreen, 1);
                    lightgreen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    Pen red = new Pen(Color.Red, 1);
                    Pen blue = new Pen(Color.Blue, 1);
                    // Newest header, the one before count_str with wrap-around; count_str 0 with 5
                    // rows gives index 4. Its scale drives all labels and traces.
                    int str_i = count_str -1;
                    if (str_i < 0) { str_i = data_height - 1; }
                    EchogramHeader prev_head = headers[str_i];
                    // Without a positive scale width in that header, labels and traces are skipped
                    // and only the bitmap shows.
                    if (prev_head.ScaleWidth > 0)
                    {
                        stringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Near;
                        // The scale is split into ten equal bands, in pixels and in scale units
                        // alike.
                        float v_step_px = (float)this.Height / 10;
                        float v_step_m = (float)prev_head.ScaleWidth / 10;
                        grafx.Graphics.ResetTransform();

                        // Labels divide scale values by 100 here and by 10 in the other branch.
                        // With EndOfScale 5000 and ScaleWidth 2000: top 30.0, grid labels 32.0 to
                        // 48.0 in steps of 2.0, bottom 50.0.
                        if (prev_head.Header[7] == 77) //77 = M
                        {
                            /////Надпись вверху/////
                            float TextNumberM = ((float)prev_head.EndOfScale - prev_head.ScaleWidth) / 100;
                            grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), 0, stringFormat);
                            /////Надпись посередине/////
                            for (int i = 1; i < 10; i++)
                            {
                                grafx.Graphics.DrawLine(lightgreen, 0, v_step_px * i, this.Width, v_step_px * i);
                                TextNumberM = (prev_head.EndOfScale - prev_head.ScaleWidth + (v_step_m) * i) / 100;
                                grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), v_step_px * i, stringFormat);
                            }
                            /////Надпись внизу/////
                            stringFormat.LineAlignment = StringAlignment.Far;
                            // Far line alignment keeps the bottom label above the lower edge
                            // rather than below it.
                            TextNumberM = (float)prev_head.EndOfScale / 100;
                            grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), (this.Height), stringFormat);
                        }
                        else
                        {
                            /////Надпись вверху/////
                            float TextNumberM = ((float)prev_head.EndOfScale - prev_head.ScaleWidth)/10;
                            grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), 0, stringFormat);
                            /////Надпись посередине/////
                            for (int i = 1; i < 10; i++)
                            {
                                grafx.Graphics.DrawLine(lightgreen, 0, v_step_px * i, this.Width, v_step_px * i);
                                TextNumberM = (((float)prev_head.EndOfScale - prev_head.ScaleWidth + (v_step_m) * i))/10;
                                grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), v_step_px * i, stringFormat);
                            }
                            /////Надпись внизу/////
                            stringFormat.LineAlignment = StringAlignment.Far;
                            TextNumberM = ((float)prev_head.EndOfScale) / 10;
                            grafx.Graphics.DrawString(TextNumberM.ToString("F1"), myFont, myBrush, (this.Width - 5), (this.Height), stringFormat);
                        }


                        // Trace points have x from 1 for the oldest row to data_height for the
                        // newest, and y as the depth mapped into that header's window.
                        Point[] pointsHeader = new Point[data_height];
                        Point[] pointsCorr = new Point[data_height];
                        bool exist_corr = false;
                        // Walks headers backwards from the newest, wrapping at 0, and fills the
                        // arrays from their right end so the oldest row ends up first.
                        int prev_head_idx = str_i;
                        for (int i = 0; i < data_height; i++)
                        {
                            int prev_head_depth = headers[prev_head_idx].Depth;
                            int prev_head_depthCorr = headers[prev_head_idx].DepthCorrected;
                            // The red trace appears only if at least one header has a corrected
                            // depth that differs from its raw depth.
                            if (prev_head_depth != prev_head_depthCorr)
                            {
                                exist_corr = true;
                            }
                            int prev_head_eos = headers[prev_head_idx].EndOfScale;
                            float prev_head_sw = headers[prev_head_idx].ScaleWidth;
                            if (prev_head_sw > 0)
                            {
                                // Offset from the window top (EndOfScale − ScaleWidth) times
                                // Height over ScaleWidth. With EndOfScale 5000, ScaleWidth 2000,
                                // depth 3500 and Height 400: (3500 − 3000)·400/2000 = 100.
                                int prev_head_pos_px = (int)Math.Round((float)((prev_head_depth - (prev_head_eos - prev_head_sw)) * this.Height /prev_head_sw));
                                int prev_head_Corr_px = (int)Math.Round((float)((prev_head_depthCorr - (prev_head_eos - prev_head_sw)) * this.Height / prev_head_sw));
                                pointsHeader[data_height - i - 1] = new Point(data_height - i, prev_head_pos_px);
                                pointsCorr[data_height - i - 1] = new Point(data_height - i, prev_head_Corr_px);
                            }
                            else
                            {
                                // A header without a scale width reuses the point to its right,
                                // which belongs to the next newer row and is already filled.
                                pointsHeader[data_height - i - 1] = pointsHeader[data_height - i];
                                pointsCorr[data_height - i - 1] = pointsCorr[data_height - i];
                            }
                            --prev_head_idx;
                            if (prev_head_idx < 0) { prev_head_idx = data_height - 1; }
                        }
                        // Traces use the identity transform set before the labels, so x is in
                        // plain pixels from the left edge.
                        pathDip.AddLines(pointsHeader);
                        grafx.Graphics.DrawPath(blue, pathDip);
                        if(exist_corr == true)
                        {
                            pathCorr.AddLines(pointsCorr);
                            grafx.Graphics.DrawPath(red, pathCorr);
                        }
                    }
                    pathCorr.Dispose();
                    pathDip.Dispose();
                    myFont.Dispose();
                    myBrush.Dispose();
                    lightgreen.Dispose();
                    red.Dispose();
                    blue.Dispose();
                    stringFormat.Dispose();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Only copies the buffer; a repaint shows whatever DrawToBuffer or OnResize drew last.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx != null)
            {
                grafx.Render(e.Graphics);
            }
        }

        /// <summary>
        /// After this OnPaint draws nothing, and DrawToBuffer returns without drawing because grafx
        /// is null.
        /// </summary>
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
