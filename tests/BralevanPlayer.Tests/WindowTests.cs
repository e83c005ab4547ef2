/*
 * Starts the main window as the program does and drives it through reflection. Run builds a fresh
 * library, a player and the form on their own STA thread, hands them to the test body there, and
 * rethrows any failure on the calling thread. Field, Call and Items reach private controls and
 * handlers, while Answer and PickFolder queue replies to dialogs before the action that opens
 * them. The tests cover collection browsing and filtering, switching tabs, options saved to
 * Config, purging the library, two custom controls, and the about dialog, links, tray icon and
 * exit. Config values are set before Run so the form starts with them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AMG.Lasso;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    /// <summary>The main window as Main starts it.</summary>
    public class WindowTests
    {
        /// <summary>
        /// Looks the field up on the object's runtime type, so a private field must be declared on
        /// that type itself; the value is cast to T.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// The overload is chosen by the arguments' runtime types, so no argument may be null; the
        /// method's return value comes back as object.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

        /// <summary>Posts to a control of the thread that runs the window.</summary>
        private class ThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Created on the window thread; every posted callback goes through its handle.
            /// </summary>
            private readonly Control _control;

            public ThreadContext(Control control)
            {
                _control = control;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // BeginInvoke queues the callback on the control's thread and returns at once, so
                // callbacks the player posts run when that thread pumps messages.
                _control.BeginInvoke(d, state);
            }
        }

        /// <summary>Opens the window on a fresh library, which before may fill first.</summary>
        internal static void Run(Action<PlayerForm, Handler, PlayerBase> test, Action<Handler> before = null)
        {
            // Set on the window thread and read only after Join.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Mono's WindowsFormsSynchronizationContext posts to a control made by the first thread that
                    // used it: this thread gets one of its own, and the player posts to this thread alone.
                    var control = new Control();
                    // Creating the handle ties the control to this thread, which BeginInvoke
                    // needs.
                    control.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, control);
                    SynchronizationContext.SetSynchronizationContext(new ThreadContext(control));
                    // before runs on the window thread before the form exists, so its data is in
                    // place when the form loads.
                    var handler = Library.Fresh();
                    if (before != null)
                        before(handler);
                    var player = new PlayerWmp();
                    // The form is disposed when the test body returns, on the thread that made it.
                    using (var form = new PlayerForm(player, handler, new Engine(Lasso.Uri, Lasso.User, Lasso.Key, Lasso.Timeout)))
                    {
                        form.Show();
                        // One pass of the message loop lets the shown form finish loading before
                        // the test body runs.
                        Application.DoEvents();
                        test(form, handler, player);
                    }
                }
                catch (Exception e) { error = e; }
            });
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks the test runner until the window thread ends.
            thread.Join();
            // Rethrown as a new exception whose message keeps the full original text, including
            // the window thread's stack.
            if (error != null)
                throw new Exception(error.ToString());
        }

        /// <summary>The controls of type T under a control, in the order they were added.</summary>
        internal static List<T> Items<T>(Control root) where T : Control
        {
            var found = new List<T>();
            foreach (Control c in root.Controls)
            {
                if (c is T)
                    found.Add((T)c);
                // Recursion enters every child, matching or not, so a T nested inside another T is
                // found too.
                found.AddRange(Items<T>(c));
            }
            return found;
        }

        /// <summary>Answers the next visible form whose type has this name (Mono's message box and dialog forms are not public).</summary>
        internal static void Answer(string type, Action<Form> answer)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Forms are matched by their type's simple name. Only visible ones count, so a
                // form not yet shown waits for a later idle.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == type);
                if (form == null)
                    return;
                // Unhooked before answering, so each call answers one form, even if answer itself
                // pumps messages.
                Application.Idle -= idle;
                answer(form);
            };
            Application.Idle += idle;
        }

        /// <summary>Picks the folder in the folder dialog that opens next.</summary>
        internal static void PickFolder(string folder)
        {
            Answer("DialogForm", f =>
            {
                // The dialog form keeps its FolderBrowserDialog in owner; setting its path and
                // then OK returns that folder.
                Field<FolderBrowserDialog>(f, "owner").SelectedPath = folder;
                f.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void CollectionBrowsesSearchesFiltersGroupsAndShowsTheSelection()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            Run((form, handler, player) =>
            {
                Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
                Library.AddAlbum(handler, "Nocturnes", "Nocturnes Op. 9", "Piano", "Romantic", "No. 1", "No. 2", "No. 3");
                // Fills the filter combo boxes from the albums just added, before any filter is
                // used.
                Call(form, "UpdateSearchCombos");
                var left = Field<Panel>(form, "panelTopLeft");
                var right = Field<Panel>(form, "panelTopRight");
                var details = Field<ListView>(form, "lvBottomLeft");
                Call(form, "picSearch_Click", form, EventArgs.Empty);
                // Albums show in title order, and the right panel holds the first album's two
                // tracks.
                Assert.Equal(new[] { "Goldberg", "Nocturnes" }, Items<DisplayItem>(left).ConvertAll(i => i.DisplayTitle));
                Assert.Equal(2, Items<TrackItem>(right).Count);
                Assert.Contains(details.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Goldberg");

                // The items a new view replaces are disposed.
                List<Control> shown = Items<Control>(left).Concat(Items<Control>(right)).ToList();
                // The controls collected just before are checked for disposal once the work view
                // replaces them.
                Field<RadioButton>(form, "radioFilterWork").PerformClick();
                Assert.True(shown.TrueForAll(c => c.IsDisposed));
                var works = Items<DisplayItem>(left);
                Assert.Equal(new[] { "Goldberg Variations", "Nocturnes Op. 9" }, works.ConvertAll(i => i.DisplayTitle));
                Call(form, "workItem_Click", works[1], EventArgs.Empty);
                Assert.Equal(new[] { "No. 1", "No. 2", "No. 3" }, Items<TrackItem>(right).ConvertAll(i => i.TrackTitle));
                Assert.Contains(details.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Romantic");

                var search = Field<TextBox>(form, "textSearch");
                search.Text = "Noct";
                // Filtering runs on KeyUp, after the text has been set.
                Call(form, "textMyCollectionSearch_KeyUp", search, new KeyEventArgs(Keys.T));
                Assert.Equal(new[] { "Nocturnes Op. 9" }, Items<DisplayItem>(left).ConvertAll(i => i.DisplayTitle));
                search.Text = "";
                // Clearing the search restores both works for the filters that follow.
                Call(form, "textMyCollectionSearch_KeyUp", search, new KeyEventArgs(Keys.Back));

                Field<ComboBox>(form, "comboMyCollectionFilterPeriod").SelectedItem = "Baroque";
                Assert.Equal(new[] { "Goldberg Variations" }, Items<DisplayItem>(left).ConvertAll(i => i.DisplayTitle));
                // Index 0 undoes the Baroque selection so that only the category filter acts
                // below.
                Field<ComboBox>(form, "comboMyCollectionFilterPeriod").SelectedIndex = 0;

                // Grouping is on at the start: one panel per category, and the category filter applies.
                Assert.Equal(new[] { "Keyboard", "Piano" }, Items<CollapsiblePanel<Label>>(left).ConvertAll(p => p.Header.Control.Text));
                Field<ComboBox>(form, "comboMyCollectionFilterCategory").SelectedItem = "Piano";
                Assert.Equal(new[] { "Nocturnes Op. 9" }, Items<DisplayItem>(left).ConvertAll(i => i.DisplayTitle));
                // With grouping off, both works show although Piano is still selected, so the
                // category filter narrows only while grouping is on.
                Field<CheckBox>(form, "checkMyCollectionFilterGroupByCategory").Checked = false;
                Assert.Equal(2, Items<DisplayItem>(left).Count);
                Assert.Empty(Items<CollapsiblePanel<Label>>(left));
            });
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
                // _view starts at Config.DefaultView.
                Assert.Equal(View.Work, Field<View>(form, "_view"));
                Call(form, "picHome_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelHomeContainer").Visible);
                Assert.False(Field<Panel>(form, "panelCollectionContainer").Visible);
                Call(form, "picMyCollection_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelCollectionContainer").Visible);
            });
        }

        [Fact]
        public void OptionsShowTheSettingsAndSaveChangesToTheConfig()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Work;
            Config.RipFormat = "wav";
            Config.SendRatings = false;
            Run((form, handler, player) =>
            {
                // The options controls live on the home tab.
                Call(form, "picHome_Click", form, EventArgs.Empty);
                Assert.Equal("Collection", Field<ComboBox>(form, "comboOptionsStartupTab").Text);
                Assert.Equal("Work", Field<ComboBox>(form, "comboOptionsStartupView").Text);
                Assert.Equal("wav", Field<ComboBox>(form, "comboOptionsRipFormat").Text);
                Assert.False(Field<CheckBox>(form, "checkOptionsSendRatings").Checked);
                Assert.Equal(Config.MusicFolder, Field<TextBox>(form, "textOptionsMusicFolder").Text);

                Field<ComboBox>(form, "comboOptionsStartupTab").SelectedItem = "Home";
                Field<ComboBox>(form, "comboOptionsStartupView").SelectedItem = "Playlist";
                Field<ComboBox>(form, "comboOptionsRipFormat").SelectedItem = "flac";
                Field<CheckBox>(form, "checkOptionsSendImportedTracks").Checked = true;
                Field<CheckBox>(form, "checkOptionsSendPlaylists").Checked = true;
                Field<CheckBox>(form, "checkOptionsSendRatings").Checked = true;
                // The send-ratings box writes Config as soon as it changes.
                Assert.True(Config.SendRatings);
                Field<CheckBox>(form, "checkOptionsSendRatings").Checked = false;
                string folder = Directory.CreateDirectory(Path.Combine(Library.Home, "options")).FullName;
                // Each PickFolder answers one dialog, so each is queued just before the button
                // that opens its dialog.
                PickFolder(folder);
                Call(form, "buttonOptionsMusicFolder_Click", form, EventArgs.Empty);
                PickFolder(Library.Home);
                Call(form, "buttonOptionsRipFolder_Click", form, EventArgs.Empty);
                Assert.Equal(folder, Field<TextBox>(form, "textOptionsMusicFolder").Text);
            });
            // Checked after Run returns: the form is gone by then, and Config keeps what the
            // options wrote.
            try
            {
                Assert.Equal(Tab.Home, Config.DefaultTab);
                Assert.Equal(View.Playlist, Config.DefaultView);
                Assert.Equal("flac", Config.RipFormat);
                Assert.True(Config.SendTracks && Config.SendPlaylists && !Config.SendRatings);
                Assert.Equal(Path.Combine(Library.Home, "options"), Config.MusicFolder);
                Assert.Equal(Library.Home, Config.RipFolder);
            }
            finally
            {
                // Empty is the default folder again; later windows start off the home page.
                Config.MusicFolder = Config.RipFolder = "";
                Config.DefaultTab = Tab.Collection;
            }
        }

        [Fact]
        public void PurgeAsksThenDeletesTheLibraryAndStartsTheProgramAgain()
        {
            Config.DefaultTab = Tab.Collection;
            Run((form, handler, player) =>
            {
                Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
                // Answering No keeps the window and the album.
                Answer("MessageBoxForm", f => f.DialogResult = DialogResult.No);
                Call(form, "commandManageCollectionPurgeDatabase_Click", form, EventArgs.Empty);
                Assert.True(form.Visible);
                Assert.Single(handler.Album.Get());

                Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                Call(form, "commandManageCollectionPurgeDatabase_Click", form, EventArgs.Empty);
                // Yes disposes the window and deletes the database file.
                Assert.True(form.IsDisposed);
                Assert.False(File.Exists(Filenames.WorkingFolder + Filenames.dbFilename));
                // The program is started again, under mono; the test ends it.
                string self = System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), pid = null;
                // Scans /proc for a process whose parent is this test process and whose command
                // line names the program. The assignment inside the predicate keeps the matching
                // directory in pid.
                PlaybackTests.Until(() => (pid = Directory.GetDirectories("/proc").FirstOrDefault(d =>
                {
                    // In /proc/<pid>/stat the text after the command name's closing parenthesis
                    // starts with a space. Splitting it on spaces gives an empty entry, the state,
                    // then the parent pid at index 2. A process that vanishes or cannot be read is
                    // skipped.
                    try { return File.ReadAllText(d + "/stat").Split(')')[1].Split(' ')[2] == self && File.ReadAllText(d + "/cmdline").Contains("BralevanPlayer.exe"); }
                    catch (Exception) { return false; }
                })) != null, 10);
                // cmdline separates arguments with NUL characters, and the first is the executable
                // that was run.
                Assert.Contains("mono", File.ReadAllText(pid + "/cmdline").Split('\0')[0]);
                using (var child = System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(pid))))
                {
                    // Killed and waited on so the restarted program does not outlive the test.
                    child.Kill();
                    child.WaitForExit();
                }
            });
        }

        [Fact]
        public void CommandButtonPaintsItsFaceBeforeItsTextIsSet()
        {
            using (var button = new CommandButton())
            using (var bitmap = new System.Drawing.Bitmap(96, 26))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    Call(button, "OnPaint", new PaintEventArgs(g, button.ClientRectangle));
                // The pixel at (40, 10) lies inside the 96 by 26 face.
                Assert.Equal(Colors.Red.ToArgb(), bitmap.GetPixel(40, 10).ToArgb());
            }
        }

        /// <summary>The Identify all link keeps to the top right corner of a panel sized before it is shown.</summary>
        [Fact]
        public void IdentifyAllLinkKeepsToTheTopRightCorner()
        {
            using (var panel = new HeadedPanelMain { Size = new System.Drawing.Size(300, 100) })
            {
                LinkLabel link = Field<LinkLabel>(panel, "link");
                panel.LinkVisibleIdentifyAll = true;
                // One pixel in from the right edge and one down from the top: x = 300 - 1 - the
                // link's width.
                Assert.Equal(new System.Drawing.Point(300 - 1 - link.Width, 1), link.Location);
                panel.Width = 400;
                // Widening the panel to 400 moves the link with the edge.
                Assert.Equal(new System.Drawing.Point(400 - 1 - link.Width, 1), link.Location);
            }
        }

        [Fact]
        public void AboutLinksLogoTrayAndExit()
        {
            Config.DefaultTab = Tab.Collection;
            // Links open through xdg-open: a stand-in on the PATH notes each address it is given.
            string bin = Directory.CreateDirectory(Path.Combine(Library.Home, "bin")).FullName, opened = Path.Combine(bin, "opened");
            // The shell script appends its first argument as a line to the opened file.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            // The script must be executable for a PATH lookup to run it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting bin first makes this xdg-open win the lookup; finally restores PATH.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Run((form, handler, player) =>
                {
                    string about = null;
                    bool entered = false;
                    // Enter presses the dialog's OK button.
                    Service.Answer<AboutForm>(f =>
                    {
                        about = f.Text;
                        Field<CommandButton>(f, "commandOk").Click += (s, e) => entered = true;
                        // If Enter did not click OK, the dialog is closed through its handler so
                        // the test cannot hang, and the check on entered then fails.
                        Call(f, "ProcessDialogKey", Keys.Enter);
                        if (!entered)
                            Call(f, "commandOk_Click", f, EventArgs.Empty);
                    });
                    Call(form, "commandManageCollectionAbout_Click", form, EventArgs.Empty);
                    Assert.Equal("About Bralevan Player", about);
                    Assert.True(entered);

                    Call(form, "linkUserGuide_LinkClicked", form, new LinkLabelLinkClickedEventArgs(null));
                    Call(form, "linkSurvey_LinkClicked", form, new LinkLabelLinkClickedEventArgs(null));
                    Call(form, "picLogo_Click", form, EventArgs.Empty);
                    Call(form, "picBannerAd_Click", form, EventArgs.Empty);
                    // The logo and the banner open the same home address carrying the player id.
                    string home = "http://www.music-home.example/?playerId=" + Utility.PlayerId();
                    // Links open through separate processes, so the test waits for four lines and
                    // compares both lists sorted, ignoring arrival order.
                    PlaybackTests.Until(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 4, 10);
                    Assert.Equal(new[] { Config.URL_HELP, Config.URL_SURVEY, home, home }.OrderBy(u => u), File.ReadAllLines(opened).OrderBy(u => u));

                    // A window hidden in the tray comes back on a left click on the icon (Xvfb has no window manager to minimise it).
                    form.Hide();
                    // A right click leaves the hidden window hidden.
                    Call(form, "notifyIcon_MouseUp", form, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                    Assert.False(form.Visible);
                    Call(form, "notifyIcon_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Assert.True(form.Visible && form.WindowState == FormWindowState.Normal);

                    // Exit disposes the window and hides the tray icon.
                    Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                    Assert.True(form.IsDisposed);
                    Assert.False(Field<NotifyIcon>(form, "notifyIcon").Visible);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
