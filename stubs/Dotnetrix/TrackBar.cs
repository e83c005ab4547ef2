// Stand-in for the TrackBar of the Dotnetrix.Controls library, a third-party control no package
// registry serves: a Windows Forms TrackBar whose thumb and channel the owner can paint through
// the DrawThumb and DrawChannel events.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dotnetrix.Controls
{
    [Flags]
    public enum TrackBarOwnerDrawParts
    {
        None = 0,
        Thumb = 2,
        Channel = 4
    }

    public class TrackBarDrawItemEventArgs : EventArgs
    {
        private readonly Graphics _graphics;
        private readonly Rectangle _bounds;

        public TrackBarDrawItemEventArgs(Graphics graphics, Rectangle bounds)
        {
            _graphics = graphics;
            _bounds = bounds;
        }

        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public Rectangle Bounds
        {
            get { return _bounds; }
        }
    }

    public delegate void TrackBarDrawItemEventHandler(object sender, TrackBarDrawItemEventArgs e);

    public class TrackBar : System.Windows.Forms.TrackBar
    {
        private const int ThumbLength = 11;
        private const int ChannelWidth = 4;

        private TrackBarOwnerDrawParts _ownerDrawParts;

        public event TrackBarDrawItemEventHandler DrawThumb;
        public event TrackBarDrawItemEventHandler DrawChannel;

        public TrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public TrackBarOwnerDrawParts OwnerDrawParts
        {
            get { return _ownerDrawParts; }
            set
            {
                _ownerDrawParts = value;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value != TrackBarOwnerDrawParts.None);
                Invalidate();
            }
        }

        private bool Horizontal
        {
            get { return Orientation == Orientation.Horizontal; }
        }

        /// <summary>The track the thumb slides along, across the middle of the control.</summary>
        private Rectangle ChannelBounds
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (Horizontal)
                    return new Rectangle(r.Left + ThumbLength / 2, r.Top + (r.Height - ChannelWidth) / 2, Math.Max(0, r.Width - ThumbLength), ChannelWidth);
                return new Rectangle(r.Left + (r.Width - ChannelWidth) / 2, r.Top + ThumbLength / 2, ChannelWidth, Math.Max(0, r.Height - ThumbLength));
            }
        }

        /// <summary>The thumb, centred on Value's place along the channel; a vertical bar has Maximum at the top.</summary>
        private Rectangle ThumbBounds
        {
            get
            {
                Rectangle r = ClientRectangle;
                int range = Maximum - Minimum;
                double fraction = range > 0 ? (double)(Value - Minimum) / range : 0;
                if (Horizontal)
                    return new Rectangle(r.Left + (int)Math.Round(fraction * Math.Max(0, r.Width - ThumbLength)), r.Top, ThumbLength, r.Height);
                return new Rectangle(r.Left, r.Top + (int)Math.Round((1 - fraction) * Math.Max(0, r.Height - ThumbLength)), r.Width, ThumbLength);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_ownerDrawParts != TrackBarOwnerDrawParts.None)
            {
                // Mono's TrackBar paints itself even with UserPaint set; the background covers that.
                OnPaintBackground(e);
                if ((_ownerDrawParts & TrackBarOwnerDrawParts.Channel) != 0)
                    OnDrawChannel(new TrackBarDrawItemEventArgs(e.Graphics, ChannelBounds));
                else
                    ControlPaint.DrawBorder3D(e.Graphics, ChannelBounds, Border3DStyle.Sunken);
                if ((_ownerDrawParts & TrackBarOwnerDrawParts.Thumb) != 0)
                    OnDrawThumb(new TrackBarDrawItemEventArgs(e.Graphics, ThumbBounds));
                else
                    ControlPaint.DrawButton(e.Graphics, ThumbBounds, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            }
            base.OnPaint(e);
        }

        protected override void OnValueChanged(EventArgs e)
        {
            Invalidate();
            base.OnValueChanged(e);
        }

        protected virtual void OnDrawThumb(TrackBarDrawItemEventArgs e)
        {
            TrackBarDrawItemEventHandler handler = DrawThumb;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnDrawChannel(TrackBarDrawItemEventArgs e)
        {
            TrackBarDrawItemEventHandler handler = DrawChannel;
            if (handler != null)
                handler(this, e);
        }
    }
}
