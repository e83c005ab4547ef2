/*
 * Static helpers for the player's controls. DoubleBufferListView adds double buffering and border
 * selection to a list view through Win32 messages. GetSubControlMouseEventArgs shifts a child
 * control's mouse coordinates into its parent's space. CreateRoundedRectanglePath builds a closed
 * outline with fixed-radius corners.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Bralevan.Player.Controls
{
    internal class Utils
    {
        #region necessary code for double-buffered ListView
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        /// <summary>
        /// Corner radius in pixels, so each corner arc is drawn in a 14 by 14 square.
        /// </summary>
        private const int CORNER_RADIUS = 7;

        public static void DoubleBufferListView(ListView lv)
        {
            // The current extended styles are read first and the new flags are OR-ed in, so styles
            // already set are kept. Reading lv.Handle creates the window if it does not exist yet.
            Utils.ListViewExtendedStyles exStyle = (Utils.ListViewExtendedStyles)Utils.SendMessage(lv.Handle, (int)Utils.ListViewMessages.GetExtendedStyle, 0, 0);
            exStyle |= Utils.ListViewExtendedStyles.BorderSelect | Utils.ListViewExtendedStyles.DoubleBuffer;
            Utils.SendMessage(lv.Handle, (int)Utils.ListViewMessages.SetExtendedStyle, 0, (int)exStyle);
        }

        private enum ListViewMessages
        {
            First = 0x1000,
            SetExtendedStyle = First + 54,
            GetExtendedStyle = First + 55,
        }

        private enum ListViewExtendedStyles
        {
            BorderSelect = 0x00008000, // border selection style
            DoubleBuffer = 0x00010000, // double-buffer the listview
        }
        #endregion

        /// <summary>
        /// A child reports mouse coordinates relative to itself, so adding its Left and Top gives
        /// parent coordinates. A click at (5, 3) in a child at (20, 10) becomes (25, 13). If sender
        /// is not a Control, the cast throws.
        /// </summary>
        internal static MouseEventArgs GetSubControlMouseEventArgs(object sender, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button,
                                        e.Clicks,
                                        e.X + ((Control)sender).Left,
                                        e.Y + ((Control)sender).Top,
                                        e.Delta);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        internal static System.Drawing.Drawing2D.GraphicsPath CreateRoundedRectanglePath(System.Drawing.Point location, System.Drawing.Size size)
        {
            // The arcs run clockwise from the top-left corner and are joined by edges, and
            // CloseFigure links the end back to the start. For a 100 by 40 box at the origin, the
            // top-right arc sits in x 86 to 100. The caller owns the returned path.
            Rectangle bounds = new Rectangle(location, size);
            System.Drawing.Drawing2D.GraphicsPath path = default(System.Drawing.Drawing2D.GraphicsPath);
            path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(bounds.X, bounds.Y, 2 * CORNER_RADIUS, 2 * CORNER_RADIUS, 180, 90);
            path.AddLine(bounds.X + CORNER_RADIUS, bounds.Y, bounds.Right - 2 * CORNER_RADIUS, bounds.Y);
            path.AddArc(bounds.X + bounds.Width - 2 * CORNER_RADIUS, bounds.Y, 2 * CORNER_RADIUS, 2 * CORNER_RADIUS, 270, 90);
            path.AddLine(bounds.Right, bounds.Y + 2 * CORNER_RADIUS, bounds.Right, bounds.Y + bounds.Height - 2 * CORNER_RADIUS);
            path.AddArc(bounds.X + bounds.Width - 2 * CORNER_RADIUS, bounds.Y + bounds.Height - (2 * CORNER_RADIUS), 2 * CORNER_RADIUS, 2 * CORNER_RADIUS, 0, 90);
            path.AddLine(bounds.Right - 2 * CORNER_RADIUS, bounds.Bottom, bounds.X + 2 * CORNER_RADIUS, bounds.Bottom);
            path.AddArc(bounds.X, bounds.Bottom - 2 * CORNER_RADIUS, 2 * CORNER_RADIUS, 2 * CORNER_RADIUS, 90, 90);
            path.AddLine(bounds.X, bounds.Bottom - 2 * CORNER_RADIUS, bounds.X, bounds.Y + 2 * CORNER_RADIUS);
            path.CloseFigure();
            return path;
        }
    }
}
