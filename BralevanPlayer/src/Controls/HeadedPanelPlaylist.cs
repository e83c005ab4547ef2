using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Panel with a header that shows "Import" and "Export" links pinned to its top-right corner.
    /// </summary>
    public class HeadedPanelPlaylist : HeadedPanel
    {
        private LinkLabel linkImport;
        private LinkLabel linkExport;

        public event EventHandler LinkClickedImport;
        public event EventHandler LinkClickedExport;

        public HeadedPanelPlaylist()
        {
            InitializeComponent();
            // Set after InitializeComponent because the setter writes to the links.
            LinkColor = Color.Gray;
        }

        public Color LinkColor
        {
            get
            {
                return linkImport.ActiveLinkColor;
            }
            set
            {
                // Every state of both links gets the same color, as in HeadedPanelMain.
                foreach (LinkLabel link in new LinkLabel[] { linkImport, linkExport })
                {
                    link.ActiveLinkColor = value;
                    link.LinkColor = value;
                    link.VisitedLinkColor = value;
                }
            }
        }

        private void linkImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (LinkClickedImport != null)
            {
                LinkClickedImport(this, EventArgs.Empty);
            }
        }

        private void linkExport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (LinkClickedExport != null)
            {
                LinkClickedExport(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps Export 1 pixel from the right and top edges and Import 3 pixels to its left.
        /// </summary>
        private void HeadedPanelPlaylist_Resize(object sender, EventArgs e)
        {
            linkExport.Location = new Point(this.ClientSize.Width - 1 - linkExport.Width, 1);
            linkImport.Location = new Point(linkExport.Left - 3 - linkImport.Width, 1);
        }

        private void InitializeComponent()
        {
            this.linkImport = new LinkLabel();
            this.linkExport = new LinkLabel();
            this.SuspendLayout();
            // 
            // linkImport
            // 
            this.linkImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.linkImport.AutoSize = true;
            this.linkImport.Location = new Point(53, 3);
            this.linkImport.Margin = new Padding(3);
            this.linkImport.Name = "linkImport";
            this.linkImport.Size = new Size(36, 13);
            this.linkImport.TabIndex = 0;
            this.linkImport.TabStop = true;
            this.linkImport.Text = "Import";
            this.linkImport.TextAlign = ContentAlignment.MiddleCenter;
            this.linkImport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkImport_LinkClicked);
            // 
            // linkExport
            // 
            this.linkExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.linkExport.AutoSize = true;
            this.linkExport.Location = new Point(92, 3);
            this.linkExport.Margin = new Padding(3);
            this.linkExport.Name = "linkExport";
            this.linkExport.Size = new Size(37, 13);
            this.linkExport.TabIndex = 1;
            this.linkExport.TabStop = true;
            this.linkExport.Text = "Export";
            this.linkExport.TextAlign = ContentAlignment.MiddleCenter;
            this.linkExport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkExport_LinkClicked);
            // 
            // HeadedPanelPlaylist
            // 
            this.Controls.Add(this.linkImport);
            this.Controls.Add(this.linkExport);
            this.Name = "HeadedPanelPlaylist";
            this.Resize += new EventHandler(this.HeadedPanelPlaylist_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
