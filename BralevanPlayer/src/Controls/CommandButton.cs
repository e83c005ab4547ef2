/*
 * A fixed-size owner-drawn button built on a PictureBox that paints one of four prebuilt faces,
 * for normal, hover, pressed and disabled. Rounded faces in two styles, with or without a trailing
 * shadow, are drawn once into static bitmaps shared by every instance. Each button clones the set
 * matching its Shadow setting and writes its Text onto the clones. Mouse, Enabled and
 * default-button notifications only change the current state or flag and invalidate, and OnPaint
 * draws whichever clone matches the state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Bralevan.Player.Data;
using System.ComponentModel;

namespace Bralevan.Player.Controls
{
	public class CommandButton : PictureBox, IButtonControl
	{
		#region Constants

		private const string FONT_NAME = "Arial Narrow";
		private const int FONT_SIZE = 8;

		#endregion

		#region Static Members

		/// <summary>
		/// Shadow-style faces, one per ButtonState, drawn once in the static constructor and never
		/// modified; per-button text goes onto clones.
		/// </summary>
		private static readonly Bitmap _staticShadowImageHover;
		private static readonly Bitmap _staticShadowImagePressed;
		private static readonly Bitmap _staticShadowImageNormal;
		private static readonly Bitmap _staticShadowImageDisabled;

		private static readonly Bitmap _staticImageHover;
		private static readonly Bitmap _staticImagePressed;
		private static readonly Bitmap _staticImageNormal;
		private static readonly Bitmap _staticImageDisabled;

		/// <summary>
		/// Outer bitmap size and rounded-face size; the 8-pixel difference leaves room for the
		/// offsets used in CreateImage.
		/// </summary>
		private static Size _size = new Size(96, 26);
		private static Size _imageSize = new Size(88, 18);

		static CommandButton()
		{
			_staticShadowImageHover = CreateImage(Color.Transparent, ColorFromState(ButtonState.Hover), true);
			_staticShadowImageNormal = CreateImage(Color.Transparent, ColorFromState(ButtonState.Normal), true);
			_staticShadowImagePressed = CreateImage(Color.Transparent, ColorFromState(ButtonState.Pressed), true);
			_staticShadowImageDisabled = CreateImage(Color.Transparent, ColorFromState(ButtonState.Disabled), true);

			_staticImageHover = CreateImage(Color.Transparent, ColorFromState(ButtonState.Hover), false);
			_staticImageNormal = CreateImage(Color.Transparent, ColorFromState(ButtonState.Normal), false);
			_staticImagePressed = CreateImage(Color.Transparent, ColorFromState(ButtonState.Pressed), false);
			_staticImageDisabled = CreateImage(Color.Transparent, ColorFromState(ButtonState.Disabled), false);
		}

		private static readonly Color FONT_FORE = Colors.White;

		/// <summary>
		/// Normal falls to the default branch, so it shares Colors.Red with any value not listed.
		/// </summary>
		private static Color ColorFromState(ButtonState bs)
		{
			switch (bs) {
				case ButtonState.Hover:
					return Colors.Grey;
				case ButtonState.Pressed:
					return Colors.Black;
				case ButtonState.Disabled:
					return Colors.DarkGrey;
				default:
					return Colors.Red;
			}
		}

		#endregion

		#region Members

		private Bitmap _imageHover;
		private Bitmap _imagePressed;
		private Bitmap _imageNormal;
		private Bitmap _imageDisabled;

		/// <summary>
		/// Starts at Normal, the enum's first value, until a mouse or Enabled event changes it.
		/// </summary>
		private ButtonState _state;
		private bool _default;
		private bool _shadow = true;

		#endregion

		#region Constructors

		public CommandButton()
		{
			this.EnabledChanged += new EventHandler(CommandButton_EnabledChanged);
			// The state bitmaps exist from the start, so a button shown before its Text is set
			// paints an empty face.
			OverlayText();
		}

		void CommandButton_EnabledChanged(object sender, EventArgs e)
		{
			SetState(this.Enabled ? ButtonState.Normal : ButtonState.Disabled);
		}

		#endregion

		/// <summary>
		/// Returns a new 96x26 bitmap. In shadow mode the path starts at (8,8) and each transform
		/// moves it one pixel up and left. The six translucent fills land at offsets 8 down to 3,
		/// stacking into a darker trail toward the bottom right. The solid face is filled at offset
		/// 1, after one extra shift. The plain style fills a single face at (4,4).
		/// </summary>
		private static Bitmap CreateImage(Color backgroundColor, Color buttonColor, bool shadow)
		{
			Bitmap bitmap = new Bitmap(_size.Width, _size.Height);

			using (Graphics g = Graphics.FromImage(bitmap)) {
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.Clear(backgroundColor);

				if (shadow) {
					Matrix matrix = new Matrix(); 
					matrix.Translate(-1f, -1f);

					// crea un rettangolo arrotondato
					GraphicsPath path = Utils.CreateRoundedRectanglePath(new Point(8, 8), _imageSize);

					using (SolidBrush brush = new SolidBrush(Color.FromArgb(32, buttonColor))) {
						// disegna l'ombra
						for (int i = 0; i < 6; i++) {
							g.FillPath(brush, path);
							path.Transform(matrix);
						}
					}

					// disegna il rettangolo arrotondato
					path.Transform(matrix);
					using (SolidBrush brush = new SolidBrush(buttonColor)) {
						g.FillPath(brush, path);
					}
				}
				else {
					// crea un rettangolo arrotondato
					GraphicsPath path = Utils.CreateRoundedRectanglePath(new Point(4, 4), _imageSize);

					// disegna il rettangolo arrotondato
					using (SolidBrush brush = new SolidBrush(buttonColor)) {
						g.FillPath(brush, path);
					}
				}
			}

			return bitmap;
		}

		/// <summary>
		/// Works on a clone, so the shared static bitmaps stay unmarked and the caller owns the
		/// result.
		/// </summary>
		private static Bitmap OverlayTextOnImage(Image originalImage, string text, bool shadow)
		{
			Bitmap result = (Bitmap)originalImage.Clone();

			using (Graphics g = Graphics.FromImage(result)) {
				g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

				using (Font font = new Font(FONT_NAME, FONT_SIZE)) {
					SizeF sf = g.MeasureString(text, font);
					using (SolidBrush brush = new SolidBrush(FONT_FORE)) {
						if (shadow) {
							// Centres the text on the 88x18 face area. For text measured at 40x14
							// this gives (24, 2); the plain style adds 3 to each coordinate,
							// giving (27, 5), to sit on its face drawn at (4,4).
							g.DrawString(text, font, brush, (_imageSize.Width - sf.Width) / 2f, (_imageSize.Height - sf.Height) / 2f);
						}
						else {
							g.DrawString(text, font, brush, (_imageSize.Width - sf.Width) / 2f + 3, (_imageSize.Height - sf.Height) / 2f + 3);
						}
					}
				}
			}

			return result;
		}

		[System.Diagnostics.DebuggerStepThrough]
		void SetState(ButtonState state)
		{
			// Repaints only on a real change, so repeated mouse events for the same state cost
			// nothing.
			if (state != this._state) {
				this._state = state;
				this.Invalidate();
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		Image ImageFromState()
		{
			switch (this._state) {
				case ButtonState.Hover:
					return this._imageHover;
				case ButtonState.Pressed:
					return this._imagePressed;
				case ButtonState.Disabled:
					return this._imageDisabled;
				default:
					return this._imageNormal;
			}
		}

		#region Eventi

		[System.Diagnostics.DebuggerStepThrough]
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			SetState(ButtonState.Hover);
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetState(ButtonState.Normal);
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			SetState(ButtonState.Pressed);
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Releasing the mouse returns to Normal rather than Hover, even with the pointer still
			// over the button, until it leaves and re-enters.
			SetState(ButtonState.Normal);
		}

		#endregion

		#region Proprietà

		/// <summary>
		/// Both getters report the fixed 96x26 whatever was set, so layout sees a button the exact
		/// size of its bitmaps.
		/// </summary>
		public override Size MinimumSize {
			get { return _size; }
			set { base.MinimumSize = value; }
		}

		public override Size MaximumSize {
			get { return _size; }
			set { base.MaximumSize = value; }
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public new string Text {
			get { return base.Text; }
			set {
				// Rebuilding the four images is skipped when the text is unchanged.
				if (value != base.Text) {
					base.Text = value;
					OverlayText();
				}
			}
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public bool Shadow {
			get { return _shadow; }
			set {
				// Unlike Text, this rebuilds the images even when the value is unchanged.
				_shadow = value;
				OverlayText();
			}
		}

		/// <summary>
		/// Must run after any change to Text or _shadow, since the painted images hold both baked
		/// in.
		/// </summary>
		private void OverlayText()
		{
			// NOTA: le immagini statiche non cambiano mai

			// The previous clones belong to this button alone.
			foreach (Image image in new Image[] { this._imageHover, this._imageNormal, this._imagePressed, this._imageDisabled }) {
				// Null on the first call from the constructor, hence the check.
				if (image != null) image.Dispose();
			}

			this._imageHover = OverlayTextOnImage(this._shadow ? _staticShadowImageHover : _staticImageHover, this.Text, this._shadow);
			this._imageNormal = OverlayTextOnImage(this._shadow ? _staticShadowImageNormal : _staticImageNormal, this.Text, this._shadow);
			this._imagePressed = OverlayTextOnImage(this._shadow ? _staticShadowImagePressed : _staticImagePressed, this.Text, this._shadow);
			this._imageDisabled = OverlayTextOnImage(this._shadow ? _staticShadowImageDisabled : _staticImageDisabled, this.Text, this._shadow);

			// The new images are only seen on the next paint.
			this.Invalidate();
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			// Outside design mode the drawing Graphics is set to high-quality compositing and
			// smoothing.
			if (!this.DesignMode) {
				// la qualità del rendering non viene preservata durante il designing
				pe.Graphics.CompositingQuality = CompositingQuality.HighQuality;
				pe.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			}

			// disegna l'immagine in base allo stato del bottone
			pe.Graphics.DrawImage(ImageFromState(), 0, 0);

			// disegna il bordo se il comando è impostato di default
			if (this._default && Enabled) {
				// Outlines the plain-style face rectangle in white while this button is the form's
				// default and enabled.
				using (GraphicsPath path = Utils.CreateRoundedRectanglePath(new Point(4, 4), _imageSize))
				using (Pen pen = new Pen(Colors.White)) {
					pe.Graphics.DrawPath(pen, path);
				}
			}
		}

		#endregion

		#region IButtonControl Members

		/// <summary>
		/// Stored for IButtonControl; nothing in this class reads it.
		/// </summary>
		public DialogResult DialogResult {
			get; set;
		}

		public void NotifyDefault(bool value)
		{
			// Called with true or false as the containing form makes this button its default or
			// not; the repaint shows or hides the border.
			this._default = value;
			this.Invalidate();
		}

		public new void PerformClick()
		{
			// OnClick is raised only when the button and its parents are visible and enabled, so a
			// hidden or disabled button ignores PerformClick. CanSelect is always false for a
			// PictureBox.
			if (this.Visible && this.Enabled) {
				this.OnClick(EventArgs.Empty);
			}
		}

		#endregion

		#region Private enumerative

		enum ButtonState
		{
			Normal,
			Hover,
			Pressed,
			Disabled
		}

		#endregion
	}
}
