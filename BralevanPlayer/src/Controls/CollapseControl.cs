/*
 * A WinForms user control that shows a generic child control beside a picture in a two-column
 * table, and swaps the picture between a collapsed and an expanded image. The constructor builds
 * the layout, creates the child and then sets both images and the expanded flag. Each of these
 * setters refreshes the picture and recomputes the height. Clicks on the child, the picture or the
 * table are raised as this control's own Click, which flips IsExpanded. A resize of the child also
 * recomputes the height, so the control follows its content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Controls {
    /// <summary>
    /// The new() constraint lets the panel create its own child.
    /// </summary>
    public class CollapseControl<T> : UserControl where T : Control, new() {
        private Image _collapsedImage;
        private Image _expandedImage;
        /// <summary>
        /// Only picks which image is shown. Nothing here hides or shows the child.
        /// </summary>
        private bool _isExpanded;
		private readonly T _control;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel table;
        private PictureBox pic;
		/// <summary>
		/// Starts expanded with no images, so the height comes from the child alone until an image
		/// is assigned.
		/// </summary>
		public CollapseControl() : this(true){}
		public CollapseControl(bool isExpanded) : this(null, null, isExpanded){}
        public CollapseControl(Image collapsed, Image expanded, bool isExpanded) {
            InitializeComponent();
            
            _control = new T();
            // Anchoring left and right stretches the child across its column.
            _control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _control.BackColor = Color.Transparent;
            _control.Margin = new Padding(3);
            _control.Padding = new Padding(3);
            _control.Click += Control_Click;
            _control.Resize += Control_Resize;
            // Column 1 is the 100% column. Column 0 sizes to fit the picture.
            table.Controls.Add(_control, 1, 0);
            
            // Each setter recalculates height through _control, so the child must exist before
            // these run; IsExpanded is set last and picks the final image.
            this.CollapsedImage = collapsed;
            this.ExpandedImage = expanded;
            this.IsExpanded = isExpanded;
        }
		public T Control { get { return _control; } }
        public Image CollapsedImage {
            get { return _collapsedImage; }
            set {
                _collapsedImage = value;
                SetImage();
            }
        }
        public Image ExpandedImage {
            get { return _expandedImage; }
            set {
                _expandedImage = value;
                SetImage();
            }
        }
        public bool IsExpanded {
            get { return _isExpanded; }
            set {
                _isExpanded = value;
                SetImage();
            }
        }

        /// <summary>
        /// If the image for the current state is null, the picture is left out of the height.
        /// </summary>
        void SetImage() {
            pic.Image = IsExpanded ? _expandedImage : _collapsedImage;
            RecalculateHeight();
        }
        void CollapseControl_Click(object sender, EventArgs e) {
            // Goes through the setter, so the image and the height update together.
            IsExpanded = !IsExpanded;
        }


        void RecalculateHeight() {
            // The picture counts only when an image is shown. Example: child 20, picture 35,
            // margin 3+3 gives 35 + 6 = 41.
            Height = (pic.Image != null ? Math.Max(_control.Height, pic.Height) : _control.Height) + Margin.Vertical;
            // The table is anchored to all sides, so it is sized to match the new height.
            table.Size = this.Size;
        }
        void Control_Resize(object sender, EventArgs e) {
            RecalculateHeight();
        }
        void Control_Click(object sender, EventArgs e) {
            // Raising this control's own Click runs CollapseControl_Click, so a click on the child,
            // the picture or the table toggles IsExpanded and also reaches the owner's Click
            // handlers.
            OnClick(new EventArgs());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture uses AutoSize mode, so its height follows the image, and RecalculateHeight
        /// reads that height.
        /// </summary>
        private void InitializeComponent() {
            this.table = new TableLayoutPanel();
            this.pic = new PictureBox();
            this.table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.table.AutoSize = true;
            this.table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.table.BackColor = Color.Transparent;
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle());
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.Controls.Add(this.pic, 0, 0);
            this.table.Location = new Point(0, 0);
            this.table.Margin = new Padding(0);
            this.table.Name = "table";
            this.table.RowCount = 1;
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.table.Size = new Size(197, 41);
            this.table.TabIndex = 2;
            this.table.Click += new EventHandler(this.Control_Click);
            // 
            // pic
            // 
            this.pic.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pic.BackColor = Color.Transparent;
            this.pic.Location = new Point(3, 3);
            this.pic.Name = "pic";
            this.pic.Padding = new Padding(3);
            this.pic.Size = new Size(28, 35);
            this.pic.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pic.TabIndex = 0;
            this.pic.TabStop = false;
            this.pic.Click += new EventHandler(this.Control_Click);
            // 
            // CollapseControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.table);
            this.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CollapseControl";
            this.Size = new Size(197, 41);
            this.Click += new EventHandler(this.CollapseControl_Click);
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
