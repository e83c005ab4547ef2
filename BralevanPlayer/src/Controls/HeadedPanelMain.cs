/*
 * Extends a header panel with an "Identify all" link that stays hidden until
 * LinkVisibleIdentifyAll is set. Clicking the link raises LinkClickedIdentifyAll. The Resize
 * handler pins the link to the top-right corner, and setting visibility runs that handler too.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bralevan.Player.Controls
{
    public class HeadedPanelMain : HeadedPanel
    {
        private LinkLabel link;
        // The link's own setting: link.Visible reads false while the panel itself is hidden.
        private bool linkVisible;

        public event EventHandler LinkClickedIdentifyAll;

        public HeadedPanelMain()
        {
            InitializeComponent();
            LinkColor = Color.Gray;
        }

        public bool LinkVisibleIdentifyAll
        {
            get { return linkVisible; }
            // Calling the resize handler places the link right away instead of at the next resize.
            set { link.Visible = linkVisible = value; HeadedPanelMain_Resize(this, EventArgs.Empty); }
        }

        /// <summary>
        /// One color goes to the normal, active and visited states, so the link does not change
        /// color when it is clicked.
        /// </summary>
        public Color LinkColor
        {
            get
            {
                return link.ActiveLinkColor;
            }
            set
            {
                link.ActiveLinkColor = value;
                link.LinkColor = value;
                link.VisitedLinkColor = value;
            }
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (LinkClickedIdentifyAll != null)
            {
                LinkClickedIdentifyAll(this, EventArgs.Empty);
            }
        }

        private void HeadedPanelMain_Resize(object sender, EventArgs e)
        {
            if (LinkVisibleIdentifyAll)
            {
                // This puts the right edge one pixel inside the client area. A client width of 200
                // and a link width of 54 give x = 145.
                link.Location = new Point(this.ClientSize.Width - 1 - link.Width , 1);
            }
        }

        private void InitializeComponent()
        {
            this.link = new LinkLabel();
            this.SuspendLayout();
            // 
            // link
            // 
            this.link.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.link.AutoSize = true;
            this.link.Location = new Point(93, 3);
            this.link.Margin = new Padding(3);
            this.link.Name = "link";
            this.link.Size = new Size(54, 13);
            this.link.TabIndex = 0;
            this.link.TabStop = true;
            this.link.Text = "Identify all";
            this.link.TextAlign = ContentAlignment.MiddleCenter;
            this.link.Visible = false;
            this.link.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
            // 
            // HeadedPanelMain
            // 
            this.Controls.Add(this.link);
            this.Name = "HeadedPanelMain";
            this.Resize += new EventHandler(this.HeadedPanelMain_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
