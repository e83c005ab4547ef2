using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Area that takes music dropped on it and offers links to import a file, a folder or a zip
    /// archive. Drag events on its parts are raised by the zone itself, so the owner handles a
    /// drop anywhere on it through the zone's own DragEnter and DragDrop.
    /// </summary>
    public class DropZone : UserControl
    {
        private const int LINK_HEIGHT = 16;

        private Label labelDrop;
        private LinkLabel linkFile;
        private LinkLabel linkFolder;
        private LinkLabel linkZip;

        public event EventHandler ClickedFile;
        public event EventHandler ClickedFolder;
        public event EventHandler ClickedZip;

        public DropZone()
        {
            InitializeComponent();
            foreach (Control part in Controls)
            {
                part.DragEnter += new DragEventHandler(part_DragEnter);
                part.DragOver += new DragEventHandler(part_DragOver);
                part.DragDrop += new DragEventHandler(part_DragDrop);
                part.DragLeave += new EventHandler(part_DragLeave);
            }
        }

        /// <summary>
        /// The parts accept drops whenever the zone does, so a drop on a link or the caption
        /// still reaches the zone.
        /// </summary>
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                foreach (Control part in Controls)
                {
                    part.AllowDrop = value;
                }
            }
        }

        private void part_DragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        private void part_DragOver(object sender, DragEventArgs e)
        {
            OnDragOver(e);
        }

        private void part_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        private void part_DragLeave(object sender, EventArgs e)
        {
            OnDragLeave(e);
        }

        private void linkFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ClickedFile != null)
            {
                ClickedFile(this, EventArgs.Empty);
            }
        }

        private void linkFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ClickedFolder != null)
            {
                ClickedFolder(this, EventArgs.Empty);
            }
        }

        private void linkZip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ClickedZip != null)
            {
                ClickedZip(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The three links are centred one under the other along the bottom edge and the caption
        /// fills the rest, e.g. at height 133 the links start at y 82 and the caption is 79 high.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int y = ClientSize.Height - 3 - 3 * LINK_HEIGHT;
            foreach (LinkLabel link in new LinkLabel[] { linkFile, linkFolder, linkZip })
            {
                link.Location = new Point((ClientSize.Width - link.Width) / 2, y);
                y += LINK_HEIGHT;
            }
            labelDrop.SetBounds(0, 0, ClientSize.Width, Math.Max(0, linkFile.Top - 3));
        }

        private static void InitializeLink(LinkLabel link, string name, string text)
        {
            link.ActiveLinkColor = Color.White;
            link.AutoSize = true;
            link.LinkColor = Color.White;
            link.VisitedLinkColor = Color.White;
            link.Name = name;
            link.Text = text;
        }

        private void InitializeComponent()
        {
            this.labelDrop = new Label();
            this.linkFile = new LinkLabel();
            this.linkFolder = new LinkLabel();
            this.linkZip = new LinkLabel();
            this.SuspendLayout();
            // 
            // labelDrop
            // 
            this.labelDrop.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelDrop.ForeColor = Color.White;
            this.labelDrop.Name = "labelDrop";
            this.labelDrop.Text = "Drop music files, folders or zip archives here";
            this.labelDrop.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // links
            // 
            InitializeLink(this.linkFile, "linkFile", "Import a file...");
            this.linkFile.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFile_LinkClicked);
            InitializeLink(this.linkFolder, "linkFolder", "Import a folder...");
            this.linkFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFolder_LinkClicked);
            InitializeLink(this.linkZip, "linkZip", "Import a zip archive...");
            this.linkZip.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkZip_LinkClicked);
            // 
            // DropZone
            // 
            this.Controls.Add(this.labelDrop);
            this.Controls.Add(this.linkFile);
            this.Controls.Add(this.linkFolder);
            this.Controls.Add(this.linkZip);
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DropZone";
            this.Size = new Size(150, 133);
            this.ResumeLayout(false);
        }
    }
}
