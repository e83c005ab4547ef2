/*
 * Handles the main player window's track context menu, CD album view, playlist import and export,
 * playlist drag-and-drop, playlist tree, track tooltips and option settings. Library data is read
 * and written through the per-entity stores on _handler (Track, Work, Album, Disc, Playlist,
 * PlaylistItem), which exchange Proxy objects. Any change to playlists ends in UpdatePlaylists,
 * which rebuilds the tree whose node Tags the drag-drop and menu handlers later read. The shared
 * _view field decides what is reloaded after a track is deleted. The CD path runs LoadCDViewData,
 * then UseCD, then TrackUI.DiscId, then a callback that gives the album's tracks the disc's files
 * and adds a display item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using AMG.Lasso;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Drive;
using System.Diagnostics;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Reflection;
using View = Bralevan.Player.Data.View;
using Album = Bralevan.Player.Data.Define.Album;
using Track = Bralevan.Player.Data.Define.Track;
using Work = Bralevan.Player.Data.Define.Work;

namespace Bralevan.Player.Forms
{
    public partial class PlayerForm : Form
    {
        #region Track Context Menu

        /// <summary>
        /// Shared handler for the track menu's edit and delete items. It walks from the clicked
        /// item to the owning ContextMenuStrip, then to the TrackItem that opened it, whose Tag
        /// must hold a Proxy&lt;Track.Field&gt;; the casts throw if any step has a different type.
        /// </summary>
        private void MenuItemTrack_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            ContextMenuStrip menu = (ContextMenuStrip)menuItem.Owner;
            TrackItem topRightItem = (TrackItem)menu.SourceControl;
            Proxy<Track.Field> trackProxy = (Proxy<Track.Field>)topRightItem.Tag;
            // The view is refreshed only when the dialog reports changed data. Any exception from
            // building or showing the form becomes a message box rather than leaving the handler.
            if (sender.Equals(menuTrackEdit))
            {
                try
                {
                    using (EditAlbumForm ef = new EditAlbumForm(_handler, EditingItem.Track, trackProxy.ValueLong(Track.Field.Id).Value))
                    {
                        ef.ShowDialog(this);
                        if (ef.HasDataChanged)
                        {
                            RefreshView();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
            }
            else if (sender.Equals(menuTrackDelete))
            {
                // Only the delete waits on the Yes answer; the reload steps below run whatever the
                // answer was.
                if (MessageBox.Show(this, "Are you sure you wish to delete the selected track?", "Bralevan", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _handler.Track.Delete(Track.Field.Id, (int)trackProxy.ValueLong(Track.Field.Id).Value);
                }
                // The parent work and album are taken from the track proxy, so the current view
                // can requery them by id after the delete.
                Proxy<Work.Field> workProxy = trackProxy.FirstSpecificProxy<Work.Field>();
                Proxy<Album.Field> albumProxy = trackProxy.FirstSpecificProxy<Album.Field>();
                switch (_view)
                {
                    case View.Work:

                        // The work is requeried by its id together with a condition on the tracks'
                        // file path. When nothing comes back, the whole work view is reloaded;
                        // otherwise only the top-right panel is rebuilt for that one work.
                        Dictionary<object, object> where = new Dictionary<object, object>(2);
                        where.Add(Work.Field.Id, workProxy.ValueLong(Work.Field.Id).Value);
                        where.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not));
                        workProxy = _handler.Work.GetOne(where);
                        if (workProxy == null)
                        {
                            LoadWorkViewData();
                        }
                        else
                        {
                            LoadTopRightView(new Proxy<Work.Field>[] { workProxy });
                        }
                        break;
                    case View.Album:
                        // Same pattern for the album view. In any other view nothing is reloaded
                        // here; only the playlist tree is rebuilt below.
                        Dictionary<object, object> where2 = new Dictionary<object, object>(2);
                        where2.Add(Album.Field.Id, albumProxy.ValueLong(Album.Field.Id).Value);
                        where2.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not));
                        albumProxy = _handler.Album.GetOne(where2);
                        if (albumProxy == null)
                        {
                            LoadAlbumViewData();
                        }
                        else
                        {
                            LoadTopRightView(new Proxy<Album.Field>[] { albumProxy });
                        }

                        break;
                }
                // Playlist item counts shown in the tree are recomputed after the change.
                UpdatePlaylists();
            }

        }

        #endregion

        #region Imports
        /// <summary>
        /// Receives the id of a disc that identification succeeded on.
        /// </summary>
        private delegate void DiscIdDelegate(long discId);

        /// <summary>
        /// Only the first detected drive is used. The callback runs only for an OK result with a
        /// positive id, and it runs while the disc is still locked, because the unlock comes after
        /// the switch.
        /// </summary>
        private void UseCD(DiscIdDelegate d)
        {
            IList<char> drives = CDDrive.GetCDDriveLetters();
            if (drives.Count == 0)
            {
                MessageBox.Show(this, "No CD drives detected");
            }
            else
            {
                using (CDDrive cd = new CDDrive())
                {
                    // Short-circuit order: Refresh runs only after a successful Open, and LockCD
                    // only after both succeed.
                    if (cd.Open(drives[0]) && cd.Refresh() && cd.LockCD())
                    {
                        long discid;
                        switch (TrackUI.DiscId(this, _handler, _engine, out discid))
                        {
                            case TrackUI.DiscIdResult.OK:
                                // An OK result with an id of 0 or less still means too little data
                                // to import.
                                if (discid > 0)
                                {
                                    d(discid);
                                }
                                else
                                {
                                    MessageBox.Show("Not enough information about this album could be found, so it cannot be imported.");
                                }
                                break;
                            case TrackUI.DiscIdResult.Cancel:
                                MessageBox.Show(this, "CD identification was cancelled.");
                                break;
                            case TrackUI.DiscIdResult.NoDisc:
                                MessageBox.Show(this, "No disc");
                                break;
                            case TrackUI.DiscIdResult.NoInfo:
                                MessageBox.Show(this, "Sorry, but no data is available for this disc (either it is not classical, or we don't have any data for it), so it cannot be imported.");
                                break;
                            case TrackUI.DiscIdResult.NoMatch:
                                MessageBox.Show(this, "No match found");
                                break;
                        }
                    }
                    else
                    {
                        // This early return skips UnLockCD; the using block still disposes the
                        // CDDrive.
                        MessageBox.Show("No disc");
                        return;
                    }
                    cd.UnLockCD();
                }
            }
        }

        /// <summary>
        /// Turns "m:ss" or "h:mm:ss" into seconds: "3:25" gives 3*60+25 = 205, and "1:02:03" gives
        /// 3600+120+3 = 3723. Any other number of colon-separated parts returns 0. A non-numeric or
        /// out-of-range part, or a null string, throws inside the try and also returns 0.
        /// </summary>
        private static int SecondsConvertor(String time)
        {
            try
            {
                string[] times = time.Split(new Char[] { ':' });
                int seconds = 0;
                if (times.Length == 2)
                {
                    seconds += Convert.ToInt32(times[0]) * 60;
                    seconds += Convert.ToInt32(times[1]);
                }
                else if (times.Length == 3)
                {
                    seconds += Convert.ToInt32(times[0]) * 60 * 60;
                    seconds += Convert.ToInt32(times[1]) * 60;
                    seconds += Convert.ToInt32(times[2]);
                }
                return seconds;
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region SearchEvents

        /// <summary>
        /// Also called from the search box key handler with null arguments, so it must not use
        /// sender or e.
        /// </summary>
        private void picSearch_Click(object sender, EventArgs e)
        {
            RefreshView();
        }

        #endregion

        #region Playlist Importing

        /// <summary>
        /// Asks for one playlist file, starting in the configured music folder. Cancelling returns
        /// before anything is imported or rebuilt. The lower-cased extension picks the parser, so
        /// ".M3U" and ".m3u" are read the same way.
        /// </summary>
        private void ImportPlaylist()
        {
            string filename;
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.InitialDirectory = Config.MusicFolder;
                d.Multiselect = false;
                d.Filter = "All Playlists (*.m3u,*.xml,*.txt)|*.m3u;*.xml;*.txt|iTunes Playlists (*.xml,*.txt)|*.xml;*.txt|M3U Playlists *.m3u|*.m3u";
                if (d.ShowDialog(this) == DialogResult.OK)
                {
                    filename = d.FileName;
                }
                else
                {
                    return;
                }
            }

            List<String> files = new List<String>();
            switch (System.IO.Path.GetExtension(filename).ToLowerInvariant())
            {
                case ".xml":
                    System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                    // With no resolver, external resources the document refers to, such as a DTD,
                    // are not fetched while loading.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(filename);
                    System.Xml.XmlNode xmlNode;
                    // Each child of this nested dict is scanned for an element whose text is
                    // "Location"; the element right after it holds the track's URL.
                    xmlNode = xmlDocument.SelectSingleNode("plist/dict/dict");
                    // An XML file without that structure lists no tracks.
                    if (xmlNode == null)
                    {
                        break;
                    }
                    foreach (System.Xml.XmlNode node in xmlNode)
                    {
                        foreach (System.Xml.XmlNode node2 in node)
                        {
                            if (node2.InnerText == "Location")
                            {
                                String loc = node2.NextSibling.InnerText;
                                loc = Uri.UnescapeDataString(loc);
                                String file = loc.Replace("file://localhost/", "").Replace('/', System.IO.Path.DirectorySeparatorChar);
                                files.Add(file);
                            }

                        }
                    }
                    break;
                case ".m3u":
                    string line;
                    using (StreamReader m3uReader = new StreamReader(filename))
                    {
                        // Every line read becomes an entry; no line is skipped here.
                        while ((line = m3uReader.ReadLine()) != null)
                        {
                            // Here the prefix and slashes are replaced first and the URL decoding
                            // comes after. A plus sign stays a plus sign, as in a file name.
                            String file = Uri.UnescapeDataString(line.Replace("file://localhost/", "").Replace('/', System.IO.Path.DirectorySeparatorChar));
                            files.Add(file);
                        }
                    }
                    break;
                case ".txt":
                    string text;
                    string[] columns;
                    using (StreamReader itunesReader = new StreamReader(filename))
                    {
                        while ((text = itunesReader.ReadLine()) != null)
                        {
                            columns = text.Split(new char[] { Convert.ToChar("\t") });
                            // Tab-separated text playlists hold the file location in the 27th
                            // column (index 26), under the header row's "Location". Each line is
                            // split on tabs, and the location is HTML-decoded after its URL prefix
                            // is stripped and its slashes are flipped. The header row and a line
                            // without that column name no file.
                            if (columns.Length < 27 || columns[26] == "Location")
                            {
                                continue;
                            }
                            // HtmlDecode turns entities such as "&amp;" into "&" but leaves
                            // %20-style escapes as they are.
                            string file = HttpUtility.HtmlDecode(columns[26].Replace("file://localhost/", "").Replace('/', System.IO.Path.DirectorySeparatorChar));
                            files.Add(file);
                        }
                    }
                    break;
            }

            // The result maps each new track id to its path. When it is null or empty, no playlist
            // is created, though the tree is still rebuilt below.
            Dictionary<long, string> filesimported = ImportFiles(files);

            if (filesimported != null && filesimported.Count > 0)
            {
                Proxy<Playlist.Field> playlist = new Playlist().CreateProxy();
                // The playlist is named with the full path of the chosen file.
                playlist[Playlist.Field.Name] = filename;
                // Imported playlist positions start at 1, in the order the playlist file names the
                // tracks (ImportFiles imports them sorted by path).
                int position = 1;
                List<long> trackids = new List<long>(filesimported.Keys);
                // Ids are ordered by where their path sits in the file's list. With files [B, A]
                // and ids 7→A and 9→B, the order becomes 9, 7, so B gets position 1 and A gets
                // position 2.
                trackids.Sort((a, b) => files.IndexOf(filesimported[a]).CompareTo(files.IndexOf(filesimported[b])));
                foreach (long trackid in trackids)
                {
                    Proxy<PlaylistItem.Field> item = new PlaylistItem().CreateProxy();
                    item[PlaylistItem.Field.TrackId] = trackid;
                    item[PlaylistItem.Field.Sequence] = position;
                    position++;
                    playlist.Proxies.Add(item);
                }
                // The items attached through Proxies are passed along with the playlist in this
                // single Create call.
                _handler.Playlist.Create(playlist);
            }
            UpdatePlaylists();
        }

        /// <summary>
        /// The export dialog opens only when at least one playlist exists; otherwise a message is
        /// shown.
        /// </summary>
        private void ExportPlaylist()
        {
            IList<Proxy<Playlist.Field>> playlists = _handler.Playlist.Get();
            if (playlists.Count > 0)
            {
                using (ExportPlaylistForm ep = new ExportPlaylistForm(_handler, playlists))
                {
                    ep.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this, "There are no playlists to export!");
            }
        }

        #endregion

        #region DataView Loading
        /// <summary>
        /// firstItem is shared between the loader closure and the selection call at the end. It
        /// holds the first display item the CD callback adds.
        /// </summary>
        private void LoadCDViewData()
        {
            DisplayItem firstItem = null;
            SetTopLeftContentView(View.CD, delegate
            {
                UseCD(
                    delegate(long discId)
                    {
                        // UseCD only calls back with positive ids, so this guard is a second
                        // check.
                        if (discId < 0)
                        {
                            return;
                        }
                        // The drive list is read again, and drives[0] is taken as the same first
                        // drive UseCD opened.
                        IList<char> drives = CDDrive.GetCDDriveLetters();

                        // The disc's track files are listed through the first drive, in track order.
                        string[] filenames = CDDrive.GetTrackFiles(drives[0]);
                        if (filenames == null || filenames.Length == 0)
                        {
                            MessageBox.Show(this, "No audio files were found on the disc.");

                            return;
                        }

                        // The disc record's remote album id and disc number select which album's
                        // tracks receive the disc's files.
                        Proxy<Disc.Field> source = _handler.Disc.GetOne(Disc.Field.Id, discId);

                        Dictionary<object, object> where = new Dictionary<object, object>(3);
                        where.Add(Album.Field.RemoteId, source.ValueLong(Disc.Field.RemoteAlbumId));
                        where.Add(Track.Field.DiscNumber, source.ValueLong(Disc.Field.DiscNumber));
                        where.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));

                        // Only the first album matching the album id, disc number and location
                        // condition is used. None matches when the library holds no such tracks,
                        // for example after the album was deleted.
                        IList<Proxy<Album.Field>> albums = _handler.Album.Get(where);
                        if (albums.Count == 0)
                        {
                            MessageBox.Show(this, "The tracks of this disc are not in the library.");

                            return;
                        }
                        Proxy<Album.Field> targetAlbum = albums[0];
                        foreach(Proxy<Track.Field> track in targetAlbum.SpecificProxies<Track.Field>())
                        {
                            // Track numbers are 1-based and the track files come in track order,
                            // so track 1 gets filenames[0], track 2 gets filenames[1], and so on.
                            // A track beyond the disc's files keeps no file.
                            if (track.ValueLong(Track.Field.Sequence).Value <= filenames.Length)
                            {
                                // With 10 files, a track with Sequence 3 gets filenames[2], and
                                // one with Sequence 12 is skipped.
                                track[Track.Field.FilePath] = filenames[track.ValueLong(Track.Field.Sequence).Value - 1];
                            }
                        }
                        // The CD item hides delete, edit and identify.
                        DisplayItem item = new DisplayItem(true);
                        if (firstItem == null)
                        {
                            firstItem = item;
                        }
                        item.Tag = targetAlbum;
                        item.VisibleDelete = false;
                        item.VisibleEdit = false;
                        item.VisibleIdentify = false;
                        String imgurl = targetAlbum.ValueString(Album.Field.ImageUrl);

                        // A network image is used only when the setting allows it and the album
                        // has a URL. Otherwise the local file named from the remote id is used, so
                        // id 123 gives "123Large.jpg" in the album image folder, with the
                        // placeholder when that file is absent.
                        if (Config.NetImages && !String.IsNullOrEmpty(imgurl))
                        {
                            item.ImageLocation = imgurl.Replace("XXX", "200");
                        }
                        else
                        {
                            long? albumid = targetAlbum.ValueLong(Album.Field.RemoteId);
                            if (albumid.HasValue)
                            {
                                String imagename = Path.Combine(Filenames.AlbumImageFolder, albumid.Value + "Large.jpg");
                                item.Image = File.Exists(imagename) ? Image.FromFile(imagename) : Properties.Resources.NoImage;
                                // The cover, read from its file or a fresh copy of the placeholder, is released
                                // with the item.
                                Image cover = item.Image;
                                item.Disposed += delegate { cover.Dispose(); };
                            }
                            else
                            {
                                item.Image = Properties.Resources.NoImage;
                            }
                        }
                        item.DisplayTitle = targetAlbum.ValueString(Album.Field.Title);
                        // The count covers all of the album's tracks, including any left without a
                        // file above.
                        item.DisplayText = targetAlbum.SpecificProxies<Track.Field>().Count + " tracks";
                        panelTopLeft.Controls.Add(item);
                    });
                return;
            });
            // firstItem stays null if the CD callback never added an item, for example after an
            // identification failure or when no track files were found.
            SelectTopLeftItem<Album.Field>(firstItem);
        }
        #endregion


        #region Playlist Drag & Drop
        /// <summary>
        /// The drop point arrives in screen coordinates and is converted to the tree's client
        /// coordinates to find the target node. The target is selected first because
        /// AddTrackstoPlaylist, called with a null playlist, reads the playlist from the selected
        /// node. The first matching data type wins, in the order track, work, album, playlist.
        /// </summary>
        private void PlayTreeView_DragDrop(Object sender, DragEventArgs e)
        {
            Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode nodeTarget = ((TreeView)sender).GetNodeAt(p.X, p.Y);
            // The "New" node holds no playlist, so a drop on it adds nothing.
            if (nodeTarget != null && nodeTarget.Tag != null)
            {
                treePlaylist.SelectedNode = nodeTarget;
                if (e.Data.GetDataPresent(typeof(Proxy<Track.Field>)))
                {
                    Proxy<Track.Field> proxy = (Proxy<Track.Field>)e.Data.GetData(typeof(Proxy<Track.Field>));
                    AddTrackstoPlaylist(new Proxy<Track.Field>[] { proxy }, null);
                }
                else if (e.Data.GetDataPresent(typeof(Proxy<Work.Field>)))
                {
                    Proxy<Work.Field> proxy = (Proxy<Work.Field>)e.Data.GetData(typeof(Proxy<Work.Field>));
                    AddWorktoPlaylist(proxy);
                }
                else if (e.Data.GetDataPresent(typeof(Proxy<Album.Field>)))
                {
                    Proxy<Album.Field> proxy = (Proxy<Album.Field>)e.Data.GetData(typeof(Proxy<Album.Field>));
                    AddAlbumtoPlaylist(proxy);
                }
                else if (e.Data.GetDataPresent(typeof(Proxy<Playlist.Field>)))
                {
                    Proxy<Playlist.Field> proxy = (Proxy<Playlist.Field>)e.Data.GetData(typeof(Proxy<Playlist.Field>));
                    IList<Proxy<PlaylistItem.Field>> items = proxy.SpecificProxies<PlaylistItem.Field>();
                    IList<Proxy<Track.Field>> trackProxies = new List<Proxy<Track.Field>>(items.Count);
                    // Dropping a playlist copies its items' tracks; items with no track proxy
                    // attached are left out.
                    foreach (Proxy<PlaylistItem.Field> pif in items)
                    {
                        Proxy<Track.Field> trackProxy = pif.FirstSpecificProxy<Track.Field>();
                        if (trackProxy != null)
                        {
                            trackProxies.Add(trackProxy);
                        }
                    }
                    AddTrackstoPlaylist(trackProxies, null);
                }
                UpdatePlaylists();
            }
        }

        private void PlayTreeView_DragEnter(Object sender, DragEventArgs e)
        {
            // Allows copy only for the four proxy types that the drop handler accepts, and shows
            // no drop for anything else.
            e.Effect = e.Data.GetDataPresent(typeof(Proxy<Work.Field>)) ||
                       e.Data.GetDataPresent(typeof(Proxy<Album.Field>)) ||
                       e.Data.GetDataPresent(typeof(Proxy<Track.Field>)) ||
                       e.Data.GetDataPresent(typeof(Proxy<Playlist.Field>))
                ? DragDropEffects.Copy
                : DragDropEffects.None;
        }
        #endregion

        #region Playlist Management

        /// <summary>
        /// A null playlist means the one on the currently selected tree node, so a node carrying a
        /// playlist Tag must be selected. All new items go to the store in one batch Create call. A
        /// track already in the playlist gets another item at a new position.
        /// </summary>
        private void AddTrackstoPlaylist(ICollection<Proxy<Track.Field>> tracks, Proxy<Playlist.Field> playlist)
        {
            if (playlist == null)
            {
                playlist = (Proxy<Playlist.Field>)treePlaylist.SelectedNode.Tag;
            }
            // Appended items continue after the existing ones, 1-based. A playlist with 3 items
            // gives the new tracks positions 4, 5 and so on. Only the playlist's items count, not
            // the albums and works it also holds.
            int positionCounter = playlist.SpecificProxies<PlaylistItem.Field>().Count + 1;
            IList<Proxy<PlaylistItem.Field>> items = new List<Proxy<PlaylistItem.Field>>(tracks.Count);
            foreach (Proxy<Track.Field> track in tracks)
            {
                Proxy<PlaylistItem.Field> item = new PlaylistItem().CreateProxy();
                item[PlaylistItem.Field.PlaylistId] = playlist.ValueLong(Playlist.Field.Id).Value;
                item[PlaylistItem.Field.TrackId] = track.ValueLong(Track.Field.Id);
                item[PlaylistItem.Field.Sequence] = positionCounter++;
                items.Add(item);
            }
            _handler.PlaylistItem.Create(items);
        }
        #endregion

        #region Track tooltips and playlist tree
        /// <summary>
        /// Builds one line per known detail, ending each with Environment.NewLine; for example,
        /// bitrate 320 and 2 channels give "Bitrate: 320" and "Channels: 2". A missing numeric
        /// value fails the lifted "&gt; 0" test and is skipped like a zero. With nothing known, the
        /// result is an empty string.
        /// </summary>
        private static string TrackToolTipText(Proxy<Track.Field> track)
        {
            StringBuilder text = new StringBuilder();
            if (!String.IsNullOrEmpty(track.ValueString(Track.Field.FilePath)))
            {
                text.AppendLine(track.ValueString(Track.Field.FilePath));
            }
            if (track.ValueLong(Track.Field.Bitrate) > 0)
            {
                text.AppendLine("Bitrate: " + track.ValueLong(Track.Field.Bitrate));
            }
            if (track.ValueLong(Track.Field.Channels) > 0)
            {
                text.AppendLine("Channels: " + track.ValueLong(Track.Field.Channels));
            }
            if (track.ValueLong(Track.Field.SampleRate) > 0)
            {
                text.AppendLine("Sample rate: " + track.ValueLong(Track.Field.SampleRate));
            }
            if (!String.IsNullOrEmpty(track.ValueString(Track.Field.Type)))
            {
                text.AppendLine("Type: " + track.ValueString(Track.Field.Type));
            }
            return text.ToString();
        }

        /// <summary>
        /// Playlists are read before the tree is cleared. The first node is always "New", which has
        /// no Tag. Each playlist node shows its name and item count, such as "Road trip (12)", and
        /// its Tag holds the proxy that the drag-drop and context-menu handlers read.
        /// </summary>
        private void UpdatePlaylists()
        {
            IList<Proxy<Playlist.Field>> playlists = _handler.Playlist.Get();
            if (treePlaylist.Nodes.Count > 0)
            {
                treePlaylist.Nodes.Clear();
            }
            TreeNode node = new TreeNode("New");
            treePlaylist.Nodes.Add(node);
            foreach (Proxy<Playlist.Field> playlist in playlists)
            {
                node = new TreeNode();
                node.Text = playlist.ValueString(Playlist.Field.Name) + " (" + playlist.SpecificProxies<PlaylistItem.Field>().Count + ")";
                node.Tag = playlist;
                node.ContextMenuStrip = menuPlaylistTreeContext;
                treePlaylist.Nodes.Add(node);
            }
            // The Playlist view, when showing, lists the same playlists as the tree.
            if (_view == View.Playlist)
            {
                RefreshView();
            }
        }
        #endregion


        #region Event Handlers
        private void commandManageCollectionAbout_Click(object sender, EventArgs e)
        {
            using (AboutForm f = new AboutForm())
                f.ShowDialog(this);
        }

        /// <summary>
        /// The default button is No. On Yes the window closes first, then the database is closed
        /// and purged, and then a new process of this same executable is started.
        /// </summary>
        private void commandManageCollectionPurgeDatabase_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you wish to delete your database? " +
                "Any files you have imported will need to be imported again, but your actual music files will not be affected.", "Purge database",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Close();
                _handler.CloseAndPurge();
                Process.Start(Assembly.GetExecutingAssembly().Location);
            }
        }


        #endregion

        #region Option Changed events
        private void comboOptionsStartupTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo text must exactly match a Tab member name, or Enum.Parse throws
            // ArgumentException; the same rule applies to View below.
            Config.DefaultTab = (Tab)Enum.Parse(typeof(Tab), comboOptionsStartupTab.Text);
        }

        private void comboOptionsStartupView_SelectedIndexChanged(object sender, EventArgs e)
        {
            Config.DefaultView = (View)Enum.Parse(typeof(View), comboOptionsStartupView.Text);
        }

        private void comboOptionsRipFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each of these option handlers writes the setting as soon as its control changes.
            Config.RipFormat = comboOptionsRipFormat.Text;
        }

        private void checkOptionsSendImportedTracks_CheckedChanged(object sender, EventArgs e)
        {
            Config.SendTracks = checkOptionsSendImportedTracks.Checked;
        }

        private void checkOptionsSendRatings_CheckedChanged(object sender, EventArgs e)
        {
            Config.SendRatings = checkOptionsSendRatings.Checked;
        }

        private void checkOptionsSendPlaylists_CheckedChanged(object sender, EventArgs e)
        {
            Config.SendPlaylists = checkOptionsSendPlaylists.Checked;
        }

        /// <summary>
        /// The picker starts at the current setting. The setting and its text box change only when
        /// the user confirms with OK.
        /// </summary>
        private void buttonOptionsMusicFolder_Click(object sender, EventArgs e)
        {
            string folder = Config.MusicFolder;
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.ShowNewFolderButton = true;
                fd.SelectedPath = folder;
                if (fd.ShowDialog(this) == DialogResult.OK)
                {
                    Config.MusicFolder = fd.SelectedPath;
                    textOptionsMusicFolder.Text = fd.SelectedPath;
                }
            }
        }

        private void buttonOptionsRipFolder_Click(object sender, EventArgs e)
        {
            string folder = Config.RipFolder;
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.ShowNewFolderButton = true;
                fd.SelectedPath = folder;
                if (fd.ShowDialog(this) == DialogResult.OK)
                {
                    Config.RipFolder = fd.SelectedPath;
                    textOptionsRipFolder.Text = fd.SelectedPath;
                }
            }
        }
        #endregion

        private void textMyCollectionSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Searches on Enter, on every key released while the text is longer than 3 characters,
            // and when the box is empty. Typing "bach" first searches at the fourth letter; "ba"
            // does not search.
            if (e.KeyCode == Keys.Return || textSearch.Text.Length > 3 || textSearch.Text.Length == 0)
            {
                picSearch_Click(null, null);
            }
        }

        private void checkMyCollectionFilterGroupByCategory_CheckedChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// The playlist comes from the selected node, not from the menu. The item's display text
        /// chooses the action, and delete runs without a confirmation.
        /// </summary>
        private void TreeNodeMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Proxy<Playlist.Field> playlist = (Proxy<Playlist.Field>)treePlaylist.SelectedNode.Tag;
            if (e.ClickedItem.Text == "Edit")
            {
                using (NewPlaylistForm newPlaylist = new NewPlaylistForm(_handler, playlist))
                {
                    newPlaylist.ShowDialog(this);
                }
                UpdatePlaylists();
            }
            if (e.ClickedItem.Text == "Delete")
            {
                _handler.Playlist.Delete(Playlist.Field.Id, playlist.ValueLong(Playlist.Field.Id));
                UpdatePlaylists();
            }
        }

        private void TreeMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Any item on this menu opens the new-playlist dialog, and the tree is rebuilt
            // whatever the dialog's result.
            using (NewPlaylistForm newPlaylist = new NewPlaylistForm(_handler))
            {
                newPlaylist.ShowDialog(this);
            }
            UpdatePlaylists();
        }
    }
}
