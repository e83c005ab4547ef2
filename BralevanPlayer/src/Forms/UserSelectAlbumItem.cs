using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Bralevan.Player.Data;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// One album to choose from: its cover on the left and its description as Text. A click
    /// anywhere on it raises ItemClick, a double click ItemDoubleClick; Selected highlights it.
    /// </summary>
    public class UserSelectAlbumItem : UserControl
    {
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _label = new Label();
        private bool _selected;
        private string _imageLocation;

        public event EventHandler ItemClick;
        public event EventHandler ItemDoubleClick;

        public UserSelectAlbumItem() {
            _picture.Dock = DockStyle.Left;
            _picture.Width = 80;
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _label.Dock = DockStyle.Fill;
            _label.TextAlign = ContentAlignment.MiddleLeft;
            _label.UseMnemonic = false;
            this.Controls.Add(_label);
            this.Controls.Add(_picture);

            foreach (Control c in new Control[] { this, _picture, _label }) {
                c.Click += new EventHandler(part_Click);
                c.DoubleClick += new EventHandler(part_DoubleClick);
            }
            this.Selected = false;
        }

        public override string Text {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        /// <summary>
        /// The cover is fetched in the background. A cover that cannot be fetched leaves the
        /// picture empty, and an answer for an older location is ignored.
        /// </summary>
        public string ImageLocation {
            get { return _imageLocation; }
            set {
                _imageLocation = value;
                _picture.Image = null;
                Uri uri;
                if (!Uri.TryCreate(value, UriKind.Absolute, out uri)) return;
                WebClient client = new WebClient();
                client.DownloadDataCompleted += new DownloadDataCompletedEventHandler(client_DownloadDataCompleted);
                client.DownloadDataAsync(uri, value);
            }
        }

        private void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e) {
            ((WebClient) sender).Dispose();
            if (e.Error != null || e.Cancelled || !Equals(e.UserState, _imageLocation)) return;
            try {
                _picture.Image = Image.FromStream(new MemoryStream(e.Result));
            }
            catch (ArgumentException) {}
        }

        public bool Selected {
            get { return _selected; }
            set {
                _selected = value;
                this.BackColor = value ? Colors.Red : Colors.White;
                this.ForeColor = value ? Colors.White : Colors.Black;
            }
        }

        private void part_Click(object sender, EventArgs e) {
            if (ItemClick != null) ItemClick(this, e);
        }

        private void part_DoubleClick(object sender, EventArgs e) {
            if (ItemDoubleClick != null) ItemDoubleClick(this, e);
        }
    }
}
