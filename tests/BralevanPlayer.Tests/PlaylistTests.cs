/*
 * Tests playlists through the main window: creating and renaming them from the playlist tree,
 * filling them by drag and drop, playing and deleting them, and exporting and importing m3u and
 * tab-separated text files. Dialogs are answered ahead of the action that opens them. Each answer
 * helper hooks Application.Idle, finds the shown dialog among the open forms, fills it and closes
 * it, then unhooks. So each AnswerFile, AnswerMessage or NamePlaylist call must come just before
 * the handler whose dialog it answers, one call per dialog. AddAlbumsOfWavs gives every track a
 * tagged wav file so imports can read tracks back from disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Forms;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    public class PlaylistTests
    {
        /// <summary>Types the path into Mono's file dialog and presses its Open/Save button.</summary>
        private static void AnswerFile(string path)
        {
            WindowTests.Answer("DialogForm", form =>
            {
                // The dialog form keeps the FileDialog it shows in its owner field; the file name
                // box and Open/Save button are private fields of FileDialog, reached by
                // reflection.
                object dialog = WindowTests.Field<object>(form, "owner");
                Func<string, FieldInfo> field = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                ((ComboBox)field("fileNameComboBox").GetValue(dialog)).Text = path;
                ((Button)field("openSaveButton").GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>Answers the next message box with the given button and keeps its text.</summary>
        private static Func<string> AnswerMessage(DialogResult result)
        {
            // text is filled only when the box opens, so the returned function must be called
            // after the action that showed it, or it yields null.
            string text = null;
            WindowTests.Answer("MessageBoxForm", form =>
            {
                text = WindowTests.Field<string>(form, "msgbox_text");
                // Setting DialogResult on a modal form closes it, and ShowDialog returns that
                // result.
                form.DialogResult = result;
            });
            return () => text;
        }

        private static void NamePlaylist(string name)
        {
            // Queued before the action that shows NewPlaylistForm; the OK handler then takes the
            // typed name.
            Service.Answer<NewPlaylistForm>(form =>
            {
                WindowTests.Field<TextBox>(form, "txtPlayListName").Text = name;
                WindowTests.Call(form, "commandOk_Click", form, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Depth-first: a control comes before its children, and all of them come before its next
        /// sibling.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T t in Find<T>(c))
                    yield return t;
            }
        }

        private static IList<string> Nodes(PlayerForm form)
        {
            // Only top-level nodes, in tree order; playlist texts carry their item count in
            // parentheses.
            return form.treePlaylist.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
        }

        private static void Drop(PlayerForm form, string playlist, object proxy)
        {
            // Playlist nodes read "Name (count)", so a name matches exactly (the New node) or as
            // that prefix; First throws if nothing matches.
            TreeNode node = form.treePlaylist.Nodes.Cast<TreeNode>().First(n => n.Text == playlist || n.Text.StartsWith(playlist + " ("));
            // DragEventArgs carries screen coordinates, so a point just inside the node is
            // converted from tree coordinates for the handler to hit-test.
            Point p = form.treePlaylist.PointToScreen(new Point(node.Bounds.X + 2, node.Bounds.Y + 2));
            var drag = new DragEventArgs(new DataObject(proxy), 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            WindowTests.Call(form, "PlayTreeView_DragEnter", form.treePlaylist, drag);
            // DragEnter accepts a data object holding a proxy with Copy and refuses a plain string
            // with None. Only an accepted drag is dropped, as with a real drag.
            Assert.Equal(proxy is string ? DragDropEffects.None : DragDropEffects.Copy, drag.Effect);
            if (drag.Effect == DragDropEffects.Copy)
                WindowTests.Call(form, "PlayTreeView_DragDrop", form.treePlaylist, drag);
        }

        /// <summary>Two albums whose tracks are silent wav files of three seconds.</summary>
        private static void AddAlbumsOfWavs(Handler handler)
        {
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
            Library.AddAlbum(handler, "Eroica", "Symphony No. 3", "Orchestral", "Classical", "Allegro con brio", "Marcia funebre");
            foreach (var track in handler.Track.Get())
            {
                // Files are named by track title, so titles must differ across both albums.
                string path = PlaybackTests.Wav(Path.Combine(Library.Home, "lists", track.ValueString(Track.Field.Title) + ".wav"), 3);
                using (var file = TagLib.File.Create(path))
                {
                    file.Tag.Title = track.ValueString(Track.Field.Title);
                    // Sequence becomes the track number tag; .Value throws if a track has no
                    // sequence.
                    file.Tag.Track = (uint)track.ValueLong(Track.Field.Sequence).Value;
                    // The album title comes from the album proxy linked to the track.
                    file.Tag.Album = track.FirstSpecificProxy<Album.Field>().ValueString(Album.Field.Title);
                    file.Save();
                }
                track[Track.Field.FilePath] = path;
                // Only the id and file path are written back.
                handler.Track.Update(track, Track.Field.Id, Track.Field.FilePath);
            }
        }

        [Fact]
        public void PlaylistsAreMadeRenamedFilledByDraggingPlayedAndDeleted()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            WindowTests.Run((form, handler, player) =>
            {
                AddAlbumsOfWavs(handler);
                TreeView tree = form.treePlaylist;
                // Each name answers the next NewPlaylistForm: Evening the one the tree menu opens,
                // Morning the one a click on the New node opens.
                NamePlaylist("Evening");
                WindowTests.Call(form, "TreeMenu_ItemClicked", tree, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("New playlist")));
                NamePlaylist("Morning");
                WindowTests.Call(form, "PlayTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[0], MouseButtons.Left, 1, 0, 0));
                // New stays first and the playlists follow by name, each with its item count.
                Assert.Equal(new[] { "New", "Evening (0)", "Morning (0)" }, Nodes(form));

                // Edit renames the selected node, Morning; as Dawn it now sorts before Evening.
                tree.SelectedNode = tree.Nodes[2];
                NamePlaylist("Dawn");
                WindowTests.Call(form, "TreeNodeMenu_ItemClicked", tree, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Edit")));
                Assert.Equal(new[] { "New", "Dawn (0)", "Evening (0)" }, Nodes(form));

                // Drops append: the album Eroica adds its two tracks, the work Goldberg Variations
                // its two, and the track Aria one more. Aria therefore appears twice, and
                // sequences run 1 to 5 without gaps.
                Drop(form, "Evening", handler.Album.GetOne(Album.Field.Title, "Eroica"));
                Drop(form, "Evening", handler.Work.GetOne(Work.Field.Title, "Goldberg Variations"));
                Drop(form, "Evening", handler.Track.GetOne(Track.Field.Title, "Aria"));
                var evening = handler.Playlist.GetOne(Playlist.Field.Name, "Evening").SpecificProxies<PlaylistItem.Field>();
                Assert.Equal(new[] { "Allegro con brio", "Marcia funebre", "Aria", "Variatio 1", "Aria" },
                    evening.Select(i => i.FirstSpecificProxy<Track.Field>().ValueString(Track.Field.Title)));
                Assert.Equal(new long?[] { 1, 2, 3, 4, 5 }, evening.Select(i => i.ValueLong(PlaylistItem.Field.Sequence)));
                // Dropping Evening onto Dawn copies its five items. Drop refuses the string, and
                // the track dropped on New is accepted yet changes no count, as the next assertion
                // shows.
                Drop(form, "Dawn", handler.Playlist.GetOne(Playlist.Field.Name, "Evening"));
                Drop(form, "Dawn", "not a proxy");
                Drop(form, "New", handler.Track.GetOne(Track.Field.Title, "Aria"));
                Assert.Equal(new[] { "New", "Dawn (5)", "Evening (5)" }, Nodes(form));

                // Clicking Evening's node lists every playlist on the left, each DisplayItem
                // tagged with its playlist proxy.
                WindowTests.Call(form, "PlayTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[2], MouseButtons.Left, 1, 0, 0));
                var items = Find<DisplayItem>(WindowTests.Field<Panel>(form, "panelTopLeft")).ToList();
                Assert.Equal(new[] { "Dawn", "Evening" }, items.Select(i => ((Proxy<Playlist.Field>)i.Tag).ValueString(Playlist.Field.Name)));
                WindowTests.Call(form, "playlistItem_Click", items[1], EventArgs.Empty);
                // Evening's second item is Marcia funebre; double-clicking it loads all five items
                // into the player and starts there.
                TrackItem second = Find<TrackItem>(WindowTests.Field<Panel>(form, "panelTopRight")).ElementAt(1);
                WindowTests.Call(form, "Track_DoubleClick", second, EventArgs.Empty);
                PlaybackTests.Until(() => player.State == PlayState.Play, 10);
                Assert.Equal("Marcia funebre", player.CurrentTrack.ValueString(Track.Field.Title));
                Assert.Equal(5, player.Playlist.Count);
                player.Stop();

                // Queued before the delete so the confirmation is answered Yes and its text is
                // kept.
                var asked = AnswerMessage(DialogResult.Yes);
                WindowTests.Call(form, "playlist_LinkClickedDelete", items[0], EventArgs.Empty);
                Assert.StartsWith("Are you sure", asked());
                // Deleting Dawn removes it from the handler, the left panel and the tree alike.
                Assert.Equal(new[] { "Evening" }, handler.Playlist.Get().Select(p => p.ValueString(Playlist.Field.Name)));
                Assert.Single(Find<DisplayItem>(WindowTests.Field<Panel>(form, "panelTopLeft")));
                Assert.Equal(new[] { "New", "Evening (5)" }, Nodes(form));
            });
        }

        [Fact]
        public void ExportedPlaylistImportsAgainInItsOrder()
        {
            WindowTests.Run((form, handler, player) =>
            {
                AddAlbumsOfWavs(handler);
                // Ordered by title: Allegro con brio, Aria, Marcia funebre, Variatio 1.
                var tracks = handler.Track.Get(Track.Field.Title);
                foreach (string name in new[] { "Evening", "Morning" })
                {
                    var playlist = handler.Playlist.CreateProxy();
                    playlist[Playlist.Field.Name] = name;
                    for (int i = 0; i < 3; i++)
                    {
                        var item = handler.PlaylistItem.CreateProxy();
                        // Evening takes tracks 2, 1, 0 (Marcia funebre, Aria, Allegro con brio)
                        // and Morning takes 0, 1, 2, so the two orders differ.
                        item[PlaylistItem.Field.TrackId] = tracks[name == "Evening" ? 2 - i : i].ValueLong(Track.Field.Id);
                        item[PlaylistItem.Field.Sequence] = (long)(i + 1);
                        playlist.Proxies.Add(item);
                    }
                    handler.Playlist.Create(playlist);
                }
                string m3u = Path.Combine(Library.Home, "lists", "evening.m3u");
                // The export form is answered once it opens; inside, AnswerFile is queued before
                // buttonExport_Click so the save dialog that click opens gets the path.
                Service.Answer<ExportPlaylistForm>(export =>
                {
                    // Unchecking index 1 leaves only Evening to export, whose order the file then
                    // shows.
                    WindowTests.Field<CheckedListBox>(export, "listPlaylists").SetItemChecked(1, false);
                    AnswerFile(m3u);
                    WindowTests.Call(export, "buttonExport_Click", export, EventArgs.Empty);
                });
                WindowTests.Call(form, "headedPanelBottomRight_LinkClickedExport", form, EventArgs.Empty);
                // The file holds one path per line in playlist order, with no other lines.
                Assert.Equal(new[] { tracks[2], tracks[1], tracks[0] }.Select(t => t.ValueString(Track.Field.FilePath)), File.ReadAllLines(m3u));

                // The collection forgets the files, and the playlist brings them back.
                handler.Album.Delete(Album.Field.Title, "Goldberg");
                handler.Album.Delete(Album.Field.Title, "Eroica");
                // After both albums are deleted, the imported titles checked below match the tags
                // AddAlbumsOfWavs wrote into the files.
                AnswerFile(m3u);
                WindowTests.Call(form, "headedPanelBottomRight_LinkClickedImport", form, EventArgs.Empty);
                // The imported playlist is named by the file's full path.
                var imported = handler.Playlist.GetOne(Playlist.Field.Name, m3u).SpecificProxies<PlaylistItem.Field>();
                Assert.Equal(new[] { "Marcia funebre", "Aria", "Allegro con brio" }, imported.Select(i => i.FirstSpecificProxy<Track.Field>().ValueString(Track.Field.Title)));
                Assert.Equal(File.ReadAllLines(m3u), imported.Select(i => i.FirstSpecificProxy<Track.Field>().ValueString(Track.Field.FilePath)));
                Assert.Equal(new long?[] { 1, 2, 3 }, imported.Select(i => i.ValueLong(PlaylistItem.Field.Sequence)));
                // Its tree node shows that name with three items.
                Assert.Contains(m3u + " (3)", Nodes(form));
            });
        }

        [Fact]
        public void TextPlaylistImportsTheFilesUnderItsHeaderRow()
        {
            WindowTests.Run((form, handler, player) =>
            {
                // Under a header row, the 27th column holds the location; the last line is empty.
                string txt = Path.Combine(Library.Home, "lists", "list.txt");
                // Wav creates the lists folder, so it must run before File.WriteAllLines, which
                // does not create folders.
                string wav = PlaybackTests.Wav(Path.Combine(Library.Home, "lists", "Sarabande.wav"), 3);
                // 26 tabs put the location after 26 separators, at column index 26.
                string tabs = new string('\t', 26);
                File.WriteAllLines(txt, new[] { "Name" + tabs + "Location", "Sarabande" + tabs + wav, "" });
                AnswerFile(txt);
                WindowTests.Call(form, "headedPanelBottomRight_LinkClickedImport", form, EventArgs.Empty);
                var imported = handler.Playlist.GetOne(Playlist.Field.Name, txt).SpecificProxies<PlaylistItem.Field>();
                Assert.Equal(new[] { wav }, imported.Select(i => i.FirstSpecificProxy<Track.Field>().ValueString(Track.Field.FilePath)));
            });
        }

        [Fact]
        public void ExportWithoutPlaylistsAndImportOfAMissingFileAreReported()
        {
            WindowTests.Run((form, handler, player) =>
            {
                var said = AnswerMessage(DialogResult.OK);
                // With no playlists, export reports it in a message box instead of opening the
                // export form.
                WindowTests.Call(form, "headedPanelBottomRight_LinkClickedExport", form, EventArgs.Empty);
                Assert.Equal("There are no playlists to export!", said());

                string m3u = Path.Combine(Library.Home, "lists", "missing.m3u");
                // No Wav call creates this folder here, so it is made directly.
                Directory.CreateDirectory(Path.GetDirectoryName(m3u));
                // An extended m3u header line and one path to a file never written.
                File.WriteAllLines(m3u, new[] { "#EXTM3U", Path.Combine(Library.Home, "nowhere", "Largo.wav") });
                said = AnswerMessage(DialogResult.OK);
                AnswerFile(m3u);
                WindowTests.Call(form, "headedPanelBottomRight_LinkClickedImport", form, EventArgs.Empty);
                Assert.StartsWith("Some files could not be imported", said());
                Assert.Contains("Largo.wav", said());
                // A failed import leaves no playlist behind.
                Assert.Empty(handler.Playlist.Get());
            });
        }
    }
}
