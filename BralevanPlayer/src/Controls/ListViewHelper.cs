/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Windows.Forms;

namespace Bralevan.Player.Controls
{
    public class ListViewHelper
    {
        public ListViewHelper()
        {
        }
    }
}
