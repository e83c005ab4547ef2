/*
 * Holds shared drawing colours: the red and three greys are custom RGB values and the rest are
 * standard ones. The fields are writable statics, so every user sees any change.
 */
using System.Drawing;

namespace Bralevan.Player.Data
{
    public static class Colors
    {
        public static Color Red = Color.FromArgb(203, 32, 39);
        public static Color Black = Color.Black;
        public static Color White = Color.White;
        public static Color Grey = Color.FromArgb(145, 145, 144);
        public static Color LightGrey = Color.FromArgb(234, 232, 233);
        public static Color DarkGrey = Color.FromArgb(64, 64, 64);
    }
}
