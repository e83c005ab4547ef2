using System;
using System.Threading;
using System.Windows.Forms;
using AMG.Lasso;
using Bralevan.Player.Data;
using Bralevan.Player.Forms;

namespace Bralevan.Player
{
    static class Program
    {
        /// <summary>
        /// Opens the library and the player, then runs the main window; either failing to start
        /// is reported and ends the program. Later exceptions on the window's thread are reported.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Handler handler;
            try
            {
                handler = new Handler();
            }
            catch
            {
                MessageBox.Show(ErrorMessage.CreateDb, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PlayerBase player;
            try
            {
                // The player raises its events through the UI thread's synchronization context.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                player = new PlayerWmp();
            }
            catch
            {
                MessageBox.Show(ErrorMessage.StartWmp, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An exception that leaves an event handler is reported and the program goes on.
            Application.ThreadException += Application_ThreadException;
            Engine engine = new Engine(Lasso.Uri, Lasso.User, Lasso.Key, Lasso.Timeout);
            Application.Run(new PlayerForm(player, handler, engine));
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
