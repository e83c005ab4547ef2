using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Bralevan.Player.Properties;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// One row of the track list: number, title, an info icon whose tool tip describes the track
    /// and the duration. The parts have no context menu of their own, so a right-click on any of
    /// them opens the item's menu with the item as source; their clicks and mouse events are
    /// raised by the item itself, and dragging the item carries its Tag.
    /// </summary>
    public class TrackItem : ItemControl
    {
        private const int ROW_HEIGHT = 20;
        private const int ICON_SIZE = 16;
        private const int NUMBER_WIDTH = 28;
        private const int DURATION_WIDTH = 50;
        private const int GAP = 3;

        private IContainer components;
        private ToolTip tip;
        private Label labelNumber;
        private Label labelTitle;
        private Label labelDuration;
        private PictureBox iconInfo;
        private readonly List<PictureBox> _icons = new List<PictureBox>();

        public TrackItem()
        {
            InitializeComponent();
            AddIcon(iconInfo);
            new DragManager(this);
        }

        public string TrackNumber
        {
            get { return labelNumber.Text; }
            set { labelNumber.Text = value; }
        }

        public string TrackTitle
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        public string TrackDuration
        {
            get { return labelDuration.Text; }
            set { labelDuration.Text = value; }
        }

        /// <summary>
        /// Text shown when the mouse rests on the info icon; the icon is hidden while it is empty.
        /// </summary>
        public string InfoToolTip
        {
            get { return tip.GetToolTip(iconInfo); }
            set
            {
                tip.SetToolTip(iconInfo, value);
                iconInfo.Visible = !string.IsNullOrEmpty(value);
                LayoutItem();
            }
        }

        protected ToolTip ToolTip
        {
            get { return tip; }
        }

        /// <summary>
        /// Adds an icon to the row, to the left of the icons added before it.
        /// </summary>
        protected void AddIcon(PictureBox icon)
        {
            icon.Size = new Size(ICON_SIZE, ICON_SIZE);
            icon.SizeMode = PictureBoxSizeMode.Zoom;
            icon.TabStop = false;
            _icons.Add(icon);
            Controls.Add(icon);
            LayoutItem();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutItem();
        }

        /// <summary>
        /// Number on the left, duration on the right, the shown icons right to left before the
        /// duration and the title in between. For example at width 400 with one icon the duration
        /// starts at 347, the icon at 328 and the title spans 34 to 325.
        /// </summary>
        private void LayoutItem()
        {
            int height = ClientSize.Height;
            labelNumber.SetBounds(GAP, 0, NUMBER_WIDTH, height);
            labelDuration.SetBounds(ClientSize.Width - GAP - DURATION_WIDTH, 0, DURATION_WIDTH, height);
            int right = labelDuration.Left - GAP;
            foreach (PictureBox icon in _icons)
            {
                // The info icon takes room only with a tool tip; Visible is not read because it is
                // false for every part while the list is hidden.
                if (icon != iconInfo || !string.IsNullOrEmpty(tip.GetToolTip(iconInfo)))
                {
                    icon.Location = new Point(right - ICON_SIZE, (height - ICON_SIZE) / 2);
                    right = icon.Left - GAP;
                }
            }
            labelTitle.SetBounds(labelNumber.Right + GAP, 0, Math.Max(0, right - labelNumber.Right - GAP), height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tip = new ToolTip(this.components);
            this.labelNumber = new Label();
            this.labelTitle = new Label();
            this.labelDuration = new Label();
            this.iconInfo = new PictureBox();
            this.SuspendLayout();
            // 
            // labelNumber
            // 
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.TextAlign = ContentAlignment.MiddleRight;
            this.labelNumber.UseMnemonic = false;
            ForwardEvents(this.labelNumber);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoEllipsis = true;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.labelTitle.UseMnemonic = false;
            ForwardEvents(this.labelTitle);
            // 
            // labelDuration
            // 
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.TextAlign = ContentAlignment.MiddleRight;
            this.labelDuration.UseMnemonic = false;
            ForwardEvents(this.labelDuration);
            // 
            // iconInfo
            // 
            this.iconInfo.Image = Resources.Info_gry;
            this.iconInfo.Name = "iconInfo";
            this.iconInfo.Visible = false;
            ForwardEvents(this.iconInfo);
            // 
            // TrackItem
            // 
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelDuration);
            this.Margin = new Padding(0);
            this.Name = "TrackItem";
            this.Size = new Size(300, ROW_HEIGHT);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Track row with an extra preview icon that opens the track's clip file in the program the
    /// system uses for it.
    /// </summary>
    public class TrackItemClip : TrackItem
    {
        private readonly string _clipFilePath;
        private readonly PictureBox iconClip;

        public TrackItemClip(string clipFilePath)
        {
            _clipFilePath = clipFilePath;
            iconClip = new PictureBox();
            iconClip.Cursor = Cursors.Hand;
            iconClip.Image = Resources.Preview_gry;
            iconClip.Name = "iconClip";
            iconClip.Click += new EventHandler(iconClip_Click);
            iconClip.MouseEnter += new EventHandler(iconClip_MouseEnter);
            iconClip.MouseLeave += new EventHandler(iconClip_MouseLeave);
            ToolTip.SetToolTip(iconClip, "Play clip");
            AddIcon(iconClip);
        }

        private void iconClip_Click(object sender, EventArgs e)
        {
            Process.Start("xdg-open", _clipFilePath);
        }

        private void iconClip_MouseEnter(object sender, EventArgs e)
        {
            iconClip.Image = Resources.Preview_blk;
        }

        private void iconClip_MouseLeave(object sender, EventArgs e)
        {
            iconClip.Image = Resources.Preview_gry;
        }
    }
}
