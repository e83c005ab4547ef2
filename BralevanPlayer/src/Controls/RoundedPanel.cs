/*
 * Paints a panel as a rounded rectangle filled with BackColor and outlined with ForeColor, after
 * drawing the parent's background and content behind it, so the corners outside the curve show the
 * parent. A resize invalidates the panel so the shape is redrawn at the new size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bralevan.Player.Controls {
    internal class RoundedPanel : Panel {
        private void PaintParentBackground(PaintEventArgs e) {
            if (Parent != null) {
                // These are the panel's bounds in parent coordinates; shifting by minus the origin
                // lets the parent paint at its own positions, clipped to the area under the panel.
                Rectangle location = new Rectangle(Left, Top, Width, Height);
                e.Graphics.TranslateTransform(-location.X, -location.Y);
                try {
                    using(PaintEventArgs e2 = new PaintEventArgs(e.Graphics, location)) {
                        e2.Graphics.SetClip(location);
                        InvokePaintBackground(Parent, e2);
                        InvokePaint(Parent, e2);
                    }
                } finally {
                    // Undoes the shift even if the parent's painting throws, so the panel's own
                    // drawing uses client coordinates.
                    e.Graphics.TranslateTransform(location.X, location.Y);
                }
            } else {
                e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            if(!DesignMode) {
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            }
            
            PaintParentBackground(e);
            // One pixel less on each side so the right and bottom border lines stay inside the
            // client area.
            var path = Utils.CreateRoundedRectanglePath(new Point(0,0), new Size(Size.Width-1, Size.Height-1));

            using(var brush = new SolidBrush(BackColor)) {
                e.Graphics.FillPath(brush, path);
            }

            using(var pen = new Pen(ForeColor)) {
                // Draw borders
                pen.Width = 1;
                e.Graphics.DrawPath(pen, path);
            }
            path.Dispose();
        }

        protected override void OnResize(System.EventArgs eventargs) {
            base.OnResize(eventargs);
            Invalidate();
        }
    }
}
