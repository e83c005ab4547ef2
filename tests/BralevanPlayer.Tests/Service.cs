extern alias musicvault;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bralevan.Player.Data;
using Bralevan.Player.Forms;

namespace Bralevan.Player.Tests
{
    /// <summary>The music service stand-in, and the user's way through the registration dialog.</summary>
    public static class Service
    {
        public const string RegisteredEmail = "listener@example.org";

        /// <summary>Hosts the stand-in where the program's settings point.</summary>
        public static IDisposable Start()
        {
            // BRALEVAN_TEST_PORT moves the program and the stand-in to another local port.
            string port = Environment.GetEnvironmentVariable("BRALEVAN_TEST_PORT");
            if (!string.IsNullOrEmpty(port))
                ((System.Configuration.SettingsBase)Settings())["BralevanPlayer_BralevanServiceRef_MusicVault"] = "http://localhost:" + port + "/MusicVault.asmx";
            string url = (string)Type.GetType("Bralevan.Player.Properties.Settings, BralevanPlayer")
                .GetProperty("BralevanPlayer_BralevanServiceRef_MusicVault").GetValue(Settings());
            return musicvault::MusicVault.MusicVaultHost.Start(new Uri(url).Port);
        }

        private static object Settings()
        {
            return Type.GetType("Bralevan.Player.Properties.Settings, BralevanPlayer").GetProperty("Default", BindingFlags.Static | BindingFlags.Public).GetValue(null);
        }

        /// <summary>Answers the next form of type T that opens, on the UI thread's idle loop.</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                Application.Idle -= idle;
                answer(form);
            };
            Application.Idle += idle;
        }

        /// <summary>Registers through RegisterForm, as the gate asks the user to.</summary>
        public static bool Register(Handler handler, string email)
        {
            Answer<RegisterForm>(form =>
            {
                WindowTests.Field<TextBox>(form, "textEmail").Text = email;
                WindowTests.Call(form, "buttonValidate_Click", form, EventArgs.Empty);
                if (form.Visible)
                    WindowTests.Call(form, "buttonCancel_Click", form, EventArgs.Empty);
            });
            return (bool)typeof(PlayerForm).Assembly.GetType("Bralevan.Player.TrackUI")
                .GetMethod("Validate", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { handler, null });
        }
    }
}
