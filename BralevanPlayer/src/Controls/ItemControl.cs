using System;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// A list item whose parts raise their clicks and mouse events as the item's own, so handlers
    /// see the item as sender.
    /// </summary>
    public abstract class ItemControl : UserControl
    {
        /// <summary>
        /// Hooks a part so its clicks and mouse events are raised by the item, with mouse
        /// positions turned into item coordinates.
        /// </summary>
        protected void ForwardEvents(Control part)
        {
            part.Click += new EventHandler(part_Click);
            part.DoubleClick += new EventHandler(part_DoubleClick);
            part.MouseDown += new MouseEventHandler(part_MouseDown);
            part.MouseMove += new MouseEventHandler(part_MouseMove);
            part.MouseUp += new MouseEventHandler(part_MouseUp);
        }

        private void part_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void part_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        private void part_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(Utils.GetSubControlMouseEventArgs(sender, e));
        }

        private void part_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(Utils.GetSubControlMouseEventArgs(sender, e));
        }

        private void part_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(Utils.GetSubControlMouseEventArgs(sender, e));
        }
    }
}
