using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// A menu entry showing an album as a <see cref="UserSelectAlbumItem"/>: cover and
    /// description, highlighted when ItemSelected. Clicking it clicks the menu entry.
    /// </summary>
    public class ToolStripAlbumMenuItem : ToolStripControlHost
    {
        public ToolStripAlbumMenuItem() : base(new UserSelectAlbumItem()) {
            this.AlbumItem.MinimumSize = new Size(300, 80);
            this.AlbumItem.ItemClick += new EventHandler(AlbumItem_ItemClick);
        }

        private UserSelectAlbumItem AlbumItem {
            get { return (UserSelectAlbumItem) this.Control; }
        }

        public string ItemText {
            get { return this.AlbumItem.Text; }
            set { this.AlbumItem.Text = value; }
        }

        public bool ItemSelected {
            get { return this.AlbumItem.Selected; }
            set { this.AlbumItem.Selected = value; }
        }

        public string ImageLocation {
            get { return this.AlbumItem.ImageLocation; }
            set { this.AlbumItem.ImageLocation = value; }
        }

        /// <summary>
        /// Only an explicit Dispose releases the hosted control. Mono also does it from the
        /// finalizer thread, which fails on menu entries dropped without being disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) base.Dispose(disposing);
        }

        private void AlbumItem_ItemClick(object sender, EventArgs e) {
            this.PerformClick();
            ToolStripLabelTextBoxMenuItem.CloseMenu(this);
        }
    }
}
