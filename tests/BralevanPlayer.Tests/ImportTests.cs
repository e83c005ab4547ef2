/*
 * Checks each way music enters the library through the window: files, a folder or a zip picked in
 * a dialog, files dropped on it, sample clips left by the installer, and the Identify and Delete
 * links of albums, works and tracks. Clips makes tagged mp3 files with lame from generated WAVs
 * for the catalogue reached inside Service.Start to recognise, and AssertIdentified expects remote
 * ids counting up from 4001 with the album and work in their views. Dialogs are answered before
 * the call that opens them: AnswerFileDialog fills Mono's file dialog through private fields, and
 * AnswerImportForm waits until the import form has identified every group before importing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    public class ImportTests
    {
        private const string SampleAlbum = "Bralevan Sample", SampleWork = "Goldberg Variations, BWV 988 (excerpts)";
        private const string Suites = "Bach: Orchestral Suites Nos. 2 & 3 (Highlights)";
        /// <summary>
        /// Used when Clips is given no titles; they pair with the first three tracks of the sample
        /// album.
        /// </summary>
        private static readonly string[] Titles = { "Aria", "Variation 1", "Variation 2" };

        /// <summary>Tagged mp3 clips (5, 6, 7 s) of an album's first tracks, by default the sample album's, as the catalogue knows them.</summary>
        private static List<string> Clips(string name, int count, string album = SampleAlbum, string artist = "Bralevan Ensemble", params string[] titles)
        {
            // A Guid in the folder name keeps each call's clips apart, so folder imports see only
            // their own files.
            string folder = Path.Combine(Library.Home, "clips", name + Guid.NewGuid().ToString("N"));
            titles = titles.Length > 0 ? titles : Titles;
            var clips = new List<string>();
            for (int i = 1; i <= count; i++)
            {
                // i starts at 1, so the length 4 + i gives the 5, 6 and 7 s of the summary, and
                // titles[i - 1] gives clip 1 the first title; a count above the number of titles
                // throws IndexOutOfRangeException.
                string wav = PlaybackTests.Wav(Path.Combine(folder, i + ".wav"), 4 + i);
                // Named as "01 Aria.mp3", the same form SampleClips expects from the zip.
                string mp3 = Path.Combine(folder, i.ToString("00") + " " + titles[i - 1] + ".mp3");
                // lame's ID3 options: --tt title, --ta artist, --tl album and --tn track number.
                string tags = "--tt \"" + titles[i - 1] + "\" --ta \"" + artist + "\" --tl \"" + album + "\" --tn " + i;
                // WaitForExit makes the mp3 exist before it is used, and the WAV is deleted
                // afterwards so a folder import finds only the mp3s.
                Process.Start(new ProcessStartInfo("lame", "--quiet " + tags + " \"" + wav + "\" \"" + mp3 + "\"") { UseShellExecute = false }).WaitForExit();
                File.Delete(wav);
                clips.Add(mp3);
            }
            return clips;
        }

        private static T Inherited<T>(object o, string name)
        {
            // GetField with NonPublic does not return private fields declared in a base class, so
            // the lookup starts at BaseType; a wrong name gives null and a NullReferenceException
            // here.
            return (T)o.GetType().BaseType.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Picks the files in the next open-file dialog.</summary>
        private static void AnswerFileDialog(IEnumerable<string> files)
        {
            WindowTests.Answer("DialogForm", form =>
            {
                // Mono shows the dialog in a form whose owner field is the dialog object, and the
                // combo box and button read below are private to its base class.
                var dialog = WindowTests.Field<CommonDialog>(form, "owner");
                // Several files are given as quoted names joined by spaces, which is how the
                // file-name box takes more than one file.
                Inherited<ComboBox>(dialog, "fileNameComboBox").Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                Inherited<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>Lets the next ImportForm identify its files, then imports what it checked.</summary>
        private static void AnswerImportForm()
        {
            Service.Answer<ImportForm>(form =>
            {
                // Waits for every group: the worker's own "Finished" is posted through Mono's synchronisation
                // context of the first window thread, which is gone after the first test.
                var watch = Stopwatch.StartNew();
                // Stops when _currentGroup reaches the identifier's GroupCount or after 60 s, and
                // then imports whatever is checked in either case.
                while (WindowTests.Field<int>(form, "_currentGroup") < WindowTests.Field<Identifier.Identifier>(form, "_identifier").GroupCount && watch.Elapsed.TotalSeconds < 60)
                {
                    Application.DoEvents();
                    // Pumps messages and sleeps so the window stays responsive while the worker
                    // identifies the next group.
                    System.Threading.Thread.Sleep(20);
                }
                WindowTests.Call(form, "buttonImport_Click", form, EventArgs.Empty);
            });
        }

        private static List<T> All<T>(Control root) where T : Control
        {
            var found = new List<T>();
            // Iterative depth-first walk that includes the root itself; children come out in
            // reverse order, so callers either take a single item or sort what they get.
            var controls = new Stack<Control>(new[] { root });
            while (controls.Count > 0)
            {
                Control control = controls.Pop();
                if (control is T)
                    found.Add((T)control);
                foreach (Control child in control.Controls)
                    controls.Push(child);
            }
            return found;
        }

        /// <summary>The items the window lists in the given view.</summary>
        private static List<DisplayItem> Items(PlayerForm form, View view)
        {
            // Switches the window to the view first, since panelTopLeft shows only the current
            // view's items.
            WindowTests.Call(form, "SetViewState", view);
            return All<DisplayItem>(WindowTests.Field<Panel>(form, "panelTopLeft"));
        }

        private static List<string> Shown(PlayerForm form, View view)
        {
            return Items(form, view).ConvertAll(i => i.DisplayTitle);
        }

        private static DisplayItem Item(PlayerForm form, View view, string title)
        {
            return Items(form, view).Single(i => i.DisplayTitle == title);
        }

        /// <summary>The files are tracks identified as the catalogue's (from firstId on), shown under its album and work alone.</summary>
        private static void AssertIdentified(PlayerForm form, Handler handler, IList<string> files, long firstId = 4001, string album = SampleAlbum, string work = "BWV 988: " + SampleWork)
        {
            for (int i = 0; i < files.Count; i++)
                Assert.Equal(firstId + i, handler.Track.GetOne(Track.Field.FilePath, files[i]).ValueLong(Track.Field.RemoteId));
            // This Assert.Single overload counts only the items equal to album, so other albums
            // may also be listed but this one must appear exactly once.
            Assert.Single(Shown(form, View.Album), album);
            Assert.Contains(work, Shown(form, View.Work));
        }

        [Fact]
        public void FilesChosenInTheDialogAreImportedIdentifiedAndShownUnderAlbumAndWork()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    var files = Clips("files", 2);
                    // Both answers are queued before the click, because the file dialog and then
                    // the import form open while dropZone_ClickedFile runs.
                    AnswerFileDialog(files);
                    AnswerImportForm();
                    WindowTests.Call(form, "dropZone_ClickedFile", form, EventArgs.Empty);
                    AssertIdentified(form, handler, files);
                });
            }
        }

        [Fact]
        public void FolderChosenInTheDialogIsImportedAndIdentified()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    var files = Clips("folder", 3);
                    WindowTests.Answer("DialogForm", dialog =>
                    {
                        var browser = WindowTests.Field<FolderBrowserDialog>(dialog, "owner");
                        // The folder of the first clip, which holds all the clips of this call.
                        browser.SelectedPath = Path.GetDirectoryName(files[0]);
                        WindowTests.Field<Button>(browser, "okButton").PerformClick();
                    });
                    AnswerImportForm();
                    WindowTests.Call(form, "dropZone_ClickedFolder", form, EventArgs.Empty);
                    AssertIdentified(form, handler, files);
                });
            }
        }

        /// <summary>
        /// The zip that ships next to the test assemblies.
        /// </summary>
        private static readonly string ShippedZip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bralevan.zip");

        /// <summary>Where the sample zip's clips unzip to; none are there yet.</summary>
        private static List<string> SampleClips()
        {
            string folder = Path.Combine(Config.MusicFolder, SampleAlbum);
            // Removing any earlier unzip makes the files found afterwards come from this test's
            // own unzip.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            return new List<string> { "01 Aria.mp3", "02 Variation 1.mp3", "03 Variation 2.mp3" }.ConvertAll(f => Path.Combine(folder, f));
        }

        [Fact]
        public void ZipChosenInTheDialogIsUnzippedImportedAndIdentified()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    var files = SampleClips();
                    AnswerFileDialog(new[] { ShippedZip });
                    AnswerImportForm();
                    WindowTests.Call(form, "dropZone_ClickedZip", form, EventArgs.Empty);
                    AssertIdentified(form, handler, files);
                });
            }
        }

        [Fact]
        public void FilesDroppedOnTheWindowAreImportedAndIdentified()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    var files = Clips("drop", 2);
                    // A file list with Copy allowed among the effects and None as the starting
                    // effect, which DragEnter is expected to turn into Copy.
                    var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files.ToArray()), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                    WindowTests.Call(form, "dropZone_DragEnter", form, drop);
                    Assert.Equal(DragDropEffects.Copy, drop.Effect);
                    AnswerImportForm();
                    WindowTests.Call(form, "dropZone_DragDrop", form, drop);
                    AssertIdentified(form, handler, files);
                });
            }
        }

        [Fact]
        public void SampleClipsCopiedByTheInstallerAreOfferedOnceImportedAndIdentified()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    var files = SampleClips();
                    // The installer is expected to leave its zip in the user's application-data
                    // folder, which is created first in case it is missing.
                    string zip = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bralevan.zip");
                    Directory.CreateDirectory(Path.GetDirectoryName(zip));
                    try
                    {
                        // installutil runs the installers in BralevanPlayer.exe, which the next
                        // assertion expects to have copied Bralevan.zip into place.
                        Process.Start(new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe BralevanPlayer.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }).WaitForExit();
                        Assert.True(File.Exists(zip));
                        // No user is registered: the sample import needs none.
                        WindowTests.Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
                        // What PlayerForm_Load does first on a start.
                        WindowTests.Call(form, "ProcessSamples");
                        // The sample import consumes the zip, so it is offered only once.
                        Assert.False(File.Exists(zip));
                        AssertIdentified(form, handler, files);
                    }
                    finally
                    {
                        // Deletes the zip even when an assertion fails before it is consumed, so
                        // no later test sees it.
                        File.Delete(zip);
                    }
                });
            }
        }

        [Fact]
        public void IdentifyLinksOfAnAlbumAndAWorkIdentifyTheirFilesAndIdentifyAllTheRest()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    var sample = Clips("album", 2);
                    var suites = Clips("suites", 2, Suites, "Leipzig Baroque Players", "Air", "Gavotte I & II");
                    // Imported without identification, so none of these tracks has a remote id
                    // yet.
                    TrackUI.Import(handler, sample.Concat(suites).ToList());
                    Func<string, long?> remoteId = file => handler.Track.GetOne(Track.Field.FilePath, file).ValueLong(Track.Field.RemoteId);

                    AnswerImportForm();
                    // The album's Identify link covers only that album's files, so the suite
                    // tracks stay without a remote id.
                    WindowTests.Call(form, "album_LinkClickedIdentify", Item(form, View.Album, SampleAlbum), EventArgs.Empty);
                    AssertIdentified(form, handler, sample);
                    Assert.Null(remoteId(suites[0]));

                    AnswerImportForm();
                    // The work's link identifies only the Air track, as 4004, while Gavotte stays
                    // unidentified.
                    WindowTests.Call(form, "work_LinkClickedIdentify", Item(form, View.Work, Suites + ": Air"), EventArgs.Empty);
                    Assert.Equal(4004, remoteId(suites[0]));
                    Assert.Null(remoteId(suites[1]));

                    // Identify all leaves the identified tracks and their edits alone.
                    var aria = handler.Track.GetOne(Track.Field.FilePath, sample[0]);
                    aria[Track.Field.Title] = "My Aria";
                    // Marks the new title as edited, which is what the Identify-all pass below is
                    // expected to keep.
                    aria[Track.Field.IsEditedTitle] = true;
                    handler.Track.Update(aria, Track.Field.Id, Track.Field.Title, Track.Field.IsEditedTitle);
                    AnswerImportForm();
                    WindowTests.Call(form, "headedPanelTopLeft_LinkClickedIdentifyAll", form, EventArgs.Empty);
                    // The suites now count from 4004: Air 4004 and Gavotte 4005.
                    AssertIdentified(form, handler, suites, 4004, Suites, "BWV 1068: Orchestral Suite No. 3 in D major, BWV 1068");
                    AssertIdentified(form, handler, sample);
                    Assert.Equal("My Aria", handler.Track.GetOne(Track.Field.FilePath, sample[0]).ValueString(Track.Field.Title));
                });
            }
        }

        [Fact]
        public void TrackWorkAndAlbumAreDeletedFromTheWindow()
        {
            // No Service.Start and no registration: deleting needs no catalogue.
            WindowTests.Run((form, handler, player) =>
            {
                var sample = Clips("delete", 3);
                var suites = Clips("kept", 1, Suites, "Leipzig Baroque Players", "Air");
                TrackUI.Import(handler, sample.Concat(suites).ToList());
                // Armed before the action whose confirmation it answers with Yes, here the track
                // delete below.
                WindowTests.Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
                // The Aria work has a single track, so panelTopRight shows exactly one track item.
                WindowTests.Call(form, "workItem_Click", Item(form, View.Work, SampleAlbum + ": Aria"), EventArgs.Empty);
                var track = All<TrackItem>(WindowTests.Field<Panel>(form, "panelTopRight")).Single();
                // The context-menu key on the track opens its menu (WM_CONTEXTMENU).
                typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(track, new object[] { Message.Create(track.Handle, 0x7B, track.Handle, new IntPtr(-1)) });
                WindowTests.Field<ToolStripMenuItem>(form, "menuTrackDelete").PerformClick();
                Assert.Null(handler.Track.GetOne(Track.Field.FilePath, sample[0]));
                // The work had only that track, so it leaves the Work view with it.
                Assert.DoesNotContain(SampleAlbum + ": Aria", Shown(form, View.Work));

                WindowTests.Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
                WindowTests.Call(form, "work_LinkClickedDelete", Item(form, View.Work, SampleAlbum + ": Variation 1"), EventArgs.Empty);
                // Aria and Variation 1 are gone, and the remaining works are sorted since All
                // returns them in no set order.
                Assert.Equal(new[] { Suites + ": Air", SampleAlbum + ": Variation 2" }, Shown(form, View.Work).OrderBy(t => t));

                WindowTests.Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
                WindowTests.Call(form, "album_LinkClickedDelete", Item(form, View.Album, SampleAlbum), EventArgs.Empty);
                Assert.Equal(new[] { Suites }, Shown(form, View.Album));
                // Only the suite's file remains among all tracks' paths.
                Assert.Equal(suites, handler.Track.GetStringField(Track.Field.FilePath));
            });
        }

        /// <summary>65 files of the sample album that recognition does not know: the first is matched by its number.</summary>
        [Fact]
        public void FolderOfMoreThan64UnrecognisedFilesIsIdentified()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    // One clip titled Unknown, written as "01 Unknown.mp3".
                    var files = Clips("many", 1, SampleAlbum, "Bralevan Ensemble", "Unknown");
                    for (int i = 2; i <= 65; i++)
                        File.Copy(files[0], files[0].Replace("01 Unknown", i + " Unknown"));
                    AnswerImportForm();
                    // Drops the folder rather than the files, so the import finds the 65 files
                    // itself.
                    WindowTests.Call(form, "dropZone_DragDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.GetDirectoryName(files[0]) }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
                    Assert.Equal(4001, handler.Track.GetOne(Track.Field.FilePath, files[0]).ValueLong(Track.Field.RemoteId));
                });
            }
        }

        /// <summary>Clicks on the waiting row, an album forced while other groups are identified, and a click on the View cell of an unmatched row.</summary>
        [Fact]
        public void ImportFormAnswersClicksWhileIdentifyingAndAfterAnAlbumIsForced()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    // Two sample-album clips, two suite clips and, added next, one untagged WAV:
                    // five files in three folders.
                    var files = Clips("g0", 2).Concat(Clips("g1", 2, Suites, "Leipzig Baroque Players", "Air", "Gavotte I & II")).ToList();
                    files.Add(PlaybackTests.Wav(Path.Combine(Library.Home, "clips", "g2" + Guid.NewGuid().ToString("N"), "Untagged.wav"), 1));
                    Service.Answer<ImportForm>(import =>
                    {
                        var lv = WindowTests.Field<ListView>(import, "lv");
                        Action<MouseButtons, System.Drawing.Rectangle> click = (button, cell) =>
                            WindowTests.Call(import, "lv_MouseUp", lv, new MouseEventArgs(button, 1, cell.X + 2, cell.Y + 2, 0));
                        Action<int> wait = groups =>
                        {
                            // Pumps messages every 20 ms until the given number of groups is done
                            // or 60 s have passed.
                            for (var watch = Stopwatch.StartNew(); WindowTests.Field<int>(import, "_currentGroup") < groups && watch.Elapsed.TotalSeconds < 60; System.Threading.Thread.Sleep(20))
                                Application.DoEvents();
                        };
                        // The "Please wait..." row while the first group is identified.
                        Assert.Null(lv.Items[0].Tag);
                        click(MouseButtons.Left, lv.Items[0].Bounds);
                        click(MouseButtons.Right, lv.Items[0].Bounds);
                        Assert.False(WindowTests.Field<ContextMenuStrip>(import, "menu").Visible);

                        // The first group's album, forced from its menu while the others are identified.
                        wait(1);
                        // The list's string indexer finds the item whose Name is the key, here the
                        // file's path.
                        click(MouseButtons.Right, lv.Items[files[0]].Bounds);
                        WindowTests.Field<ToolStripMenuItem>(import, "menuItemChangeAlbum").DropDownItems.OfType<ToolStripAlbumMenuItem>().First().PerformClick();
                        // PerformClick does not close the context menu, so it is closed by hand
                        // before waiting on the other groups.
                        WindowTests.Field<ContextMenuStrip>(import, "menu").Close();
                        wait(3);

                        // Five rows, one per file: the waiting row is gone.
                        Assert.Equal(5, lv.Items.Count);
                        var untagged = lv.Items[files[4]];
                        Assert.False(untagged.Checked);
                        click(MouseButtons.Left, untagged.SubItems[WindowTests.Field<ColumnHeader>(import, "colView").Index].Bounds);
                        WindowTests.Call(import, "buttonImport_Click", import, EventArgs.Empty);
                    });
                    var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files.ToArray()), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                    WindowTests.Call(form, "dropZone_DragDrop", form, drop);
                    AssertIdentified(form, handler, files.Take(2).ToList());
                    // The third file, the suites' Air, is identified as 4004.
                    Assert.Equal(4004, handler.Track.GetOne(Track.Field.FilePath, files[2]).ValueLong(Track.Field.RemoteId));
                });
            }
        }

        /// <summary>A file with no tags and no number in its name is imported once, under its name, and its track shows with no number.</summary>
        [Fact]
        public void UntaggedFileIsImportedUnderItsNameAndOnlyOnce()
        {
            WindowTests.Run((form, handler, player) =>
            {
                string wav = PlaybackTests.Wav(Path.Combine(Library.Home, "clips", Guid.NewGuid().ToString("N"), "Untagged.wav"), 1);
                // Import returns the tracks it adds: one for a new file and none when the same
                // file is imported again.
                Assert.Single(TrackUI.Import(handler, wav));
                Assert.Empty(TrackUI.Import(handler, wav));
                var track = handler.Track.Get().Single();
                // With no tags, the file name without its extension becomes both the track and the
                // work title.
                Assert.Equal("Untagged", track.ValueString(Track.Field.Title));
                Assert.Equal("Untagged", track.FirstSpecificProxy<Work.Field>().ValueString(Work.Field.Title));
                WindowTests.Call(form, "workItem_Click", Items(form, View.Work).Single(), EventArgs.Empty);
                var item = All<TrackItem>(WindowTests.Field<Panel>(form, "panelTopRight")).Single();
                // No number in the name leaves the track number empty.
                Assert.Equal(new[] { "", "Untagged" }, new[] { item.TrackNumber, item.TrackTitle });
            });
        }
    }
}
