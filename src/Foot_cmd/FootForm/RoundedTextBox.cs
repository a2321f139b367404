/*
 * Draws a rounded outline in the foreground color over the text box after its normal painting,
 * from a closed path of four corner arcs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Foot_cmd.FootForm
{
    public class RoundedTextBox : TextBox
    {
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            using (GraphicsPath gPath = GetFigurePath(this.ClientRectangle, 20))
            using (Pen pen = new Pen(this.ForeColor))
            {
                pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                pevent.Graphics.DrawPath(pen, gPath);
            }
        }

        private GraphicsPath GetFigurePath(System.Drawing.Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // Each arc's bounding square is radius wide, so corners curve with half that radius;
            // for a 100x30 client area the squares sit at (0,0), (80,0), (80,10) and (0,10),
            // clockwise.
            path.AddArc(rect.Left, rect.Top, radius, radius, 180f, 90f);
            path.AddArc(rect.Right - radius, rect.Top, radius, radius, 270f, 90f);
            path.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0f, 90f);
            path.AddArc(rect.Left, rect.Bottom - radius, radius, radius, 90f, 90f);
            path.CloseFigure();

            return path;
        }
    }
}
