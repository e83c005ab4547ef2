using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Direction in which a GradientPanel blends from its first colour to its second.
    /// </summary>
    public enum GradientPanelOrientation
    {
        LeftToRight,
        TopToBottom
    }

    /// <summary>
    /// Panel whose background blends from LeftOrTopColor to RightOrBottomColor.
    /// </summary>
    public class GradientPanel : Panel
    {
        private Color _leftOrTopColor = Color.White;
        private Color _rightOrBottomColor = Color.Black;
        private GradientPanelOrientation _orientation = GradientPanelOrientation.LeftToRight;

        public GradientPanel()
        {
            // The whole gradient depends on the size, so every resize repaints all of it.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public Color LeftOrTopColor
        {
            get { return _leftOrTopColor; }
            set
            {
                _leftOrTopColor = value;
                Invalidate();
            }
        }

        public Color RightOrBottomColor
        {
            get { return _rightOrBottomColor; }
            set
            {
                _rightOrBottomColor = value;
                Invalidate();
            }
        }

        public GradientPanelOrientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            // A brush cannot be built on an empty rectangle, e.g. while the panel is minimised.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            LinearGradientMode mode = _orientation == GradientPanelOrientation.TopToBottom ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, _leftOrTopColor, _rightOrBottomColor, mode))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }
    }
}
