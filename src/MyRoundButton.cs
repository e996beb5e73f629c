/*
 * Clips this button to the ellipse filling its client area, rebuilding that region on every paint
 * before the base button draws.
 */
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace QUALABEX
{
    public class MyRoundButton : Button
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            using (GraphicsPath grPath = new GraphicsPath())
            {
                grPath.AddEllipse(0, 0, ClientSize.Width, ClientSize.Height);
                // The replaced region is disposed only after the new one is assigned, so each
                // repaint frees its predecessor's resources.
                Region old = this.Region;
                this.Region = new Region(grPath);
                if (old != null) old.Dispose();
            }
            base.OnPaint(e);
        }
    }
}
