extern alias musicvault;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void RegisteredEmailOpensTheGateAndAnUnknownOneDoesNot()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.False(Service.Register(handler, "stranger@example.org"));
                    // An unknown address leaves the user id at 0.
                    Assert.Equal(0, handler.UserId);
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    Assert.Equal(1001, handler.UserId);
                });
            }
        }

        /// <summary>A library album whose album and work were identified as the catalogue's 2001 and 3001, shown in the window.</summary>
        private static void Identified(PlayerForm form, Handler handler)
        {
            Identified(handler);
            WindowTests.Call(form, "RefreshView");
        }

        private static void Identified(Handler handler)
        {
            long id = Library.AddAlbum(handler, "Sample", "Goldberg", "Instrumental", "Baroque", "Aria", "Variation 1");
            Proxy<Album.Field> album = handler.Album.GetOne(Album.Field.Id, id);
            album[Album.Field.RemoteId] = 2001L;
            // Updates are keyed on Id; only the RemoteId is written.
            handler.Album.Update(album, Album.Field.Id, Album.Field.RemoteId);
            Proxy<Work.Field> work = handler.Work.GetOne(Work.Field.AlbumId, id);
            work[Work.Field.RemoteId] = 3001L;
            handler.Work.Update(work, Work.Field.Id, Work.Field.RemoteId);
        }

        /// <summary>The first item the window lists, grouped under its category or not.</summary>
        private static DisplayItem Item(PlayerForm form)
        {
            Func<Control, DisplayItem> find = null;
            // Depth first, so the item is found whether or not it sits inside a category panel.
            find = c => c as DisplayItem ?? c.Controls.Cast<Control>().Select(find).FirstOrDefault(i => i != null);
            return find(WindowTests.Field<Panel>(form, "panelTopLeft"));
        }

        /// <summary>The edit form's control in the given column of the field's row: 1 the value (its Tag the server's), 2 the edited box.</summary>
        private static Control Cell(EditAlbumForm edit, object field, int column)
        {
            TableLayoutPanel table = (TableLayoutPanel)WindowTests.Field<Control>(edit, "group").Controls[0];
            // The row is the one whose first-column control has the field as its Tag. First throws
            // if there is none.
            return table.GetControlFromPosition(column, Enumerable.Range(0, table.RowCount).First(i => field.Equals(table.GetControlFromPosition(0, i).Tag)));
        }

        [Fact]
        public void EditLinkAsksToRegisterShowsServerValuesAndSavesTheEditedTitle()
        {
            Config.DefaultView = View.Album;
            using (Service.Start())
                WindowTests.Run((form, handler, player) =>
                {
                    Identified(form, handler);
                    bool asked = false;
                    string albumServer = null, workServer = null;
                    // The register form comes before the edit form, so both answers are queued
                    // first.
                    Service.Answer<RegisterForm>(register =>
                    {
                        asked = true;
                        WindowTests.Field<TextBox>(register, "textEmail").Text = Service.RegisteredEmail;
                        WindowTests.Call(register, "buttonValidate_Click", register, EventArgs.Empty);
                    });
                    Service.Answer<EditAlbumForm>(edit =>
                    {
                        albumServer = (string)Cell(edit, Album.Field.Title, 1).Tag;
                        ((CheckBox)Cell(edit, Album.Field.Title, 2)).Checked = true;
                        Cell(edit, Album.Field.Title, 1).Text = "My Sample";
                        WindowTests.Call(edit, "buttonSave_Click", edit, EventArgs.Empty);
                        TreeView tree = WindowTests.Field<TreeView>(edit, "tv");
                        // The work's values show only once its node is selected.
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        workServer = (string)Cell(edit, Work.Field.Title, 1).Tag;
                        WindowTests.Call(edit, "buttonClose_Click", edit, EventArgs.Empty);
                    });
                    WindowTests.Call(form, "album_LinkClickedEdit", Item(form), EventArgs.Empty);
                    Assert.True(asked);
                    Assert.Equal("Bralevan Sample", albumServer);
                    Assert.Equal("Goldberg Variations, BWV 988 (excerpts)", workServer);
                    Proxy<Album.Field> album = handler.Album.GetOne(Album.Field.RemoteId, 2001L);
                    Assert.Equal("My Sample", album.ValueString(Album.Field.Title));
                    Assert.True(album.ValueBool(Album.Field.IsEditedTitle).Value);
                    Assert.Equal("My Sample", Item(form).DisplayTitle);
                });
        }

        /// <summary>Edits on a track are saved to that track, or kept on Cancel, when the unimported-tracks box rebuilds the tree.</summary>
        [Fact]
        public void TrackEditsSurviveTheTreeRebuiltByTheUnimportedTracksBox()
        {
            WindowTests.Run((form, handler, player) =>
            {
                long id = Library.AddAlbum(handler, "Sample", "Goldberg", "Instrumental", "Baroque", "Aria");
                Action<EditAlbumForm, string, DialogResult> edit = (f, title, answer) =>
                {
                    TreeView tree = WindowTests.Field<TreeView>(f, "tv");
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                    ((CheckBox)Cell(f, Track.Field.Title, 2)).Checked = true;
                    Cell(f, Track.Field.Title, 1).Text = title;
                    // Toggling the box below rebuilds the tree and asks about the pending edit;
                    // the answer must be queued first.
                    WindowTests.Answer("MessageBoxForm", box => box.DialogResult = answer);
                    CheckBox empties = WindowTests.Field<CheckBox>(f, "checkEmpties");
                    empties.Checked = !empties.Checked;
                };
                string saved = null;
                Service.Answer<EditAlbumForm>(f =>
                {
                    edit(f, "Aria da capo", DialogResult.Yes);
                    // Read while the dialog is open: Yes saves the edit at once.
                    saved = handler.Track.GetOne(Track.Field.AlbumId, id).ValueString(Track.Field.Title);
                    // Cancel keeps the edit in the form, so the save below stores it.
                    edit(f, "Aria again", DialogResult.Cancel);
                    WindowTests.Call(f, "buttonSave_Click", f, EventArgs.Empty);
                    // Ends ShowDialog below.
                    f.Close();
                });
                using (var f = new EditAlbumForm(handler, EditingItem.Album, id))
                    f.ShowDialog(form);
                Assert.Equal("Aria da capo", saved);
                Assert.Equal("Aria again", handler.Track.GetOne(Track.Field.AlbumId, id).ValueString(Track.Field.Title));
            });
        }

        /// <summary>The program started by its Main reports the refusal under its name and goes on.</summary>
        [Fact]
        public void EditWithoutRegisteringFetchesNothingAndIsReported()
        {
            Config.DefaultView = View.Album;
            Config.DefaultTab = Tab.Collection;
            Identified(Library.Fresh());
            string caption = null, message = null;
            PlayerForm window = null;
            Assembly program = typeof(PlayerForm).Assembly;
            // Main subscribes this handler to the static Application.ThreadException. The same
            // delegate is needed to remove it in finally, or it would outlive the test.
            var reported = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                program.EntryPoint.DeclaringType.GetMethod("Application_ThreadException", BindingFlags.Static | BindingFlags.NonPublic));
            try
            {
                using (Service.Start())
                {
                    Service.Answer<RegisterForm>(register => WindowTests.Call(register, "buttonCancel_Click", register, EventArgs.Empty));
                    WindowTests.Answer("MessageBoxForm", box =>
                    {
                        caption = box.Text;
                        message = WindowTests.Field<string>(box, "msgbox_text");
                        box.DialogResult = DialogResult.OK;
                    });
                    Service.Answer<PlayerForm>(form =>
                    {
                        // A click on the item's Edit icon, posted to the window's message loop.
                        Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
                        MethodInfo post = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                            BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
                        // Two messages in order make the click on the Edit icon. The last argument
                        // packs 5 into both 16-bit halves, 5 << 16 | 5 = 327685, the point inside
                        // the icon.
                        foreach (int button in new[] { 0x201, 0x202 })
                            post.Invoke(null, new object[] { WindowTests.Field<PictureBox>(Item(form), "iconEdit").Handle, Enum.ToObject(msg, button), new IntPtr(1), new IntPtr(5 << 16 | 5) });
                        window = form;
                    });
                    // Windows Forms needs a single-threaded apartment for the program's own
                    // message loop.
                    var main = new Thread(() => program.EntryPoint.Invoke(null, null));
                    main.SetApartmentState(ApartmentState.STA);
                    main.Start();
                    // At most 600 * 50 ms = 30 seconds, until the box has shown and only the main
                    // window is left.
                    for (int i = 0; i < 600 && (caption == null || Application.OpenForms.Count > 1); i++)
                        Thread.Sleep(50);
                    // The window belongs to the other thread, so it is read and closed through
                    // Invoke.
                    Assert.True((bool)window.Invoke((Func<bool>)(() => window.Visible)));
                    window.Invoke((Action)WindowTests.Field<ToolStripMenuItem>(window, "exitToolStripMenuItem").PerformClick);
                    Assert.True(main.Join(30000));
                }
            }
            finally { Application.ThreadException -= reported; }
            Assert.Equal("Bralevan Player", caption);
            Assert.Equal("Web services cannot be used until email address has been verified", message);
        }

        /// <summary>
        /// An album whose download fails partway leaves no rows and reports the failure; once downloaded, a track of it,
        /// which has no file, converts to track info.
        /// </summary>
        [Fact]
        public void AlbumDownloadFailingPartwayKeepsNothingAndItsTracksConvertToTrackInfo()
        {
            string catalogue = Path.Combine(musicvault::MusicVault.Catalogue.Folder, "catalogue.xml");
            string original = File.ReadAllText(catalogue);
            try
            {
                using (Service.Start())
                    WindowTests.Run((form, handler, player) =>
                    {
                        string message = null;
                        WindowTests.Answer("MessageBoxForm", box =>
                        {
                            message = WindowTests.Field<string>(box, "msgbox_text");
                            box.DialogResult = DialogResult.OK;
                        });
                        // An id that is not a number makes the download fail after it has begun.
                        File.WriteAllText(catalogue, original.Replace("id=\"4003\"", "id=\"4003a\""));
                        Assert.False(TrackUI.DownloadAlbumInfo(null, handler, 2001, false, true, true));
                        Assert.Equal("Input string was not in a correct format.", message);
                        // The failure leaves neither the album nor its work in the collection.
                        Assert.Null(handler.Album.GetOne(Album.Field.RemoteId, 2001L));
                        Assert.Null(handler.Work.GetOne(Work.Field.RemoteId, 3001L));

                        File.WriteAllText(catalogue, original);
                        Assert.True(TrackUI.DownloadAlbumInfo(null, handler, 2001, false, true, true));
                        var info = TrackUI.TrackInfoFromTrack(handler.Track.GetOne(Track.Field.RemoteId, 4001L), null);
                        Assert.Equal("Aria", info.track_title);
                        // The track has no file, so its info carries an empty file name.
                        Assert.Equal("", info.filename);
                    });
            }
            finally { File.WriteAllText(catalogue, original); }
        }

        /// <summary>
        /// Ratings reach the service only while the user lets them be sent; each send carries every rated work the
        /// service knows, and a rated work that was never identified stops neither the start nor a send.
        /// </summary>
        [Fact]
        public void StarsClickedOnAWorkAreSavedAndSentWhenSendingIsOn()
        {
            Config.DefaultView = View.Work;
            // On at start, yet the log stays absent: the rated work that was never identified is
            // not sent.
            Config.SendRatings = true;
            string log = Path.Combine(musicvault::MusicVault.Catalogue.Folder, "ratings.log");
            File.Delete(log);
            try
            {
                using (Service.Start())
                    WindowTests.Run((form, handler, player) =>
                    {
                        Assert.False(form.IsDisposed);
                        Assert.False(File.Exists(log));
                        Config.SendRatings = false;
                        // Presses and clicks the middle of the star-th of five.
                        Action<string, int> click = (name, star) =>
                        {
                            StarRatingControl stars = WindowTests.Field<StarRatingControl>(form, name);
                            // The middle of a star is at (2 * star - 1) / 10 of the width: star 4
                            // on a width of 100 gives 70, inside the fourth fifth.
                            WindowTests.Call(stars, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, stars.Width * (2 * star - 1) / 10, 5, 0));
                            WindowTests.Call(stars, "OnClick", EventArgs.Empty);
                        };
                        click("ratingPerformance", 4);
                        Assert.Equal(4L, handler.Work.GetOne(Work.Field.RemoteId, 3001L).ValueLong(Work.Field.RatingPerformance));
                        Assert.False(File.Exists(log));
                        Config.SendRatings = true;
                        click("ratingQuality", 2);
                        Assert.Equal(2L, handler.Work.GetOne(Work.Field.RemoteId, 3001L).ValueLong(Work.Field.RatingQuality));
                        // One line a work: player id, user, kind, remote id, performance 4,
                        // quality 2. The unidentified work rated 3 is left out.
                        Assert.Equal(new[] { Utility.PlayerId() + "\tdummy\tWork\t3001\t4\t2" }, File.ReadAllLines(log));
                    }, handler =>
                    {
                        Identified(handler);
                        Proxy<Work.Field> own = handler.Work.GetOne(Work.Field.AlbumId, Library.AddAlbum(handler, "Unknown", "Partita", "Instrumental", "Baroque", "Allemande"));
                        own[Work.Field.RatingPerformance] = 3L;
                        handler.Work.Update(own, Work.Field.Id, Work.Field.RatingPerformance);
                    });
            }
            finally { Config.SendRatings = false; }
        }
    }
}
