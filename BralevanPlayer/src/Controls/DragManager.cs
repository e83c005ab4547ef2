using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bralevan.Player.Controls
{
    /// <summary>
    /// Starts a copy drag of the control's Tag once the left button moves beyond the system drag
    /// size from where it was pressed.
    /// </summary>
    public class DragManager
    {
        private readonly Control _control;
        private Point _pointMouseDown;
        private Cursor _dragCursor;
        private bool _draggable = true;
        /// <summary>
        /// Throws on null because every mouse event of the control is hooked here.
        /// </summary>
        public DragManager(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            _control = control;
            _control.MouseDown += new MouseEventHandler(_control_MouseDown);
            _control.MouseMove += new MouseEventHandler(_control_MouseMove);
            _control.MouseUp += new MouseEventHandler(_control_MouseUp);
            _control.GiveFeedback += new GiveFeedbackEventHandler(_control_GiveFeedback);
        }

        void _control_MouseUp(object sender, MouseEventArgs e)
        {
            // The cursor is released on button up so a later drag never reuses a disposed one.
            if (_dragCursor != null)
            {
                _dragCursor.Dispose();
                _dragCursor = null;
            }
        }

        private static void _control_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        public bool Draggable
        {
            get { return _draggable; }
            set { _draggable = value; }
        }

        private void _control_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // test if this is a drag gesture, and if so, start a drag-drop
                // operation:
                if (_pointMouseDown.IsEmpty == false)
                {
                    // determine if the mouse cursor has moved outside of an
                    // imaginary  rectangle around the point where the mouse
                    // button was first pressed.
                    // if it has, that's a drag gesture:
                    Rectangle movedRectangle = new Rectangle(_pointMouseDown, SystemInformation.DragSize);
                    // Centres the drag-size rectangle on the press point, so with a 4 by 4 drag
                    // size the mouse must move more than 2 pixels either way.
                    movedRectangle.X -= (SystemInformation.DragSize.Width / 2);
                    movedRectangle.Y -= (SystemInformation.DragSize.Height / 2);
                    // A control with no Tag has nothing to carry and never starts a drag.
                    if (movedRectangle.Contains(e.Location) == false && _control.Tag != null)
                    {
                        // Mouse capture is released first so the drag-drop loop can track the
                        // mouse outside the control.
                        _control.Capture = false;
                        _control.DoDragDrop(_control.Tag, DragDropEffects.Copy);
                    }
                }
            }
        }

        private void _control_MouseDown(object sender, MouseEventArgs e)
        {
            // When not draggable the press point is cleared, so a point stored earlier cannot
            // start a drag.
            if (_draggable)
            {
                _pointMouseDown = e.Location;
            }
            else
            {
                _pointMouseDown = Point.Empty;
            }
        }
    }
}
