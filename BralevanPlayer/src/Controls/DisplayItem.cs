using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bralevan.Player.Data;
using Bralevan.Player.Properties;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// One entry of the album, work, playlist or CD list: an optional cover picture, a bold title,
    /// a block of text and identify, edit and delete icons in the top-right corner. The item takes
    /// the height of its content. Clicks and mouse events on its parts are raised by the item
    /// itself, so handlers always get the item, and its Tag, as sender; dragging the item carries
    /// its Tag.
    /// </summary>
    public class DisplayItem : ItemControl
    {
        private const int PICTURE_SIZE = 64;
        private const int ICON_SIZE = 16;
        private const int GAP = 3;

        /// <summary>
        /// The selected item, shared by all lists, so selecting an item in one group clears the
        /// selection in every other group.
        /// </summary>
        private static DisplayItem _selected;

        private IContainer components;
        private ToolTip tip;
        private PictureBox picture;
        private Label labelTitle;
        private Label labelText;
        private PictureBox iconIdentify;
        private PictureBox iconEdit;
        private PictureBox iconDelete;

        private bool _selectable;
        private bool _isReidentify;
        private bool _visibleDelete = true;
        private bool _visibleEdit = true;
        private bool _visibleIdentify = true;

        public event EventHandler ClickDelete;
        public event EventHandler ClickEdit;
        public event EventHandler ClickIdentify;
        public event EventHandler MouseEnterPicture;

        /// <summary>
        /// withImage adds the cover picture on the left; without it the text starts at the left
        /// edge.
        /// </summary>
        public DisplayItem(bool withImage)
        {
            InitializeComponent(withImage);
            new DragManager(this);
            LayoutItem();
        }

        /// <summary>
        /// Whether a click marks the item as the selected one.
        /// </summary>
        public bool Selectable
        {
            get { return _selectable; }
            set
            {
                _selectable = value;
                if (!value && _selected == this)
                {
                    SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Whether the item was identified before, which turns the identify icon into the
        /// re-identify icon.
        /// </summary>
        public bool IsReidentify
        {
            get { return _isReidentify; }
            set
            {
                _isReidentify = value;
                iconIdentify.Image = value ? Resources.ReIdentify : Resources.Identify;
                tip.SetToolTip(iconIdentify, value ? "Re-identify" : "Identify");
            }
        }

        public bool VisibleDelete
        {
            get { return _visibleDelete; }
            set
            {
                _visibleDelete = value;
                iconDelete.Visible = value;
                LayoutItem();
            }
        }

        public bool VisibleEdit
        {
            get { return _visibleEdit; }
            set
            {
                _visibleEdit = value;
                iconEdit.Visible = value;
                LayoutItem();
            }
        }

        public bool VisibleIdentify
        {
            get { return _visibleIdentify; }
            set
            {
                _visibleIdentify = value;
                iconIdentify.Visible = value;
                LayoutItem();
            }
        }

        public string DisplayTitle
        {
            get { return labelTitle.Text; }
            set
            {
                labelTitle.Text = value;
                LayoutItem();
            }
        }

        public string DisplayText
        {
            get { return labelText.Text; }
            set
            {
                labelText.Text = value;
                LayoutItem();
            }
        }

        /// <summary>
        /// Path or URL of the cover, loaded in the background; ignored by an item without
        /// picture.
        /// </summary>
        public string ImageLocation
        {
            get { return picture != null ? picture.ImageLocation : null; }
            set
            {
                if (picture != null)
                {
                    picture.ImageLocation = value;
                }
            }
        }

        /// <summary>
        /// The cover; ignored by an item without picture.
        /// </summary>
        public Image Image
        {
            get { return picture != null ? picture.Image : null; }
            set
            {
                if (picture != null)
                {
                    picture.Image = value;
                }
            }
        }

        private void SetSelected(bool selected)
        {
            if (selected)
            {
                if (_selected != null && _selected != this)
                {
                    _selected.SetSelected(false);
                }
                _selected = this;
                BackColor = Colors.LightGrey;
            }
            else
            {
                if (_selected == this)
                {
                    _selected = null;
                }
                // An empty colour goes back to the parent's background.
                BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// The item is selected before the Click handlers run.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (_selectable)
            {
                SetSelected(true);
            }
            base.OnClick(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutItem();
        }

        /// <summary>
        /// Places the parts for the current width and sets the height to fit. For example, with a
        /// picture the text starts at x 70; the icons are placed right to left from the right edge,
        /// skipping hidden ones, and the title ends 3 pixels before the leftmost icon.
        /// </summary>
        private void LayoutItem()
        {
            int left = GAP;
            if (picture != null)
            {
                picture.SetBounds(GAP, GAP, PICTURE_SIZE, PICTURE_SIZE);
                left = picture.Right + GAP;
            }

            int right = ClientSize.Width - GAP;
            foreach (PictureBox icon in new PictureBox[] { iconDelete, iconEdit, iconIdentify })
            {
                bool visible = icon == iconDelete ? _visibleDelete : icon == iconEdit ? _visibleEdit : _visibleIdentify;
                if (visible)
                {
                    icon.SetBounds(right - ICON_SIZE, GAP, ICON_SIZE, ICON_SIZE);
                    right = icon.Left - GAP;
                }
            }

            labelTitle.SetBounds(left, GAP, Math.Max(0, right - left), Math.Max(ICON_SIZE, labelTitle.Font.Height + 2));

            int textWidth = Math.Max(0, ClientSize.Width - GAP - left);
            int textHeight = 0;
            if (!string.IsNullOrEmpty(labelText.Text))
            {
                textHeight = TextRenderer.MeasureText(labelText.Text, labelText.Font, new Size(textWidth, int.MaxValue), TextFormatFlags.WordBreak).Height + 2;
            }
            labelText.SetBounds(left, labelTitle.Bottom, textWidth, textHeight);

            int bottom = Math.Max(picture != null ? picture.Bottom : 0, labelText.Bottom);
            Height = bottom + GAP;
        }

        private void picture_MouseEnter(object sender, EventArgs e)
        {
            if (MouseEnterPicture != null)
            {
                MouseEnterPicture(this, e);
            }
        }

        private void iconIdentify_Click(object sender, EventArgs e)
        {
            if (ClickIdentify != null)
            {
                ClickIdentify(this, e);
            }
        }

        private void iconEdit_Click(object sender, EventArgs e)
        {
            if (ClickEdit != null)
            {
                ClickEdit(this, e);
            }
        }

        private void iconDelete_Click(object sender, EventArgs e)
        {
            if (ClickDelete != null)
            {
                ClickDelete(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_selected == this)
                {
                    _selected = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private PictureBox CreateIcon(string name, Image image, string toolTip, EventHandler click)
        {
            PictureBox icon = new PictureBox();
            icon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            icon.Cursor = Cursors.Hand;
            icon.Image = image;
            icon.Name = name;
            icon.Size = new Size(ICON_SIZE, ICON_SIZE);
            icon.SizeMode = PictureBoxSizeMode.Zoom;
            icon.TabStop = false;
            icon.Click += click;
            this.tip.SetToolTip(icon, toolTip);
            return icon;
        }

        private void InitializeComponent(bool withImage)
        {
            this.components = new Container();
            this.tip = new ToolTip(this.components);
            this.labelTitle = new Label();
            this.labelText = new Label();
            this.iconIdentify = CreateIcon("iconIdentify", Resources.Identify, "Identify", new EventHandler(this.iconIdentify_Click));
            this.iconEdit = CreateIcon("iconEdit", Resources.Edit, "Edit", new EventHandler(this.iconEdit_Click));
            this.iconDelete = CreateIcon("iconDelete", Resources.Delete, "Delete", new EventHandler(this.iconDelete_Click));
            this.SuspendLayout();
            // 
            // picture
            // 
            if (withImage)
            {
                this.picture = new PictureBox();
                this.picture.ErrorImage = Resources.NoImage;
                this.picture.Name = "picture";
                this.picture.SizeMode = PictureBoxSizeMode.Zoom;
                this.picture.TabStop = false;
                this.picture.MouseEnter += new EventHandler(this.picture_MouseEnter);
                ForwardEvents(this.picture);
                this.Controls.Add(this.picture);
            }
            // 
            // labelTitle
            // 
            this.labelTitle.AutoEllipsis = true;
            this.labelTitle.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.UseMnemonic = false;
            ForwardEvents(this.labelTitle);
            // 
            // labelText
            // 
            this.labelText.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelText.Name = "labelText";
            this.labelText.UseMnemonic = false;
            ForwardEvents(this.labelText);
            // 
            // DisplayItem
            // 
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.iconIdentify);
            this.Controls.Add(this.iconEdit);
            this.Controls.Add(this.iconDelete);
            this.Margin = new Padding(0);
            this.Name = "DisplayItem";
            this.Size = new Size(300, PICTURE_SIZE + 2 * GAP);
            this.ResumeLayout(false);
        }
    }
}
