using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Combo box that draws its own items in its ForeColor on its BackColor, with an optional
    /// colour for the highlighted item, a fixed item height and a border colour for the flat and
    /// popup styles. Items are drawn here only when DrawMode is an owner-draw mode.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        private const int WM_PAINT = 0x000F;

        private Color? _flatOrPopupStyleBorderColor;
        private int? _forcedHeight;
        private Color? _hoverColor;

        /// <summary>
        /// Border drawn over the control when FlatStyle is Flat or Popup; null keeps the usual
        /// border.
        /// </summary>
        public Color? FlatOrPopupStyleBorderColor
        {
            get { return _flatOrPopupStyleBorderColor; }
            set
            {
                _flatOrPopupStyleBorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Item height that replaces the one taken from the font; e.g. 19 gives a 25 pixel high
        /// drop-down list.
        /// </summary>
        public int? ForcedHeight
        {
            get { return _forcedHeight; }
            set
            {
                _forcedHeight = value;
                if (value.HasValue)
                {
                    ItemHeight = value.Value;
                }
            }
        }

        /// <summary>
        /// Background of the highlighted item in the list; null uses the system highlight colour.
        /// </summary>
        public Color? HoverColor
        {
            get { return _hoverColor; }
            set { _hoverColor = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The edit part shows the selected item, and it is not painted as highlighted.
            bool highlighted = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit;
            Color back = highlighted ? (_hoverColor ?? SystemColors.Highlight) : BackColor;
            Color fore = highlighted && !_hoverColor.HasValue ? SystemColors.HighlightText : ForeColor;

            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, fore,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
            base.OnDrawItem(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The border is drawn after the control has painted itself, so it lies on top.
            if (m.Msg == WM_PAINT && _flatOrPopupStyleBorderColor.HasValue
                && (FlatStyle == FlatStyle.Flat || FlatStyle == FlatStyle.Popup))
            {
                using (Graphics g = CreateGraphics())
                using (Pen pen = new Pen(_flatOrPopupStyleBorderColor.Value))
                {
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
