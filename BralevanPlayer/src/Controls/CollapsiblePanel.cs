using System;
using System.Windows.Forms;
using Bralevan.Player.Properties;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Group in a stacked list: a CollapseControl header on top and the group's items below it,
    /// all stacked and sized to fit. Clicking the header hides or shows the items.
    /// </summary>
    public class CollapsiblePanel<T> : StackPanel where T : Control, new()
    {
        private readonly CollapseControl<T> _header;

        public CollapsiblePanel()
        {
            AutoHeight = true;
            _header = new CollapseControl<T>(Resources.Right_blk, Resources.Down_blk, true);
            // CollapseControl toggles IsExpanded from its own Click handler, which was added
            // first, so this handler already sees the new state.
            _header.Click += new EventHandler(header_Click);
            Controls.Add(_header);
        }

        public CollapseControl<T> Header
        {
            get { return _header; }
        }

        private void header_Click(object sender, EventArgs e)
        {
            SuspendLayout();
            foreach (Control item in Controls)
            {
                if (item != _header)
                {
                    item.Visible = _header.IsExpanded;
                }
            }
            ResumeLayout();
        }
    }
}
