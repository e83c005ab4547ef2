using System;
using System.Drawing;
using System.Windows.Forms;
using Bralevan.Player.Data;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Panel with a title strip along its top. Docked children are laid out below the strip.
    /// </summary>
    public class HeadedPanel : Panel
    {
        /// <summary>
        /// Height of the title strip in pixels, room for one line of 8.25pt bold text.
        /// </summary>
        private const int HEADER_HEIGHT = 17;

        private string _headerText = string.Empty;

        public HeadedPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                _headerText = value;
                Invalidate(new Rectangle(Point.Empty, HeaderSize));
            }
        }

        /// <summary>
        /// Size of the title strip: the full client width by the strip height.
        /// </summary>
        public Size HeaderSize
        {
            get { return new Size(ClientSize.Width, HEADER_HEIGHT); }
        }

        /// <summary>
        /// The area for docked children starts below the title strip, e.g. a child docked to fill
        /// a 273 pixel high panel is placed at y 17 and is 256 high.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = base.DisplayRectangle;
                return new Rectangle(rect.X, rect.Y + HEADER_HEIGHT, rect.Width, Math.Max(0, rect.Height - HEADER_HEIGHT));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(Point.Empty, HeaderSize);
            TextRenderer.DrawText(e.Graphics, _headerText, Font, new Rectangle(header.X + 2, header.Y, header.Width - 2, header.Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            using (Pen pen = new Pen(Colors.Grey))
            {
                e.Graphics.DrawLine(pen, header.Left, header.Bottom - 1, header.Right, header.Bottom - 1);
            }
        }
    }
}
