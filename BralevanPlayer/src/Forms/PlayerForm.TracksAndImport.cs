/*
 * Builds the track panel, imports files and handles playlist, CD-ripping and options actions for
 * the player form. LoadTopRightView takes works, albums, tracks or playlists from the left side
 * and turns each kind into a list of works that hold only the tracks to show. It then builds one
 * collapsible panel per work, with one TrackItem per track, and stores those tracks in _displayed,
 * which the double-click handlers pass to _player. ImportFiles expands the chosen paths (folders,
 * zip archives and single files) through AddFileToList into a sorted list of music files, passes
 * it to TrackUI.Import and reports every file that got no track id. Other handlers add works or
 * albums to the selected playlist, list playlists with their total time, open and close the
 * ripper, and fill the options page from Config.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Data;
using AMG.Lasso;
using System.Collections;
using Bralevan.Player.Controls;
using System.IO;
using System.Diagnostics;
using System.Text;
using Album = Bralevan.Player.Data.Define.Album;
using Track = Bralevan.Player.Data.Define.Track;
using Work = Bralevan.Player.Data.Define.Work;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Forms
{
    public partial class PlayerForm
        : Form
    {
        #region < events >

        /// <summary>
        /// Handles the NodeMouseClick event of the PlayTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeNodeMouseClickEventArgs"/> instance containing the event data.</param>
        private void PlayTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The node titled "New" opens the new-playlist dialog instead of selecting a playlist,
            // and UpdatePlaylists runs afterwards whatever the dialog returned.
            if (e.Node.Text == "New")
            {
                using (NewPlaylistForm form = new NewPlaylistForm(_handler))
                    form.ShowDialog(this);
                UpdatePlaylists();
            }
            else if (e.Node != null)
            {
                ((TreeView)sender).SelectedNode = e.Node;
                // The clicked node is made the tree's selected node before the view switches to
                // playlists.
                SetViewState(View.Playlist);
            }
        }

        /// <summary>
        /// T is the field enum of the incoming proxies. Each branch below turns the input into
        /// worksAndPartialWorks, a list of works whose Proxies hold only the tracks to show.
        /// Playlists are not drawn directly: their tracks are gathered and passed back to this
        /// method as a track list.
        /// </summary>
        private void LoadTopRightView<T>(IEnumerable<Proxy<T>> proxies) where T : struct
        {
            // The panel is hidden and its layout suspended while the controls are replaced, and
            // the finally block at the end undoes both on every path, including early returns and
            // exceptions.
            panelTopRight.Visible = false;
            panelTopRight.SuspendLayout();
            // The old panels are disposed, which also removes them, so their handles go with them.
            while (panelTopRight.Controls.Count > 0)
            {
                panelTopRight.Controls[0].Dispose();
            }
            try
            {
                // _displayed is cleared first, so after a null input or a failure part-way
                // through, the double-click handlers never see the tracks of the previous panel.
                _displayed = null;
                List<Proxy<Track.Field>> displayed = new List<Proxy<Track.Field>>();
                // A null input only empties the panel, and the finally block still shows it again.
                if (proxies == null)
                    return;

                List<Proxy<Work.Field>> worksAndPartialWorks = new List<Proxy<Work.Field>>();

                // Works are matched only by the exact run-time type List<Proxy<Work.Field>>, while
                // albums, tracks and playlists are matched by any IList implementation.
                if (proxies.GetType() == typeof(List<Proxy<Work.Field>>))
                {
                    foreach (Proxy<T> variableProxy in proxies)
                    {
                        // Each proxy passes through the non-generic Proxy so that it can be typed
                        // again as Proxy<Work.Field>, because the type check above proves the
                        // match only at run time.
                        Proxy variableGenericProxy = variableProxy.FromGeneric(variableProxy);
                        Proxy<Work.Field> knownGenericProxy = Proxy.ToGeneric<Work.Field>(variableGenericProxy);
                        worksAndPartialWorks.Add(knownGenericProxy);
                    }
                }
                else if (proxies is IList<Proxy<Album.Field>>)
                {
                    foreach (Proxy<T> variableProxy in proxies)
                    {
                        Proxy variableGenericProxy = variableProxy.FromGeneric(variableProxy);
                        Proxy<Album.Field> knownGenericProxy = Proxy.ToGeneric<Album.Field>(variableGenericProxy);
                        // An album contributes each of its works together with the tracks those
                        // works carry.
                        worksAndPartialWorks.AddRange(knownGenericProxy.SpecificProxies<Work.Field>());
                    }
                }
                else if (proxies is IList<Proxy<Track.Field>>)
                {
                    // Consecutive tracks of the same work form one group. For example, tracks A1
                    // and A2 (work 5), then B1 (work 7), then A3 (work 5) give three groups: work
                    // 5 with A1 and A2, work 7 with B1, and work 5 again with A3. Only a change
                    // from the previous track's work starts a new group.
                    Proxy<Work.Field> work = null;
                    foreach (Proxy<T> variableProxy in proxies)
                    {
                        Proxy variableGenericProxy = variableProxy.FromGeneric(variableProxy);
                        Proxy<Track.Field> knownGenericProxy = Proxy.ToGeneric<Track.Field>(variableGenericProxy);
                        // Each track is fetched again by its Id so that the result carries its
                        // work proxy. The panel still shows the incoming track proxy, which is
                        // added below.
                        Proxy<Track.Field> trackResult = _handler.Track.GetOne(Track.Field.Id, knownGenericProxy.ValueLong(Track.Field.Id).Value);
                        Proxy<Work.Field> newWork = trackResult.FirstSpecificProxy<Work.Field>();
                        if (work == null || work.ValueLong(Work.Field.Id) != newWork.ValueLong(Work.Field.Id))
                        {
                            if (work != null)
                                worksAndPartialWorks.Add(work);
                            work = newWork;
                            // The fetched work's own track list is emptied so that the work holds
                            // only the tracks that were passed in.
                            work.Proxies.Clear();
                        }
                        work.Proxies.Add(knownGenericProxy);
                    }
                    // The last group is added after the loop, because inside the loop a group is
                    // added only when the next work differs. An empty input leaves work null and
                    // adds nothing.
                    if (work != null)
                        worksAndPartialWorks.Add(work);
                }
                else if (proxies is IList<Proxy<Playlist.Field>>)
                {
                    // Playlist items that have no track proxy are skipped.
                    IList<Proxy<Track.Field>> playlistTrackResults = new List<Proxy<Track.Field>>();
                    foreach (Proxy<T> variableProxy in proxies)
                    {
                        foreach (Proxy<PlaylistItem.Field> variablePlaylistItem in variableProxy.SpecificProxies<PlaylistItem.Field>())
                        {
                            Proxy<Track.Field> variablePlaylistResult = variablePlaylistItem.FirstSpecificProxy<Track.Field>();
                            if (variablePlaylistResult != null)
                                playlistTrackResults.Add(variablePlaylistResult);
                        }
                    }
                    // The nested call rebuilds the panel and sets _displayed on its own. This call
                    // then returns, and its finally block resumes layout once more to match its
                    // own SuspendLayout.
                    LoadTopRightView(playlistTrackResults);
                    return;
                }

                List<CollapsiblePanel<DisplayItemInfo>> panels = new List<CollapsiblePanel<DisplayItemInfo>>();
                foreach (Proxy<Work.Field> workAndPartialWork in worksAndPartialWorks)
                {
                    // The work's track proxies, in their order, become the panel's items and are
                    // appended to the displayed list. A work with no tracks gets no panel.
                    List<Proxy<Track.Field>> completeTracksInWork = new List<Proxy<Track.Field>>(workAndPartialWork.SpecificProxies<Track.Field>());
                    displayed.AddRange(completeTracksInWork);

                    if (completeTracksInWork.Count > 0)
                    {
                        // Only the opus text before its first comma is used as a prefix. For
                        // example, opus "Op. 27, No. 2" with title "Sonata" gives "Op. 27:
                        // Sonata", and an empty opus gives just "Sonata".
                        string workTitleName = workAndPartialWork.ValueString(Work.Field.Opus);
                        if (!string.IsNullOrEmpty(workTitleName) && workTitleName.Contains(","))
                            workTitleName = workTitleName.Substring(0, workTitleName.IndexOf(","));

                        if (!string.IsNullOrEmpty(workTitleName))
                            workTitleName += ": ";
                        workTitleName += workAndPartialWork.ValueString(Work.Field.Title);

                        StringBuilder sb = new StringBuilder();
                        // Ensemble, conductor and composer are joined with "; ", and empty values
                        // are skipped without leaving a stray separator.
                        foreach (string s in new string[] 
                                                {
                                                    workAndPartialWork.ValueString(Work.Field.Ensemble), 
                                                    workAndPartialWork.ValueString(Work.Field.Conductor),
                                                    workAndPartialWork.ValueString(Work.Field.Composer)
                                                })
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (sb.Length > 0)
                                    sb.Append("; ");
                                sb.Append(s);
                            }
                        }
                        // With an empty ensemble, conductor "C" and composer "D", the text is "C;
                        // D".
                        string workPersonName = sb.ToString();

                        CollapsiblePanel<DisplayItemInfo> cp = new CollapsiblePanel<DisplayItemInfo>();
                        cp.SuspendLayout();
                        try
                        {
                            cp.Header.BackColor = Bralevan.Player.Data.Colors.Grey;
                            cp.Header.ForeColor = Bralevan.Player.Data.Colors.Black;
                            cp.Header.Control.DisplayTitle = workTitleName;
                            cp.Header.Control.DisplayText = workPersonName;

                            foreach (Proxy<Track.Field> trackResult in completeTracksInWork)
                            {
                                string clipFilepath = trackResult.ValueString(Track.Field.StoreUrl);
                                // A track with a StoreUrl gets a TrackItemClip built from that
                                // path, and any other track gets a plain TrackItem.
                                TrackItem ti = String.IsNullOrEmpty(clipFilepath) ? new TrackItem() : new TrackItemClip(clipFilepath);
                                ti.SuspendLayout();
                                try
                                {
                                    ti.DoubleClick += Track_DoubleClick;
                                    // The DragManager is created for its effect on ti, and no
                                    // reference to it is kept here.
                                    new DragManager(ti);
                                    // A track without a number shows an empty number.
                                    ti.TrackNumber = trackResult.ValueLong(Track.Field.Sequence ).ToString();
                                    ti.TrackTitle = trackResult.ValueString(Track.Field.Title);
                                    ti.TrackDuration = trackResult.ValueString(Track.Field.Duration);
                                    ti.InfoToolTip = TrackToolTipText(trackResult);
                                    // The track proxy kept in Tag is what Track_DoubleClick reads
                                    // to find the file to play.
                                    ti.Tag = trackResult;
                                    ti.ContextMenuStrip = menuTrack;
                                    cp.Controls.Add(ti);
                                }
                                finally
                                {
                                    ti.ResumeLayout(false);
                                }
                            }

                            panels.Add(cp);
                        }
                        finally
                        {
                            cp.ResumeLayout(false);
                        }
                    }
                }

                // All panels are added in one call after the loop, in the order of the works.
                // HighlightCurrentTrack runs only once they are in place.
                panelTopRight.Controls.AddRange(panels.ToArray());
                HighlightCurrentTrack();

                // _displayed is set only after the panels have been added. It lists the tracks of
                // every shown work in panel order.
                _displayed = displayed;
            }
            finally
            {
                panelTopRight.ResumeLayout(false);
                panelTopRight.PerformLayout();
                panelTopRight.Visible = true;
            }
        }

        private void Track_DoubleClick(object sender, EventArgs e)
        {
            // The whole displayed list goes to the player first, and then the clicked track is
            // played by its FilePath.
            _player.Add(_displayed, true);
            TrackItem ti = (TrackItem)sender;
            Proxy<Track.Field> trackResult = (Proxy<Track.Field>)ti.Tag;
            _player.Play(trackResult.ValueString(Track.Field.FilePath));
        }

        private void AlbumWork_DoubleClick(object sender, EventArgs e)
        {
            // The same displayed list is handed over, and Play is called without naming a track.
            _player.Add(_displayed, true);
            _player.Play();
        }

        /// <summary>
        /// Adds music files to files, expanding folders and zip archives along the way. A zip is
        /// matched by its extension in any case. Its contents are extracted and each extracted path
        /// is passed back through this method, so the same extension filter and zip handling apply
        /// to them.
        /// </summary>
        private void AddFileToList(ICollection<string> files, string file)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                if (fi.Extension.ToLowerInvariant() == ".zip")
                {
                    foreach (string s in UnzipAndGetPaths(file))
                        AddFileToList(files, s);
                }
                else
                {
                    string ext = fi.Extension;
                    // Extension keeps its leading dot, so the dot is dropped and the rest lowered
                    // before the lookup. For example, "Song.FLAC" is looked up as "flac".
                    if (!string.IsNullOrEmpty(ext) && ext.Length > 1 && Filenames.ValidExtensions.Contains(fi.Extension.Substring(1).ToLowerInvariant()))
                        files.Add(file);
                }
            }
            else if (Directory.Exists(file))
            {
                // A folder expands to the matching files in it and all its subfolders, and each
                // one is checked again here.
                foreach (string s in FilesFromFolder(file))
                    AddFileToList(files, s);
            }
            // A named music file that is not there is kept, so the import reports it as not
            // imported.
            else if (Filenames.ValidExtensions.Contains(Path.GetExtension(file).TrimStart('.').ToLowerInvariant()))
                files.Add(file);
        }

        /// <summary>
        /// Returns a map from the new track ids to their source paths. Passing null for files asks
        /// the user through a file dialog.
        /// </summary>
        private Dictionary<long, string> ImportFiles(List<string> files)
        {
            Dictionary<long, string> outputFilesByTrackId = new Dictionary<long, string>();
            try
            {
                // show dialog to select files if not already defined
                if (files == null)
                    files = ShowDialogToImportTracks();

                List<string> filesInFoldersToImport = new List<string>();
                foreach (string file in files)
                    AddFileToList(filesInFoldersToImport, file);

                // Sorting sets the import order by full path, so "01.flac" comes before "02.flac"
                // in the same folder.
                filesInFoldersToImport.Sort();

                // outputFilesByTrackId starts empty, so a failure before this call still returns
                // an empty map.
                outputFilesByTrackId = TrackUI.Import(_handler, filesInFoldersToImport);

                // Fewer ids than files means that some files were not imported. Those files are
                // the paths that appear among none of the map's values.
                if (outputFilesByTrackId.Count < filesInFoldersToImport.Count)
                {
                    StringBuilder sb = new StringBuilder("Some files could not be imported (or they are already in your collection):\r\n\r\n");
                    IList<string> unimportedFiles = new List<string>();
                    foreach (string file in filesInFoldersToImport)
                    {
                        if (!outputFilesByTrackId.ContainsValue(file))
                            unimportedFiles.Add(file);
                    }

                    // At most eight paths are listed. With 11 unimported files, the message shows
                    // eight of them and then "...and 3 more."
                    for (int i = 0; i < Math.Min(unimportedFiles.Count, 8); i++)
                        sb.AppendLine(unimportedFiles[i]);
                    if (unimportedFiles.Count > 8)
                        sb.AppendLine("...and " + (unimportedFiles.Count - 8) + " more.");

                    MessageBox.Show(sb.ToString());
                }
            }
            catch (Exception e)
            {
                // Any exception is shown with its stack trace and is not rethrown, so the method
                // still returns whatever had been stored by then.
                MessageBox.Show("An error occurred: " + e.Message + "\r" + "\n" + e.StackTrace);
            }

            if (outputFilesByTrackId.Count > 0)
            {
                // The view is refreshed only when at least one track was imported.
                RefreshView();
            }

            return outputFilesByTrackId;
        }

        private List<string> ShowDialogToImportTracks()
        {
            List<string> files;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                List<string> exts = Filenames.ValidExtensions;
                List<string> extFilters = new List<string>(exts.Count);
                foreach (string ext in exts)
                    extFilters.Add("*." + ext);
                // For example, extensions "mp3" and "flac" give the filter "Media files
                // (*.mp3,*.flac)|*.mp3;*.flac".
                ofd.Filter = "Media files (" + String.Join(",", extFilters.ToArray()) + ")|" + String.Join(";", extFilters.ToArray());

                ofd.InitialDirectory = Config.MusicFolder;
                ofd.ShowDialog(this);
                // A cancelled dialog leaves FileNames empty, so the import then receives an empty
                // list.
                files = new List<string>(ofd.FileNames);
            }
            return files;
        }

        /// <summary>
        /// Appends every track of the work to the playlist selected in treePlaylist, whose Tag must
        /// hold a playlist proxy. Sequence numbers carry on from the current item count: a playlist
        /// with 3 items plus a work with 2 tracks gives sequences 4 and 5. All new items are
        /// created in one Create call.
        /// </summary>
        private void AddWorktoPlaylist(Proxy<Work.Field> work)
        {
            Proxy<Playlist.Field> playlist = (Proxy<Playlist.Field>)treePlaylist.SelectedNode.Tag;
            int sequenceStart = playlist.SpecificProxies<PlaylistItem.Field>().Count;

            IList<Proxy<Track.Field>> tracks = work.SpecificProxies<Track.Field>();
            IList<Proxy<PlaylistItem.Field>> plis = new List<Proxy<PlaylistItem.Field>>(tracks.Count);
            foreach (Proxy<Track.Field> track in tracks)
            {
                sequenceStart++;
                Proxy<PlaylistItem.Field> pli = (new PlaylistItem()).CreateProxy();
                pli[PlaylistItem.Field.PlaylistId] = playlist.ValueLong(Playlist.Field.Id);
                pli[PlaylistItem.Field.Sequence] = sequenceStart;
                pli[PlaylistItem.Field.TrackId] = track.ValueLong(Track.Field.Id);
                plis.Add(pli);
            }

            _handler.PlaylistItem.Create(plis);
        }

        /// <summary>
        /// Works the same way as AddWorktoPlaylist, taking the album's tracks instead of a work's.
        /// </summary>
        private void AddAlbumtoPlaylist(Proxy<Album.Field> album)
        {
            Proxy<Playlist.Field> playlist = (Proxy<Playlist.Field>)treePlaylist.SelectedNode.Tag;
            int sequenceStart = playlist.SpecificProxies<PlaylistItem.Field>().Count;

            IList<Proxy<Track.Field>> tracks = album.SpecificProxies<Track.Field>();
            IList<Proxy<PlaylistItem.Field>> plis = new List<Proxy<PlaylistItem.Field>>(tracks.Count);
            foreach (Proxy<Track.Field> track in tracks)
            {
                sequenceStart++;
                Proxy<PlaylistItem.Field> pli = (new PlaylistItem()).CreateProxy();
                pli[PlaylistItem.Field.PlaylistId] = playlist.ValueLong(Playlist.Field.Id);
                pli[PlaylistItem.Field.Sequence] = sequenceStart;
                pli[PlaylistItem.Field.TrackId] = track.ValueLong(Track.Field.Id);
                plis.Add(pli);
            }

            _handler.PlaylistItem.Create(plis);
        }

        private static List<string> FilesFromFolder(string folder)
        {
            return FilesFromFolder(folder, true);
        }

        private static List<string> FilesFromFolder(string folder, bool recursive)
        {
            // Matching is done on the text after the last dot of the path, lowered, and a path
            // with no dot is dropped. The loop runs backwards so that RemoveAt does not shift
            // entries that are still to be checked.
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
            List<string> exts = Filenames.ValidExtensions;
            for (int i = files.Count - 1; i >= 0; i--)
            {
                string file = files[i];
                int idx = file.LastIndexOf('.');
                if (idx < 0)
                {
                    files.RemoveAt(i);
                    continue;
                }

                string ext = file.Substring(idx + 1).ToLowerInvariant();
                if (!exts.Contains(ext))
                {
                    files.RemoveAt(i);
                    continue;
                }
            }
            // TrimExcess frees the capacity left unused after the removals.
            files.TrimExcess();
            return files;
        }

        private void LoadPlaylistViewData()
        {
            LoadPlaylistViewData(null);
        }

        /// <summary>
        /// Lists the playlists that match search, which may be null, with their track counts and
        /// total times. firstItem is set inside the delegate, so the selection below gets an item
        /// only if SetTopLeftContentView has run the delegate before it returns.
        /// </summary>
        private void LoadPlaylistViewData(string search)
        {
            DisplayItem firstItem = null;

            SetTopLeftContentView(View.Playlist, delegate
            {
                IList<Proxy<Playlist.Field>> playlists = _handler.Playlist.Get(search, Criteria);
                if (playlists != null)
                {
                    foreach (Proxy<Playlist.Field> playlist in playlists)
                    {
                        int seconds = 0;
                        IList<Proxy<PlaylistItem.Field>> playlistItems = playlist.SpecificProxies<PlaylistItem.Field>();
                        foreach (Proxy<PlaylistItem.Field> playlistItem in playlistItems)
                        {
                            Proxy<Track.Field> track = playlistItem.FirstSpecificProxy<Track.Field>();
                            // The total is the sum of each item's track duration as converted to
                            // seconds by SecondsConvertor.
                            seconds += SecondsConvertor(track.ValueString(Track.Field.Duration));
                        }
                        TimeSpan ts = new TimeSpan(TimeSpan.TicksPerSecond * seconds);
                        // For example, 3725 seconds is shown as "01:02:05".
                        string s = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");

                        DisplayItem di = new DisplayItem(false);
                        if (firstItem == null)
                            firstItem = di;
                        // Click and DoubleClick both lead to playlistItem_Click, which selects the
                        // item.
                        di.Click += playlistItem_Click;
                        new DragManager(di);
                        di.DoubleClick += playlistItem_Click;
                        di.Tag = playlist;
                        di.Selectable = true;
                        di.VisibleEdit = false;
                        di.VisibleIdentify = false;
                        di.ClickDelete += playlist_LinkClickedDelete;
                        string playlistDescription = playlist.ValueString(Playlist.Field.Description);
                        if (!string.IsNullOrEmpty(playlistDescription))
                            playlistDescription = " [" + playlistDescription + "]";
                        di.DisplayTitle = playlist.ValueString(Playlist.Field.Name) + playlistDescription;
                        int playlistItemCount = playlist.SpecificProxies<PlaylistItem.Field>().Count;
                        // Gives "1 track" or "N tracks", followed on a new line by the total time.
                        di.DisplayText = playlistItemCount + " track" + (playlistItemCount == 1 ? "" : "s") + Environment.NewLine + s;
                        panelTopLeft.Controls.Add(di);
                    }
                }
            });

            SelectTopLeftItem<Playlist.Field>(firstItem);
        }

        private void playlist_LinkClickedDelete(object sender, EventArgs e)
        {
            // The playlist comes from the clicked control's Tag. A null Tag or a "No" answer
            // leaves everything unchanged.
            Proxy<Playlist.Field> playlist = (Proxy<Playlist.Field>)((Control)sender).Tag;
            if (playlist != null && MessageBox.Show(this, "Are you sure you wish to delete the selected playlist?", "Bralevan", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                _handler.Playlist.Delete(Playlist.Field.Id, playlist.ValueLong(Playlist.Field.Id));
                UpdatePlaylists();
            }
        }

        protected void playlistItem_Click(object sender, EventArgs e)
        {
            SelectTopLeftItem<Playlist.Field>((Control)sender);
        }

        private void picBannerAd_Click(object sender, EventArgs e)
        {
            LaunchHome();
        }

        private void picLogo_Click(object sender, EventArgs e)
        {
            LaunchHome();
        }

        private static void LaunchHome()
        {
            // Hands the home page address, with this player's id appended, to xdg-open.
            Process.Start("xdg-open", "http://www.music-home.example/?playerId=" + Utility.PlayerId());
        }

        #endregion

        #region < private methods >

        private void buttonRip_Click(object sender, EventArgs e)
        {
            // UseCD passes the disc id to the delegate. The CD controls stay disabled while the
            // ripper window is open, because it is shown modeless.
            UseCD(delegate(long discId)
            {
                SetCdControlsState(false);

                _ripper = new RipperForm(_handler, _engine, discId);
                _ripper.FormClosed += ripper_FormClosed;
                _ripper.Show();
            });
        }

        private void ripper_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The handler is removed and the form disposed before _ripper is cleared, and only
            // then are the CD controls enabled again.
            _ripper.FormClosed -= ripper_FormClosed;
            _ripper.Dispose();
            _ripper = null;
            SetCdControlsState(true);
        }

        private void SetCdControlsState(bool enabled)
        {
            // Leaving the CD view through PerformClick makes radioFilter_CheckedChanged switch to
            // the album view, and this happens before the CD radio is disabled.
            if (!enabled && _view == View.CD)
                radioFilterAlbum.PerformClick();
            radioFilterCd.Enabled = enabled;
            buttonRip.Enabled = enabled;
            // Enabling the controls again also refreshes the view.
            if (enabled)
                RefreshView();
        }

        private List<string> UnzipAndGetPaths(string file)
        {
            return UnzipAndGetPaths(file, true);
        }

        /// <summary>
        /// Extracts each file entry under Config.MusicFolder, keeping its inner path, and returns
        /// the paths written. An entry that fails to extract is skipped without a message and left
        /// out of the result. File.Create replaces a file that already exists.
        /// </summary>
        private List<string> UnzipAndGetPaths(string file, bool showBusy)
        {
            List<string> paths = new List<string>();
            BusyForm busy = null;
            try
            {
                if (showBusy)
                {
                    busy = new BusyForm("Unzipping...");
                    busy.Show(this);
                }
                using (ICSharpCode.SharpZipLib.Zip.ZipFile archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(file))
                {
                    foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in archive)
                    {
                        if (entry.IsDirectory)
                        {
                            string directory = Path.Combine(Config.MusicFolder, entry.Name);
                            // Entry names that resolve outside the music folder, such as
                            // "../x.mp3", are skipped for both folders and files.
                            if (IsInsideFolder(Config.MusicFolder, directory))
                                Directory.CreateDirectory(directory);
                            continue;
                        }

                        if (!entry.IsFile)
                            continue;

                        try
                        {
                            byte[] buffer = new byte[4096];
                            string filename = Path.Combine(Config.MusicFolder, entry.Name);
                            if (!IsInsideFolder(Config.MusicFolder, filename))
                                continue;
                            // A zip need not hold entries for its folders, so the file's folder is made first.
                            Directory.CreateDirectory(Path.GetDirectoryName(filename));
                            using (FileStream output = File.Create(filename))
                            {
                                ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(archive.GetInputStream(entry), output, buffer);
                                if (showBusy)
                                    busy.UpdateLabel(entry.Name, true);
                                paths.Add(filename);
                            }
                        }
                        catch { }
                    }
                }
            }
            finally
            {
                if (showBusy && busy != null)
                    busy.Dispose();
            }
            return paths;
        }

        /// <summary>
        /// Compares full paths, ignoring case, and treats an empty folder as the current directory.
        /// The root gets a trailing separator so that "/music" does not accept "/music2/a.flac".
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void RefreshOptions()
        {
            // Runs the resize handler again, then points the three web panes at their pages with
            // this player's id.
            PlayerForm_Resize(this, EventArgs.Empty);

            webMainLeft.Navigate("http://www.music-home.example/player/home/files/left.html?playerId=" + Utility.PlayerId());
            webMainMiddle.Navigate("http://www.music-home.example/player/home/files/middle.html?playerId=" + Utility.PlayerId());
            webMainRight.Navigate("http://www.music-home.example/player/home/files/bottom_right.html?playerId=" + Utility.PlayerId());

            // Each combo's items are cleared before they are added, so repeated calls do not
            // duplicate entries. Their text is then set from the current Config values.
            comboOptionsStartupTab.Items.Clear();
            comboOptionsStartupTab.Items.AddRange(new object[] { Tab.Home.ToString(), Tab.Collection.ToString() });
            comboOptionsStartupTab.Text = Config.DefaultTab.ToString();

            comboOptionsStartupView.Items.Clear();
            comboOptionsStartupView.Items.AddRange(new object[] { View.Album.ToString(), View.Work.ToString(), View.Playlist.ToString() });
            comboOptionsStartupView.Text = Config.DefaultView.ToString();

            textOptionsMusicFolder.Text = Config.MusicFolder;
            textOptionsRipFolder.Text = Config.RipFolder;

            comboOptionsRipFormat.Items.Clear();
            comboOptionsRipFormat.Items.AddRange(new object[] { "flac", "mp3", "wav" });
            comboOptionsRipFormat.Text = Config.RipFormat;

            checkOptionsSendPlaylists.Checked = Config.SendPlaylists;
            checkOptionsSendRatings.Checked = Config.SendRatings;
            checkOptionsSendImportedTracks.Checked = Config.SendTracks;
        }

        #endregion

        private void radioFilter_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            // CheckedChanged fires for the radio that was unchecked as well as the one that was
            // checked, so only the checked one acts and the view is set once per switch.
            if (radio.Checked)
            {
                if (radio.Equals(radioFilterAlbum))
                    SetViewState(View.Album);
                else if (radio.Equals(radioFilterWork))
                    SetViewState(View.Work);
                else if (radio.Equals(radioFilterPlaylist))
                    SetViewState(View.Playlist);
                else if (radio.Equals(radioFilterCd))
                    SetViewState(View.CD);
                else if (radio.Equals(radioFilterPlaying))
                    SetViewState(View.Playing);
            }
        }
    }
}
