/*
 * Drives the player window through its CD features: detecting a disc, identifying it by its table
 * of contents or a barcode, showing and playing its tracks, and ripping them. Insert fakes the
 * disc in drive D: by writing WAV tracks and pointing the BRALEVAN_CD environment variable at
 * their folder, or by clearing the variable to take the disc out. Dialogs are answered ahead of
 * the action that opens them: Identify queues an answer for the identification dialog, and
 * Messages collects and closes message boxes through a timer. Each test sets Config before
 * WindowTests.Run opens the window, reaches private controls and handlers by name through
 * WindowTests, and waits on background work with PlaybackTests.Until.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    public class CdTests
    {
        /// <summary>Puts a disc of tracks of the given seconds in drive D: (none: takes it out).</summary>
        private static void Insert(params int[] seconds)
        {
            // With no seconds the folder stays null, so the variable is cleared and the drive
            // reads as empty. Otherwise each call gets its own Guid-named folder, so a disc put
            // back with new files never mixes with an older one; Insert(4, 5) writes track01.wav
            // of 4 s and track02.wav of 5 s.
            string folder = seconds.Length == 0 ? null : Path.Combine(Library.Home, "cd-" + Guid.NewGuid().ToString("N"));
            for (int i = 0; i < seconds.Length; i++)
                PlaybackTests.Wav(Path.Combine(folder, "track" + (i + 1).ToString("00") + ".wav"), seconds[i]);
            // Set only after every track is written, so anything that follows the variable never
            // sees a disc whose later tracks are still missing.
            Environment.SetEnvironmentVariable("BRALEVAN_CD", folder);
        }

        /// <summary>Closes each message box (Mono's MessageBoxForm) from now on, keeping its text. A timer looks
        /// for them: Mono raises no Idle in a dialog opened while DoEvents runs.</summary>
        private static List<string> Messages()
        {
            var texts = new List<string>();
            // A Windows Forms timer ticks only while this thread's messages are pumped, so the
            // list grows during DoEvents, a modal loop or a wait that pumps, and the caller reads
            // the same list afterwards.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because Close takes a form out of OpenForms,
                // which would otherwise change the collection while it is enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(WindowTests.Field<string>(f, "msgbox_text"));
                    f.Close();
                }
            };
            timer.Start();
            return texts;
        }

        /// <summary>Answers the next identification dialog with OK, after the barcode and disc number if given;
        /// a dialog that stays open is cancelled.</summary>
        private static void Identify(string barcode = "", string disc = "")
        {
            Service.Answer<IdentifyDiscForm>(f =>
            {
                WindowTests.Field<TextBox>(f, "textBarcode").Text = barcode;
                WindowTests.Field<TextBox>(f, "textDisc").Text = disc;
                // The OK handler is called directly, as a click would call it, with the form
                // itself as sender.
                WindowTests.Call(f, "buttonOk_Click", f, EventArgs.Empty);
                // DialogResult still None means the OK handler did not close the dialog;
                // cancelling it then keeps the modal dialog from holding up the test.
                if (f.DialogResult == DialogResult.None)
                    WindowTests.Call(f, "buttonCancel_Click", f, EventArgs.Empty);
            });
        }

        [Fact]
        public void DiscIsDetectedIdentifiedByItsTableOfContentsShownAndPlayed()
        {
            // The Collection tab in Album view makes panelTopLeft list albums, which is what the
            // assertions below read.
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            // Two tracks of 4 and 5 s: the table of contents that these assertions expect to be
            // identified as album 2002.
            Insert(4, 5);
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    var radioCd = WindowTests.Field<RadioButton>(form, "radioFilterCd");
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));

                    // The message watcher and the identification answer are armed before the radio
                    // is checked, since checking it is what leads to the identification dialog.
                    List<string> messages = Messages();
                    Identify();
                    radioCd.Checked = true;
                    Panel topLeft = WindowTests.Field<Panel>(form, "panelTopLeft");
                    DisplayItem album = topLeft.Controls.OfType<DisplayItem>().Single();
                    Assert.Equal("Bach: Orchestral Suites Nos. 2 & 3 (Highlights)", album.DisplayTitle);
                    Assert.Equal("2 tracks", album.DisplayText);
                    // The disc is looked up by the FreeDb id of drive D:, and its RemoteAlbumId
                    // ties it to catalogue album 2002.
                    Assert.Equal(2002L, handler.Disc.GetOne(Disc.Field.FreeDbDiscId, Drive.CDDrive.DiscId('D')).ValueLong(Disc.Field.RemoteAlbumId));

                    // Track items sit below nested panels, so the recursive Controls walk is used
                    // instead of the panel's direct children.
                    TrackItem second = Controls(WindowTests.Field<Panel>(form, "panelTopRight")).OfType<TrackItem>().Single(t => t.TrackTitle == "Gavotte I & II");
                    WindowTests.Call(form, "Track_DoubleClick", second, EventArgs.Empty);
                    PlaybackTests.Until(() => player.State == PlayState.Play, 10);
                    // The second CD track plays from the disc's own second file, track02.wav.
                    Assert.EndsWith("track02.wav", player.CurrentTrack.ValueString(Track.Field.FilePath));

                    // Taken out while the CD view shows, the disc is gone from it too.
                    Insert();
                    // Removing the disc both disables the CD filter and shows a message; the
                    // assertion after it checks that exactly one box, "No disc", appeared.
                    PlaybackTests.Until(() => !radioCd.Enabled && messages.Count > 0, 5);
                    Assert.Equal(new[] { "No disc" }, messages);
                    // The same track lengths give a new folder with the same table of contents,
                    // and the CD filter comes back.
                    Insert(4, 5);
                    PlaybackTests.Until(() => radioCd.Enabled, 5);
                });
            }
        }

        [Fact]
        public void DiscTheCatalogueLacksFindsNoMatchUntilItsBarcodeIsGiven()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            // Two one-second tracks give a table of contents the catalogue does not know, so
            // identification by it alone finds nothing.
            Insert(1, 1);
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    List<string> messages = Messages();
                    Identify();
                    WindowTests.Field<RadioButton>(form, "radioFilterCd").Checked = true;
                    PlaybackTests.Until(() => messages.Count > 0, 5);
                    Assert.Equal(new[] { "No match found" }, messages);
                    Assert.Empty(WindowTests.Field<Panel>(form, "panelTopLeft").Controls);

                    // The barcode of album 2002 and its disc 1.
                    Identify("0000000000024", "1");
                    WindowTests.Call(form, "RefreshView");
                    DisplayItem album = WindowTests.Field<Panel>(form, "panelTopLeft").Controls.OfType<DisplayItem>().Single();
                    Assert.Equal("Bach: Orchestral Suites Nos. 2 & 3 (Highlights)", album.DisplayTitle);
                    Assert.Equal("2 tracks", album.DisplayText);

                    // Deleted from the library, the album leaves the known disc without tracks.
                    handler.Album.Delete(Album.Field.Title, album.DisplayTitle);
                    WindowTests.Call(form, "RefreshView");
                    Assert.Empty(WindowTests.Field<Panel>(form, "panelTopLeft").Controls);
                    // Last, because the earlier "No match found" message is still in the same
                    // list.
                    Assert.Equal("The tracks of this disc are not in the library.", messages.Last());
                });
            }
        }

        /// <summary>Opens the ripper through the tray menu's Rip CD item, identifying the disc by its table of contents.</summary>
        private static RipperForm OpenRipper(PlayerForm form, Handler handler)
        {
            Assert.True(Service.Register(handler, Service.RegisteredEmail));
            Identify();
            WindowTests.Field<ToolStripMenuItem>(form, "ripCDToolStripMenuItem").PerformClick();
            // The window's Rip button stays disabled while the ripper is open; later tests check
            // that it is enabled again once the ripper closes.
            Assert.False(WindowTests.Field<Control>(form, "buttonRip").Enabled);
            // The ripper is read from the window's _ripper field, where the menu item leaves it.
            return WindowTests.Field<RipperForm>(form, "_ripper");
        }

        [Fact]
        public void DiscRipsAsWavFlacAndMp3AndTheTracksPlayFromTheLibrary()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            Config.RipFolder = Path.Combine(Library.Home, "rip");
            using (Service.Start())
            {
                // All three formats run under one Service.Start, each with a fresh disc folder and
                // a fresh window, and RipFormat is set before each rip.
                foreach (string format in new[] { "wav", "flac", "mp3" })
                {
                    Config.RipFormat = format;
                    Insert(4, 5);
                    WindowTests.Run((form, handler, player) =>
                    {
                        RipperForm ripper = OpenRipper(form, handler);
                        Assert.Equal(2, WindowTests.Field<CheckedListBox>(ripper, "listTracks").Items.Count);
                        WindowTests.Call(ripper, "buttonRip_Click", ripper, EventArgs.Empty);
                        // The rip runs in the background, so the test waits on the status text,
                        // with 30 as the limit passed to Until.
                        PlaybackTests.Until(() => WindowTests.Field<Label>(ripper, "labelStatus").Text == "The rip is complete.", 30);
                        Assert.Equal(100, WindowTests.Field<ProgressBar>(ripper, "progress").Value);
                        Assert.Empty(WindowTests.Field<CheckedListBox>(ripper, "listTracks").Items);
                        // A finished rip leaves drive D: not ready, unlike the cancelled rip
                        // below.
                        Assert.False(Drive.CDDrive.IsReady('D'));
                        ripper.Close();
                        // Lets the close be processed before the Rip button's state is read.
                        Application.DoEvents();
                        Assert.True(WindowTests.Field<Control>(form, "buttonRip").Enabled);

                        // Selects the tracks of disc 1 whose FilePath is not null, that is the
                        // ripped ones, ordered by Sequence.
                        var ripped = new Dictionary<object, object> { { Track.Field.DiscNumber, 1L }, { Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not) } };
                        var tracks = handler.Track.Get(ripped, Track.Field.Sequence);
                        Assert.Equal(2, tracks.Count);
                        // The album title's colon becomes an underscore in the folder name: "Bach:
                        // Orchestral…" gives "Bach_ Orchestral…"; the file is then the two-digit
                        // track number, the title and the format, as in "02 Gavotte I & II.wav".
                        string folder = Path.Combine(Config.RipFolder, "Bach_ Orchestral Suites Nos. 2 & 3 (Highlights)");
                        Assert.Equal(Path.Combine(folder, "02 Gavotte I & II." + format), tracks[1].ValueString(Track.Field.FilePath));
                        // The 5-second WAV of track 2 gives a duration of "00:05".
                        Assert.Equal("00:05", tracks[1].ValueString(Track.Field.Duration));
                        foreach (var track in tracks)
                        {
                            var read = handler.Track.CreateProxy();
                            read[Track.Field.FilePath] = track.ValueString(Track.Field.FilePath);
                            // Reading the ripped file back through Audio.getTrackInfo checks that
                            // the rip wrote the track's and the album's remote ids into the file
                            // itself.
                            Audio.getTrackInfo(ref read);
                            Assert.Equal(track.ValueLong(Track.Field.RemoteId), read.ValueLong(Track.Field.RemoteId));
                            Assert.Equal(2002L, read.FirstSpecificProxy<Album.Field>().ValueLong(Album.Field.RemoteId));
                        }

                        // The album view lists the ripped tracks, and they play from their files.
                        TrackItem second = Controls(WindowTests.Field<Panel>(form, "panelTopRight")).OfType<TrackItem>().Single(t => t.TrackTitle == "Gavotte I & II");
                        WindowTests.Call(form, "Track_DoubleClick", second, EventArgs.Empty);
                        PlaybackTests.Until(() => player.State == PlayState.Play, 10);
                        Assert.Equal(tracks[1].ValueString(Track.Field.FilePath), player.CurrentTrack.ValueString(Track.Field.FilePath));

                        // Taken out and put back, the disc shows in the CD view with all its tracks and plays,
                        // and the ripper offers nothing more to rip.
                        string disc = Environment.GetEnvironmentVariable("BRALEVAN_CD");
                        var radioCd = WindowTests.Field<RadioButton>(form, "radioFilterCd");
                        Insert();
                        // Both conditions must hold before the disc is put back; restoring the
                        // variable before the removal is noticed would show no change at all.
                        PlaybackTests.Until(() => !radioCd.Enabled && !Drive.CDDrive.IsReady('D'), 5);
                        Environment.SetEnvironmentVariable("BRALEVAN_CD", disc);
                        PlaybackTests.Until(() => radioCd.Enabled, 5);
                        radioCd.Checked = true;
                        Assert.Equal("2 tracks", WindowTests.Field<Panel>(form, "panelTopLeft").Controls.OfType<DisplayItem>().Single().DisplayText);
                        second = Controls(WindowTests.Field<Panel>(form, "panelTopRight")).OfType<TrackItem>().Single(t => t.TrackTitle == "Gavotte I & II");
                        WindowTests.Call(form, "Track_DoubleClick", second, EventArgs.Empty);
                        // From the CD view the track plays from the disc's file, not from the
                        // ripped copy checked above.
                        PlaybackTests.Until(() => player.State == PlayState.Play && player.CurrentTrack.ValueString(Track.Field.FilePath).EndsWith("track02.wav"), 10);
                        WindowTests.Field<ToolStripMenuItem>(form, "ripCDToolStripMenuItem").PerformClick();
                        ripper = WindowTests.Field<RipperForm>(form, "_ripper");
                        // Every track of the disc is in the library now, so the ripper lists none.
                        Assert.Empty(WindowTests.Field<CheckedListBox>(ripper, "listTracks").Items);
                        ripper.Close();
                    });
                }
            }
        }

        [Fact]
        public void CancelledRipLeavesTheTracksToRip()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            Config.RipFormat = "wav";
            // Tracks of 9 and 11 s, which the inline note ties to disc 2 of album 2002.
            Insert(9, 11); // disc 2 of album 2002
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    RipperForm ripper = OpenRipper(form, handler);
                    // The rip's first progress report waits until Cancel is pressed, so no track
                    // can be finished before it.
                    var gate = new Gate(SynchronizationContext.Current);
                    // The gate is current only while buttonRip_Click runs, so only what the rip
                    // captures there goes through it; the window's own context is put back at once
                    // for everything else.
                    SynchronizationContext.SetSynchronizationContext(gate);
                    WindowTests.Call(ripper, "buttonRip_Click", ripper, EventArgs.Empty);
                    SynchronizationContext.SetSynchronizationContext(gate.Inner);
                    WindowTests.Call(ripper, "buttonCancel_Click", ripper, EventArgs.Empty);
                    // Opened after the cancel, so the held report, and every later one, reach the
                    // window only once cancellation has been asked for.
                    gate.Open.Set();
                    PlaybackTests.Until(() => WindowTests.Field<Label>(ripper, "labelStatus").Text == "The rip was cancelled.", 30);
                    // Both tracks are still offered, none got a file path, and the disc stays
                    // ready, unlike after a finished rip.
                    Assert.Equal(2, WindowTests.Field<CheckedListBox>(ripper, "listTracks").Items.Count);
                    Assert.All(handler.Track.Get(Track.Field.Sequence), t => Assert.Null(t.ValueString(Track.Field.FilePath)));
                    Assert.True(Drive.CDDrive.IsReady('D'));

                    // Cancel again closes the ripper, and the CD controls come back.
                    WindowTests.Call(ripper, "buttonCancel_Click", ripper, EventArgs.Empty);
                    Assert.Null(WindowTests.Field<RipperForm>(form, "_ripper"));
                    Assert.True(WindowTests.Field<Control>(form, "buttonRip").Enabled);
                });
            }
        }

        /// <summary>Holds what a worker thread posts until it is opened.</summary>
        private class Gate : SynchronizationContext
        {
            public readonly SynchronizationContext Inner;
            /// <summary>
            /// A ManualResetEvent stays set once set, so after opening every Post goes straight
            /// through.
            /// </summary>
            public readonly ManualResetEvent Open = new ManualResetEvent(false);

            public Gate(SynchronizationContext inner) { Inner = inner; }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Blocks the thread that posts, the rip's worker, not the window thread.
                Open.WaitOne();
                Inner.Post(d, state);
            }
        }

        /// <summary>
        /// Lazy depth-first walk that yields each control before its children, so nested track
        /// items are found at any depth.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c))
                    yield return d;
            }
        }
    }
}
