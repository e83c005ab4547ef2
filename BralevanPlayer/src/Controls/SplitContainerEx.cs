using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Split container that draws SplitImage, e.g. a grip, centred on its splitter bar.
    /// </summary>
    public class SplitContainerEx : SplitContainer
    {
        private Image _splitImage;

        public SplitContainerEx()
        {
            // The splitter bar moves with the size, so the grip is redrawn on every resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.SplitterMoved += new SplitterEventHandler(SplitContainerEx_SplitterMoved);
        }

        public Image SplitImage
        {
            get { return _splitImage; }
            set
            {
                _splitImage = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_splitImage != null)
            {
                Rectangle bar = SplitterRectangle;
                // The image keeps its own size; e.g. a 9x40 grip on a 9x415 bar is drawn at
                // y (415-40)/2 = 187.
                e.Graphics.DrawImage(_splitImage,
                    bar.X + (bar.Width - _splitImage.Width) / 2,
                    bar.Y + (bar.Height - _splitImage.Height) / 2,
                    _splitImage.Width, _splitImage.Height);
            }
        }

        private void SplitContainerEx_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Invalidate();
        }
    }
}
