using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Button drawn as one of four images chosen by its state, over a transparent background.
    /// A missing image falls back to ImageNormal; with no ImageNormal either, the button draws
    /// as a standard button.
    /// </summary>
    public class ImageButton : Button
    {
        private Image _imageNormal;
        private Image _imageHover;
        private Image _imagePressed;
        private Image _imageDisabled;

        private bool _hover;
        private bool _pressed;

        public ImageButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public Image ImageNormal
        {
            get { return _imageNormal; }
            set
            {
                _imageNormal = value;
                Invalidate();
            }
        }

        public Image ImageHover
        {
            get { return _imageHover; }
            set
            {
                _imageHover = value;
                Invalidate();
            }
        }

        public Image ImagePressed
        {
            get { return _imagePressed; }
            set
            {
                _imagePressed = value;
                Invalidate();
            }
        }

        public Image ImageDisabled
        {
            get { return _imageDisabled; }
            set
            {
                _imageDisabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Disabled wins over pressed, and pressed over hover.
        /// </summary>
        private Image ImageFromState()
        {
            Image image;
            if (!Enabled)
            {
                image = _imageDisabled;
            }
            else if (_pressed)
            {
                image = _imagePressed;
            }
            else if (_hover)
            {
                image = _imageHover;
            }
            else
            {
                image = _imageNormal;
            }
            return image ?? _imageNormal;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Image image = ImageFromState();
            if (image == null)
            {
                base.OnPaint(pevent);
                return;
            }
            // The background was already painted through the transparent BackColor; the image is
            // stretched over the whole button.
            pevent.Graphics.DrawImage(image, ClientRectangle);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover = false;
            _pressed = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (mevent.Button == MouseButtons.Left)
            {
                _pressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            _pressed = false;
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
    }
}
