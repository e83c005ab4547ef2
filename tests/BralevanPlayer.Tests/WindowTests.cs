using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AMG.Lasso;
using Bralevan.Player.Data;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    /// <summary>The main window as Main starts it.</summary>
    public class WindowTests
    {
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

        /// <summary>Posts to a control of the thread that runs the window.</summary>
        private class ThreadContext : SynchronizationContext
        {
            private readonly Control _control;

            public ThreadContext(Control control)
            {
                _control = control;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, state);
            }
        }

        internal static void Run(Action<PlayerForm, Handler, PlayerBase> test)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Mono's WindowsFormsSynchronizationContext posts to a control made by the first thread that
                    // used it: this thread gets one of its own, and the player posts to this thread alone.
                    var control = new Control();
                    control.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, control);
                    SynchronizationContext.SetSynchronizationContext(new ThreadContext(control));
                    var handler = Library.Fresh();
                    var player = new PlayerWmp();
                    using (var form = new PlayerForm(player, handler, new Engine(Lasso.Uri, Lasso.User, Lasso.Key, Lasso.Timeout)))
                    {
                        form.Show();
                        Application.DoEvents();
                        test(form, handler, player);
                    }
                }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception(error.ToString());
        }

        [Fact]
        public void WindowOpensOnTheDefaultTabAndViewAndSwitchesTabs()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Work;
            Run((form, handler, player) =>
            {
                Assert.True(Field<Panel>(form, "panelCollectionContainer").Visible);
                Assert.False(Field<Panel>(form, "panelHomeContainer").Visible);
                Assert.Equal(View.Work, Field<View>(form, "_view"));
                Call(form, "picHome_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelHomeContainer").Visible);
                Assert.False(Field<Panel>(form, "panelCollectionContainer").Visible);
                Call(form, "picMyCollection_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelCollectionContainer").Visible);
            });
        }
    }
}
