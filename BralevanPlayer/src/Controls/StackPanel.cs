using System;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Panel that stacks its visible children from top to bottom in the order they were added,
    /// each stretched to the panel's width less the padding and the child's margins. With
    /// AutoHeight the panel takes the height of the stack; without it the panel keeps its size
    /// and scrolls when AutoScroll is set.
    /// </summary>
    public class StackPanel : Panel
    {
        private bool _autoHeight = true;

        public bool AutoHeight
        {
            get { return _autoHeight; }
            set
            {
                _autoHeight = value;
                PerformLayout();
            }
        }

        /// <summary>
        /// The stack is placed before the base layout runs, so the scroll range worked out there
        /// already sees the new child bounds. If that shows or hides the scroll bar, the stack is
        /// placed again for the new width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            bool scrollBar = VerticalScroll.Visible;
            PlaceChildren();
            base.OnLayout(levent);
            if (VerticalScroll.Visible != scrollBar)
            {
                PlaceChildren();
                base.OnLayout(levent);
            }
        }

        private void PlaceChildren()
        {
            int x = Padding.Left + AutoScrollPosition.X;
            int y = Padding.Top + AutoScrollPosition.Y;
            int width = ClientSize.Width - Padding.Horizontal;
            // Mono draws the scroll bar over the client area instead of taking it out, which shows
            // as a client width that, with the bar added, exceeds the control's width.
            if (VerticalScroll.Visible && ClientSize.Width + SystemInformation.VerticalScrollBarWidth > Width)
            {
                width -= SystemInformation.VerticalScrollBarWidth;
            }
            foreach (Control child in Controls)
            {
                // Hidden children take no room, e.g. the items of a collapsed group.
                if (!child.Visible)
                {
                    continue;
                }
                y += child.Margin.Top;
                child.SetBounds(x + child.Margin.Left, y, Math.Max(0, width - child.Margin.Horizontal), child.Height);
                y += child.Height + child.Margin.Bottom;
            }
            if (_autoHeight)
            {
                Height = y - AutoScrollPosition.Y + Padding.Bottom;
            }
        }

        /// <summary>
        /// Children count as hidden while the panel itself is hidden, e.g. while a view is being
        /// refilled, so the stack is placed again once the panel is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                PerformLayout();
            }
        }
    }
}
