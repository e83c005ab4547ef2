/*
 * Identifies a set of local audio files against the Bralevan service and AMG Lasso, then imports
 * the matched tracks into the local database. After construction, Initialise loads each file,
 * reads its tags and groups files that share an album title and directory. Go then runs
 * IdentifyGroup on each group, either on a BackgroundWorker or inline. IdentifyGroup works through
 * tags, possible album guesses, per-file Lasso lookups run on parallel threads, a group-wide album
 * vote and positional track matching. ForceAlbum, ForceTrack and the PossibleAlbums helpers let a
 * caller correct results before DoImport writes matched files to the database. File, group and
 * general status messages are all re-raised through this object's events.
 */
using System;
using System.Collections.Generic;
using TagLib;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using AMG.Lasso;
using Bralevan.Player.BralevanServiceRef;
using System.Threading;
using Track = Bralevan.Player.Data.Define.Track;
using Album = Bralevan.Player.Data.Define.Album;
using Work = Bralevan.Player.Data.Define.Work;

namespace Bralevan.Player.Identifier
{
    public class Identifier
    {
        /// <summary>
        /// Result limit passed to the fingerprint lookup and to getPossibleAlbums; each call passes
        /// it as a count of results to request.
        /// </summary>
        private const int RESPONSE_BRALEVAN = 10;
        /// <summary>
        /// Result limit for the title/artist fallback lookup and for the album-tracks lookup that
        /// converts AMG ids.
        /// </summary>
        private const int RESPONSE_LASSO = 10;

        /// <summary>
        /// Database handler used for validation, album downloads and the track reads and writes in
        /// DoImport.
        /// </summary>
        private readonly Handler _handler;
        private readonly List<string> _filenames;
        /// <summary>
        /// Lasso engine that every Lookup call in DoLasso goes through, including calls made from
        /// BackgroundLasso threads.
        /// </summary>
        private readonly Engine _engine;
        /// <summary>
        /// Bralevan web-service wrapper built in the constructor, with the same bypass flag the
        /// validation check used.
        /// </summary>
        private readonly MusicVault _mv;
        private readonly System.Windows.Forms.IWin32Window _owner;

        /// <summary>
        /// Set only at the end of Initialise, so a run that throws midway can be tried again.
        /// </summary>
        private bool _initialised = false;

        /// <summary>
        /// Stays null unless Go(true) has run; Cancel and the cancellation checks in IdentifyGroup
        /// treat null as "never cancelled".
        /// </summary>
        private System.ComponentModel.BackgroundWorker _worker;

        public Identifier(Handler handler, Engine engine, ICollection<string> filenames, System.Windows.Forms.IWin32Window owner) : this(handler, engine, filenames, owner, false) {}
        /// <summary>
        /// Checks its arguments before any state is stored. Unless bypass is true, the handler must
        /// pass TrackUI.Validate, or NotValidatedException is thrown. An empty collection is
        /// rejected because there would be nothing to group.
        /// </summary>
        public Identifier(Handler handler, Engine engine, ICollection<string> filenames, System.Windows.Forms.IWin32Window owner, bool bypass) {
            if (handler == null) throw new ArgumentNullException("handler");
            if (engine == null) throw new ArgumentNullException("engine");
            if (filenames == null) throw new ArgumentNullException("files");
            if (filenames.Count == 0) throw new InvalidOperationException("No files");
            if (!bypass && !TrackUI.Validate(handler, null)) throw new MusicVault.NotValidatedException("Web services cannot be used until your email address has been validated.");

            _handler = handler;
            _engine = engine;
            // The list is copied, so later changes to the caller's collection do not affect this
            // run.
            _filenames = new List<string>(filenames);
            // Sorting by path fixes the order of _files and so the order of files inside every
            // group, which the positional track matching in IdentifyGroup and ForceAlbum depends
            // on.
            _filenames.Sort();
            _owner = owner;

            _mv = new MusicVault(handler, _owner, bypass);
        }

        /// <summary>
        /// Filled by Initialise in sorted filename order; entries whose tags cannot be read are
        /// removed again before grouping.
        /// </summary>
        private List<IdentifierFile> _files = new List<IdentifierFile>();
        /// <summary>
        /// One entry per distinct album title and directory pair, in the order each pair is first
        /// met.
        /// </summary>
        private List<IdentifierGroup> _groups = new List<IdentifierGroup>();

        public int FileCount { get { return _files.Count; } }
        public int GroupCount { get { return _groups.Count; } }

        #region Initialise
        /// <summary>
        /// Must be called once, before Go, DoImport or any group method. It builds the file list,
        /// extracts tags and allocates groups. Files that fail to load or to give up tags are
        /// reported through Update and left out, so FileCount can be smaller than the number of
        /// names passed in.
        /// </summary>
        public void Initialise() {
            if (_initialised) throw new InvalidOperationException("Identifier already initialised.");

            Update("Initialising");

            #region Files
            Update("Loading file list");
            
            // A file whose IdentifierFile constructor throws is only reported, never added, so one
            // bad path does not stop the others from loading.
            foreach (string filename in _filenames) {
                try {
                    IdentifierFile file = new IdentifierFile(_handler, filename);
                    file.StatusUpdate += new EventHandler<FileStatusUpdateEventArgs>(file_StatusUpdate);
                    _files.Add(file);
                }
                catch (Exception ex) {
                    Update("File not added: " + ex.Message);
                }
            }
            #endregion

            #region Tags
            Update("Extracting tags");

            // Walks backwards so that removing a failed file does not shift the indexes of files
            // not yet visited.
            for (int i = _files.Count - 1; i > -1; i--) {
                IdentifierFile file = _files[i];

                try {
                    file.ExtractTags();
                }
                catch (Exception ex) {
                    Update("Tag extraction failed (file removed from identify list): " + ex.Message);
                    // A new delegate for the same method and target compares equal, so this
                    // detaches the handler attached during loading.
                    file.StatusUpdate -= new EventHandler<FileStatusUpdateEventArgs>(file_StatusUpdate);
                    _files.Remove(file);
                }
            }
            #endregion

            #region Division into groups based on directory and album title
            Update("Allocating groups");

            Dictionary<string, IdentifierGroup> groupLookup = new Dictionary<string, IdentifierGroup>();

            string groupKey;
            IdentifierGroup group;
            foreach (IdentifierFile file in _files) {
                // The key is the album title, a pipe and the directory. Files tagged with album
                // title "Abbey Road" in C:\Music\A share the key "Abbey Road|C:\Music\A". The same
                // title in another folder, or another title in the same folder, starts a new
                // group.
                groupKey = file.LocalTrack.FirstSpecificProxy<Data.Define.Album.Field>().ValueString(Data.Define.Album.Field.Title) + "|" + file.FileInfo.DirectoryName;

                // The dictionary lookup finds an existing group for this key, while _groups keeps
                // the creation order used by Go.
                if (groupLookup.ContainsKey(groupKey)) group = groupLookup[groupKey];
                else {
                    group = new IdentifierGroup();
                    group.StatusUpdate += new EventHandler<GroupStatusUpdateEventArgs>(group_StatusUpdate);
                    groupLookup.Add(groupKey, group);
                    _groups.Add(group);
                }

                // The link is kept in both directions: the group holds its files and each file
                // points back to its group, which IdentifyGroup reads through file.Group.
                group.Files.Add(file);
                file.Group = group;
            }
            #endregion

            _initialised = true;
            Update("Initialisation complete");
        }
        #endregion

        #region Go
        /// <summary>
        /// With background true, the work runs on a BackgroundWorker and completion is reported
        /// through RunWorkerCompleted. With false, the same loop runs on the calling thread and
        /// blocks it. No final Complete status comes from this object in that case, and Cancel has
        /// nothing to act on.
        /// </summary>
        public void Go(bool background) {
            if (background) {
                _worker = new System.ComponentModel.BackgroundWorker();
                _worker.WorkerReportsProgress = true;
                _worker.WorkerSupportsCancellation = true;
                _worker.DoWork += new System.ComponentModel.DoWorkEventHandler(_worker_DoWork);
                _worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(_worker_ProgressChanged);
                _worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);

                // Returns at once. Status events raised during the run come from the worker
                // thread, so handlers that touch forms must marshal to the UI thread themselves.
                _worker.RunWorkerAsync();
            }
            else _worker_DoWork(null, new System.ComponentModel.DoWorkEventArgs(null));
        }
        /// <summary>
        /// Same as Go(true).
        /// </summary>
        public void Go() {
            this.Go(true);
        }

        /// <summary>
        /// Cancels processing after the current group is completed (use with Go(), not Go(false))
        /// </summary>
        public void Cancel() {
            // Nothing to cancel when Go has not started a worker.
            if (_worker == null) return;

            Update("Cancelling...");
            // Only sets CancellationPending. IdentifyGroup checks it at fixed points, so the group
            // in progress stops there and no later group starts.
            if (_worker.IsBusy) _worker.CancelAsync();
        }

        /// <summary>
        /// Raised by the BackgroundWorker once DoWork returns; the three outcomes are exclusive,
        /// and each ends with a Complete status.
        /// </summary>
        private void _worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) Update("Cancelled", StatusUpdateType.Complete);
            else if (e.Error != null) Update("Error: " + e.Error.Message, StatusUpdateType.Complete);
            else {
                Update("Finished", StatusUpdateType.Complete);
            }
        }

        /// <summary>
        /// Relays any percentage the worker reports as a plain message.
        /// </summary>
        private void _worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
            Update("Progress: " + e.ProgressPercentage + "%");
        }

        /// <summary>
        /// Processes groups in order, stopping at the first one that reports cancellation. Setting
        /// e.Cancel makes RunWorkerCompleted see Cancelled and report "Cancelled" instead of
        /// "Finished".
        /// </summary>
        private void _worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            for (int i = 0; i < _groups.Count; i++) {
                Update("Starting group " + i + ": " + _groups[i].Name);
                // IdentifyGroup returns false only when it sees a pending cancellation, so false
                // here means the user asked to stop.
                bool cancelled = !IdentifyGroup(i);
                // The completed status is sent for the current group even when it was cut short,
                // so listeners always get a Complete update for each group that was started.
                _groups[i].Update("Completed group " + i + ": " + _groups[i].Name, StatusUpdateType.Complete);

                if (cancelled) {
                    e.Cancel = true;
                    return;
                }
            }
        }
        #endregion

        #region IdentifyGroup
        /// <summary>
        /// Runs the whole matching pipeline for one group and returns false only when it sees a
        /// pending cancellation. Each stage fills in RemoteAlbumId or RemoteTrackId where the
        /// earlier ones left them empty. The stages are tag ids, album sharing, Lasso lookups, text
        /// matching, the album vote and service track matching. The group's progress is reported at
        /// fixed steps from 0 to 100.
        /// </summary>
        private bool IdentifyGroup(int groupIndex) {
            IdentifierGroup group = _groups[groupIndex];

            group.Update("Processing info in tags", StatusUpdateType.Progress, 0);

            foreach (IdentifierFile file in group.Files) {
                // Cancellation is checked before each file's tag lookup, since each one can call
                // the web service.
                if (_worker != null && _worker.CancellationPending) return false;
                
                file.Update("Processing info in tags for " + file.Filename);
                ProcessFileInfoByTags(file);
            }

            group.Update("Grabbing album information from any file where the track is definitely known", StatusUpdateType.Progress, 10);
            // A file that already knows its track supplies its album to the whole group. For
            // example, if file 2 of 10 has track 42 on album 7, all 10 files are set to album 7.
            if (group.IsAnyFileHasRemoteTrackId) {
                long? goodAlbumId = null;

                // The first file with both a track id and an album id wins. A file with a track id
                // but no album id is passed over.
                foreach (IdentifierFile tmpFile in group.Files) {
                    if (tmpFile.RemoteTrackId != null) {
                        goodAlbumId = tmpFile.RemoteAlbumId;
                        if (goodAlbumId != null) break;
                    }
                }

                // Nothing changes when no file with a track id also had an album id.
                if (goodAlbumId != null) {
                    foreach (IdentifierFile file in group.Files) {
                        file.RemoteAlbumId = goodAlbumId.Value;
                    }
                }
            }

            group.Update("Processing for files with no identifying tags", StatusUpdateType.Progress, 20);

            // The expensive lookups run only when some file still lacks an album.
            if (!group.IsAllFilesHaveRemoteAlbumId) {
                if (_worker != null && _worker.CancellationPending) return false;

                group.Update("Getting possible album matches for group", StatusUpdateType.Progress, 30);
                GetMorePossibleAlbums(group);

                group.Update("Lasso processing...", StatusUpdateType.Progress, 40);

                // Only files still lacking an album get a Lasso lookup, so files settled by tags
                // are not fingerprinted again.
                List<IdentifierFile> processfiles = new List<IdentifierFile>();

                foreach (IdentifierFile file in group.Files) {
                    if (file.RemoteAlbumId == null) processfiles.Add(file);
                }

                // One thread per unmatched file, all running at once. Each event is waited for in
                // turn, then closed, so LassoResponses are complete before the matching below reads
                // them.
                WaitHandle[] waitHandles = new WaitHandle[processfiles.Count];
                // Each call starts its own thread and returns the event that thread sets when it
                // finishes.
                int i = 0;
                foreach (IdentifierFile processfile in processfiles) {
                    waitHandles[i] = BackgroundLasso.DoBackgroundLasso(this, processfile);
                    i++;
                }

                // Waiting in array order is enough, because the loop only ends after every event
                // has been set. Closing each handle releases it once it has been used.
                foreach (WaitHandle waitHandle in waitHandles) {
                    waitHandle.WaitOne();
                    waitHandle.Close();
                }
            }

            group.Update("Matching results", StatusUpdateType.Progress, 60);
            // Make textual matches files against the top result
            foreach (IdentifierFile file in group.Files) {
                // Files that already have an album are left alone here; the vote below can still
                // change them.
                if (file.RemoteAlbumId == null) {
                    long assignedAlbum = 0;
                    long assignedTrack = 0;

                    // With Bralevan guesses present, a Lasso answer is used only if its album is
                    // one of the guesses. Otherwise the top guess is used without a track.
                    if (file.Group.PossibleAlbums.Count > 0) {

                        if (file.LassoResponses.Count > 0) {
                            // If there are any Lasso responses
                            foreach (Proxy<Track.Field> lResponse in file.LassoResponses) {
                                // Lasso responses are tried in their order, and for each one every
                                // guess is compared. The first response whose album is among the
                                // guesses gives both the album and the track.
                                foreach (PossibleAlbum album in file.Group.PossibleAlbums) {
                                    // DoLasso attaches an album proxy with RemoteId set to every
                                    // response, so Value here reads the id set there.
                                    long origAlbumId = lResponse.FirstSpecificProxy<Album.Field>().ValueLong(Album.Field.RemoteId).Value;
                                    long altAlbumId = album.album_id;
                                    if (origAlbumId == altAlbumId) {
                                        assignedAlbum = origAlbumId;
                                        assignedTrack = lResponse.ValueLong(Track.Field.RemoteId).Value;
                                        file.Update("Assigned by Lasso/Bralevan agreement");
                                        break;
                                    }
                                }

                                // The inner break only leaves the album loop, and this ends the
                                // response loop as well once a pair has matched.
                                if (assignedAlbum > 0) break;
                            }
                        }

                        // PossibleAlbums[0] is the best guess, or an album that
                        // InsertIntoPossibleAlbumsByBarcode put in front. assignedTrack stays 0,
                        // so only the album is set.
                        if (assignedAlbum == 0) {
                            // If we didn't assign by Lasso, match with top matching album (may result in wrong album alone, with no track assigned)
                            assignedAlbum = file.Group.PossibleAlbums[0].album_id;
                            file.Update("No Lasso. Assigned by Bralevan guess");
                        }

                    }
                    else if (file.LassoResponses.Count > 0) {
                        // No possible albums...let's rely on Lasso
                        // If there are no Bralevan guesses, Lasso is the only info available, so pick the first
                        Proxy<Track.Field> lResponse = file.LassoResponses[0];
                        // With no guesses to check against, the first Lasso response is used as
                        // is, and it supplies both ids.
                        assignedAlbum = lResponse.FirstSpecificProxy<Album.Field>().ValueLong(Album.Field.RemoteId).Value;
                        assignedTrack = lResponse.ValueLong(Track.Field.RemoteId).Value;

                        file.Update("No Bralevan guesses. Assigned by Lasso");
                    }

                    // When neither source gave an answer, assignedAlbum stays 0 and the file keeps
                    // a null RemoteAlbumId for the vote below.
                    if (assignedAlbum > 0) {
                        file.RemoteAlbumId = assignedAlbum;
                        // A track id is written only when a Lasso response supplied one.
                        if (assignedTrack > 0) file.RemoteTrackId = assignedTrack;
                    }
                }
            }

            group.Update("Picking best album match (if present)", StatusUpdateType.Progress, 70);
            // Determine the album that most matches within the group
            // The most matched one will become assigned for ALL files in the group, since it represents our best guess about the album rather than track

            Dictionary<long, int> albumScores = new Dictionary<long, int>();
            
            // Counts the files set to each album. Null or non-positive album ids are not counted.
            foreach (IdentifierFile file in group.Files) {
                // Get album from the file, check it is in the dictionary, and increment its score
                long albumId = 0;
                // A null album is treated as 0 and so not counted.
                if (file.RemoteAlbumId != null) albumId = file.RemoteAlbumId.Value;
                
                if (albumId > 0) {
                    if (albumScores.ContainsKey(albumId)) albumScores[albumId]++;
                    else albumScores.Add(albumId, 1);
                }
            }

            // The highest count wins. For albums {5: 2 files, 7: 1 file}, highKey becomes 5. Ties
            // keep whichever key the dictionary yields first. When no file has an album, highKey
            // stays 0.
            long highScore = 0;
            long highKey = 0;
            // The strict greater-than means a later key with an equal count does not replace an
            // earlier one.
            foreach (long key in albumScores.Keys) {
                if (albumScores[key] > highScore) {
                    highScore = albumScores[key];
                    highKey = key;
                }
            }

            // Assign
            foreach (IdentifierFile file in group.Files) {
                // Every file gets the winning album, including files whose own match differed.
                // Their RemoteTrackId is not touched. When no album won, each file gets 0 rather
                // than null.
                file.RemoteAlbumId = highKey;
            }

            group.Update("Matching tracks on album", StatusUpdateType.Progress, 80);

            // Stays 0 unless service matching returns a usable list, and in that case DownloadInfo
            // falls back to the voted album.
            long amgAlbumId = 0;
            // Track matching is skipped only when every file already has both ids.
            if (!group.IsAllFilesHaveRemoteAlbumId || !group.IsAllFilesHaveRemoteTrackId) {
                group.Update("Performing track matching");
                IList<BralevanServiceRef.Track> songs = _mv.getAlbumTracks(group.TrackInfos.ToArray());

                // A first entry with an empty id is taken as "no match" and the whole list is
                // ignored.
                if (songs != null && songs.Count > 0 && !String.IsNullOrEmpty(songs[0].id)) {
                    // Results are paired with files by index, so they are used only when there is
                    // exactly one song per file; a count mismatch leaves every file unchanged.
                    if (songs.Count == group.Files.Count) {
                        amgAlbumId = long.Parse(songs[0].album);
                        for (int i = 0; i < group.Files.Count; i++) {
                            IdentifierFile file = group.Files[i];
                            // Files that already have both ids keep them; only the others take the
                            // service's values at the same index.
                            if (file.RemoteAlbumId != null && file.RemoteTrackId != null) continue;
                            BralevanServiceRef.Track song = songs[i];
                            if (!String.IsNullOrEmpty(song.album)) file.RemoteAlbumId = long.Parse(song.album);
                            if (!String.IsNullOrEmpty(song.id)) file.RemoteTrackId = long.Parse(song.id);
                        }
                    }
                }
            }

            group.Update("Downloading album information", StatusUpdateType.Progress, 90);
            // Example: when service matching did not run or did not apply, highKey is used. If
            // that is 0, DownloadInfo skips the download.
            if (amgAlbumId == 0) amgAlbumId = highKey;
            DownloadInfo(amgAlbumId);

            group.Update("Group processing complete", StatusUpdateType.Progress, 100);

            return true;
        }
        #endregion

        #region Manual intervention
        /// <summary>
        /// Sets albumId on every file of the group, then asks the service to match tracks against
        /// it. Unlike IdentifyGroup, a usable result overwrites the album and track of every file,
        /// including ones already matched. Album details are then downloaded for the service's
        /// album when matching applied, or for albumId otherwise.
        /// </summary>
        public void ForceAlbum(IdentifierGroup group, long albumId) {
            long amgAlbumId = albumId;
            foreach (IdentifierFile file in group.Files) {
                file.RemoteAlbumId = albumId;
            }

            #region Track matching
            group.Update("Performing track matching");
            // Uses TrackInfosWithoutAmgId rather than the TrackInfos list used by IdentifyGroup.
            IList<BralevanServiceRef.Track> songs = _mv.getAlbumTracks(group.TrackInfosWithoutAmgId.ToArray());

            if (songs != null && songs.Count > 0 && !String.IsNullOrEmpty(songs[0].id)) {
                // Same rule as in IdentifyGroup: song i goes to file i only when the counts are
                // equal.
                if (songs.Count == group.Files.Count) {
                    amgAlbumId = long.Parse(songs[0].album);
                    for (int i = 0; i < group.Files.Count; i++) {
                        IdentifierFile file = group.Files[i];
                        BralevanServiceRef.Track song = songs[i];
                        // Empty fields in a song leave that file's existing value in place.
                        if (!String.IsNullOrEmpty(song.album)) file.RemoteAlbumId = long.Parse(song.album);
                        if (!String.IsNullOrEmpty(song.id)) file.RemoteTrackId = long.Parse(song.id);
                    }
                }
            }
            #endregion

            DownloadInfo(amgAlbumId);
            group.Update("Forced update to album: " + albumId, StatusUpdateType.Complete);
        }

        /// <summary>
        /// Sets the track id without checking it against the file's album and without downloading
        /// anything.
        /// </summary>
        public void ForceTrack(IdentifierFile file, long trackId) {
            file.RemoteTrackId = trackId;
            file.Update("Forced update to track: " + trackId, StatusUpdateType.Complete);
        }
        #endregion

        #region Actions/smaller methods
        /// <summary>
        /// Ids of 0 or below mean no album was settled, so the download is skipped and only the
        /// status message is sent.
        /// </summary>
        private void DownloadInfo(long albumId) {
            Update("Downloading album details and cover art");
            // Fetches the album details and then the cover image for the same id.
            if (albumId > 0) {
                TrackUI.DownloadAlbumInfo(null, _handler, albumId, false, true, true);
                TrackUI.DownloadAlbumImage(_handler, albumId);
            }
        }

        /// <summary>
        /// Runs DoLasso for one file on its own thread. The event is set whether DoLasso succeeds
        /// or throws, so the wait in IdentifyGroup is released even when a file's lookup fails.
        /// </summary>
        private class BackgroundLasso
        {
            /// <summary>
            /// Identifier whose DoLasso this worker calls.
            /// </summary>
            private Identifier _identifier;
            private IdentifierFile _file;
            /// <summary>
            /// Starts unset. It is set once, at the end of Start, and handed to the caller as a
            /// WaitHandle.
            /// </summary>
            private readonly AutoResetEvent _done = new AutoResetEvent(false);

            /// <summary>
            /// Private, so instances are only made through DoBackgroundLasso.
            /// </summary>
            private BackgroundLasso(Identifier identifier, IdentifierFile file) {
                _identifier = identifier;
                _file = file;
            }

            /// <summary>
            /// Runs on the new thread. Any exception from DoLasso is caught and turned into a file
            /// status, so it never ends the thread without the event being set.
            /// </summary>
            private void Start() {
                _file.Update("Starting lasso...");

                try {
                    _identifier.DoLasso(_file);
                    _file.Update("Lasso completed successfully");
                }
                catch (Exception x) {
                    _file.Update("Lasso failed: " + x.Message);
                }

                // Set after the success or failure message, so a waiter released here sees the
                // file's final status and LassoResponses.
                _done.Set();
            }

            /// <summary>
            /// Starts the thread before returning its event, so the caller may wait right away.
            /// </summary>
            public static WaitHandle DoBackgroundLasso(Identifier identifier, IdentifierFile file) {
                BackgroundLasso lasso = new BackgroundLasso(identifier, file);
                // A foreground thread, so a running lookup can keep the process alive until it
                // finishes.
                System.Threading.Thread thread = new System.Threading.Thread(lasso.Start);
                thread.Start();
                return lasso._done;
            }
        }

        /// <summary>
        /// Finds candidate tracks for one file and appends them to file.LassoResponses. It first
        /// tries an audio fingerprint enriched with tag values, and falls back to an
        /// artist-and-title lookup when any step of that fails. AMG ids are then turned into
        /// Bralevan track ids and fetched from the service. Runs on a BackgroundLasso thread, one
        /// per file, in parallel.
        /// </summary>
        private void DoLasso(IdentifierFile file) {
            Proxy<Track.Field> track = file.LocalTrack;
            Proxy<Album.Field> album = track.FirstSpecificProxy<Album.Field>();
            List<string> amgTrackIds = new List<string>();

            try {
                // The fingerprint is always generated as MP3, whatever the file's extension.
                Fingerprint fp = Fingerprint.Generate(file.Filename, AudioFileFormat.Mp3);

                // Album tag values are copied only when the file has an album proxy. An empty
                // barcode leaves Upc unset.
                if (album != null) {
                    fp.Album = album.ValueString(Album.Field.Title) ?? String.Empty;
                    long? vLong = album.ValueLong(Album.Field.DiscCount);
                    if (vLong != null) fp.AlbumDiscCount = (int) vLong.Value;
                    vLong = album.ValueLong(Album.Field.TrackCount);
                    if (vLong != null) fp.AlbumTrackCount = (int) vLong.Value;
                    string vString = album.ValueString(Album.Field.Barcode);
                    if (!String.IsNullOrEmpty(vString)) fp.Upc = vString;
                }

                // Each optional numeric tag is copied only when present; the long is narrowed to
                // int.
                long? valLong = track.ValueLong(Track.Field.DiscNumber);
                if (valLong != null) fp.AlbumDiscNumber = (int) valLong.Value;

                fp.Artist = track.ValueString(Track.Field.Artist) ?? string.Empty;
                valLong = track.ValueLong(Track.Field.Bitrate);
                if (valLong != null) fp.Bitrate = (int) valLong.Value;
                valLong = track.ValueLong(Track.Field.Channels);
                if (valLong != null) fp.ChannelCount = (int) valLong.Value;
                fp.Comment = track.ValueString(Track.Field.Comments) ?? string.Empty;

                // Durations are parsed as "m:ss". For "3:25", that gives 3 * 60 + 25 = 205
                // seconds. A value with more or fewer parts leaves Duration unset, and a part that
                // is not a number throws, which sends the lookup to the fallback.
                string vstring = track.ValueString(Track.Field.Duration);
                if (!String.IsNullOrEmpty(vstring)) {
                    string[] splitExisting = vstring.Split(':');
                    if (splitExisting.Length == 2) fp.Duration = (int.Parse(splitExisting[0]) * 60) + int.Parse(splitExisting[1]);
                }

                fp.FileName = file.Filename;
                fp.Isrc = track.ValueString(Track.Field.ISRC) ?? String.Empty;
                vstring = track.ValueString(Track.Field.RecordingYear);
                // Only a year is known from tags, so it is sent followed by a fixed suffix for the
                // month and day.
                if (!String.IsNullOrEmpty(vstring)) fp.ReleaseDate = vstring + " xx xx";
                valLong = track.ValueLong(Track.Field.SampleRate);
                if (valLong != null) fp.SampleRate = (int) valLong.Value;
                fp.Song = track.ValueString(Track.Field.Title) ?? String.Empty;
                valLong = track.ValueLong(Track.Field.Sequence);
                if (valLong != null) fp.TrackNumber = (int) valLong.Value;

                // The Album mask asks for album data with each track response.
                TrackRequest request = new TrackRequest(fp);
                request.Mask = TrackMasks.Album;
                // Lookups go through TimeoutErrorRetry. Whatever it finally throws lands in the
                // catch below and starts the fallback.
                IList<TrackResponse> responses = TrackUI.TimeoutErrorRetry<IList<TrackResponse>>(delegate() {
                    return _engine.Lookup(request, RESPONSE_BRALEVAN);
                });

                // Responses without a track or with an empty track id are skipped.
                foreach (TrackResponse response in responses) {
                    if (response.Track != null && !String.IsNullOrEmpty(response.Track.Id)) {
                        amgTrackIds.Add(response.Track.Id);
                    }
                }
            }
            catch {
                // Fallback method..in case of track not identifiable from audio fingerprint

                try {
                    // The fallback sends only the artist, as an unnamed performer, and the title;
                    // a failure here is only reported, and the id conversion below then runs on
                    // whatever ids were gathered.
                    AMG.Lasso.Track lTrack = new AMG.Lasso.Track();
                    lTrack.Performers.Add(new Performer("", track.ValueString(Track.Field.Artist)));
                    lTrack.Title = track.ValueString(Track.Field.Title);

                    TrackRequest request = new TrackRequest(lTrack);
                    request.Mask = TrackMasks.Album;
                    IList<TrackResponse> responses = TrackUI.TimeoutErrorRetry<IList<TrackResponse>>(delegate() {
                        return _engine.Lookup(request, RESPONSE_LASSO);
                    });

                    foreach (TrackResponse response in responses) {
                        if (response.Track != null && !String.IsNullOrEmpty(response.Track.Id)) {
                            amgTrackIds.Add(response.Track.Id);
                        }
                    }
                }
                catch (Exception ex) {
                    file.Update("Problem processing audio fingerprint: " + ex.Message);
                }
            }

            // Convert AMG track ids to bralevan track ids. Also get album ids for the responses
            // Indicates whether a cross-over track or not

            Dictionary<string, bool> bralevanTrackIds = new Dictionary<string, bool>();
            // Maps each Bralevan track id to its cross-over flag. Ids starting with "Y" are stored
            // as is with false, and ids resolved through album tracks are stored with true.
            foreach (string amgTrackId in amgTrackIds) {
                // These ids are kept as they are, without the album-tracks lookup below.
                if (amgTrackId.StartsWith("Y")) {
                    bralevanTrackIds.Add(amgTrackId, false);
                    continue;
                }

                AMG.Lasso.Track lTrack;
                IList<AlbumTracksResponse> atResponses;
                TrackUI.TimeoutErrorRetryDelegate<IList<AlbumTracksResponse>> responseGetter;

                lTrack = new AMG.Lasso.Track(amgTrackId);
                // Asks for the album tracks of the one AMG track, to learn each album, disc and
                // track number it appears under.
                AlbumTracksRequest atr = new AlbumTracksRequest(new List<AMG.Lasso.Track>(new AMG.Lasso.Track[] { lTrack}));
                atResponses = null;
                try {
                    responseGetter = delegate() {
                        return _engine.Lookup(atr, RESPONSE_LASSO);
                    };

                    atResponses = TrackUI.TimeoutErrorRetry<IList<AlbumTracksResponse>>(responseGetter);
                }
                catch {
                    // A failed lookup drops only this AMG id; the rest are still converted.
                    continue;
                }

                if (atResponses == null) continue;

                // One AMG track can return several albums and several positions, and each gives a
                // separate Bralevan id lookup.
                foreach (AlbumTracksResponse response in atResponses) {
                    string responseAlbumId = response.AlbumTracks.Album.Id;
                    foreach (AlbumTrack responseAlbumTrack in response.AlbumTracks.Tracks) {
                        try {
                            // Dictionary.Add throws on an id already present, and the empty catch
                            // drops that duplicate along with any service failure.
                            string bralevanTrackId = _mv.getBralevanClassTrackID(amgTrackId, responseAlbumId, responseAlbumTrack.DiscNumber.ToString(), responseAlbumTrack.TrackNumber.ToString());
                            if (!String.IsNullOrEmpty(bralevanTrackId)) bralevanTrackIds.Add(bralevanTrackId, true);
                        }
                        catch {}
                    }
                }
            }

            // Retrieve responses into a neater numeric friendly format for later use

            foreach (string bralevanTrackId in bralevanTrackIds.Keys) {
                // Each Bralevan id is fetched for its album and track ids; a track without an
                // album adds nothing.
                BralevanServiceRef.Track result = _mv.getTrackById(bralevanTrackId);
                if (!String.IsNullOrEmpty(result.album)) {
                    // Ids are parsed as int here, unlike the long parsing used elsewhere.
                    int response_album_id = Int32.Parse(result.album);
                    int response_track_id = Int32.Parse(result.id);

                    // We are assuming here that there will be only one album in each response (there seems to have been only one every time so far)
                    Proxy<Track.Field> lResponse = new Track().CreateProxy();
                    // The track id goes in RemoteId and the album id in a child album proxy. Group
                    // matching reads them from those places.
                    lResponse[Track.Field.RemoteId] = response_track_id;

                    // Child album proxy that the matching in IdentifyGroup reads through
                    // FirstSpecificProxy.
                    Proxy<Album.Field> aResponse = new Album().CreateProxy();
                    aResponse[Album.Field.RemoteId] = response_album_id;

                    // The cross-over flag travels in the proxy's Tag under "xover".
                    lResponse.Tag.Add("xover", bralevanTrackIds[bralevanTrackId]);
                    lResponse.Proxies.Add(aResponse);

                    // LassoResponses is per file and each thread only adds to its own file's list;
                    // IdentifyGroup reads it after every thread has finished.
                    file.LassoResponses.Add(lResponse);
                }
            }
        }

        /// <summary>
        /// Fills in remote ids from tags alone. An AMG album id in the album tag is converted to a
        /// Bralevan album id, and a known track id with no album id is looked up to find its album.
        /// Any failure is reported on the file and leaves it for the later stages.
        /// </summary>
        private void ProcessFileInfoByTags(IdentifierFile file) {
            try {
                Proxy<Track.Field> track = file.LocalTrack;
                Proxy<Album.Field> album = track.FirstSpecificProxy<Album.Field>();

                // Conversion needs the "amgalbumid" entry in the album proxy's Tag.
                if (album.Tag.ContainsKey("amgalbumid")) {
                    // A null answer from the service becomes "0", so a failed conversion leaves
                    // RemoteId unset.
                    long bralevanAlbumId = long.Parse(_mv.getBralevanAlbumID((string) album.Tag["amgalbumid"]) ?? "0");
                    if (bralevanAlbumId > 0) album[Album.Field.RemoteId] = bralevanAlbumId;
                }

                long? trackId = track.ValueLong(Track.Field.RemoteId);
                long? albumId = album.ValueLong(Album.Field.RemoteId);

                // The track lookup runs only when the tags gave a track but no album, such as a
                // track id present while both the album tag and the conversion above gave nothing.
                if (trackId != null && albumId == null) {
                    BralevanServiceRef.Track trackInfo = _mv.getTrackById(trackId.Value.ToString());

                    // A missing track or empty album field leaves the album unset.
                    if (trackInfo != null && !String.IsNullOrEmpty(trackInfo.album)) album[Album.Field.RemoteId] = long.Parse(trackInfo.album);
                }
            }
            catch (Exception ex) {
                // Errors here cover a missing album proxy as well as service failures; the file
                // continues through the rest of the pipeline.
                file.Update("Problem identifying file by tags: " + ex.Message);
            }
        }
        #endregion

        #region Alternate album methods
        /// <summary>
        /// Asks the service for further album guesses for the group, passing how many it already
        /// holds and RESPONSE_BRALEVAN. It appends them to PossibleAlbums and returns how many were
        /// added, or 0 after reporting a failure. Called by IdentifyGroup and can be called again
        /// by a caller.
        /// </summary>
        public int GetMorePossibleAlbums(IdentifierGroup group) {
            PossibleAlbum[] additionalAlbums;

            try {
                // The group's current guess count is sent along with the request, so repeated
                // calls ask for guesses beyond those already held.
                additionalAlbums = _mv.getPossibleAlbums(group.TrackInfos.ToArray(), (group.PossibleAlbums.Count).ToString(), (RESPONSE_BRALEVAN).ToString());
                group.PossibleAlbums.AddRange(additionalAlbums);
            }
            catch (Exception ex) {
                group.Update("Problem getting more possible albums for group: " + ex.Message);
                // On failure the group's list is left as it was.
                return 0;
            }

            return additionalAlbums.Length;
        }

        /// <summary>
        /// Looks up an exact album by barcode and puts it at the front of PossibleAlbums, where
        /// IdentifyGroup's top-guess fallback and later matching will prefer it. Returns false for
        /// an empty barcode or no match.
        /// </summary>
        public bool InsertIntoPossibleAlbumsByBarcode(IdentifierGroup group, string barcode) {
            if (String.IsNullOrEmpty(barcode)) return false;

            // The barcode is sent as the album code.
            BralevanServiceRef.Album exactAlbum = _mv.getAlbumByAlbumCode(barcode);
            if (exactAlbum != null && !String.IsNullOrEmpty(exactAlbum.id)) {
                PossibleAlbum possibleExactAlbum = new PossibleAlbum();
                possibleExactAlbum.album = exactAlbum;
                possibleExactAlbum.album_code = barcode;
                // The id was checked non-empty above, so this parse always runs; a non-numeric id
                // would throw to the caller.
                if (!String.IsNullOrEmpty(exactAlbum.id)) possibleExactAlbum.album_id = int.Parse(exactAlbum.id);
                possibleExactAlbum.album_name = exactAlbum.full_name;
                // Index 0 is the slot that the no-Lasso fallback in IdentifyGroup reads.
                group.PossibleAlbums.Insert(0, possibleExactAlbum);
                return true;
            }

            return false;
        }
        #endregion

        #region Import
        /// <summary>
        /// Maps file paths to the loaded IdentifierFile objects, then imports them. Paths not among
        /// the loaded files are skipped silently, and the order of the list passed in is kept.
        /// </summary>
        public IList<long> DoImport(IList<string> files) {
            List<IdentifierFile> subfiles = new List<IdentifierFile>(files.Count);
            foreach (string file in files) {
                foreach (IdentifierFile tFile in _files) {
                    // String.Compare with no options is case-sensitive, so a path with different
                    // letter case does not match.
                    if (String.Compare(file, tFile.Filename) == 0) {
                        subfiles.Add(tFile);
                        break;
                    }
                }
            }

            // Delegates to the overload taking IdentifierFile objects.
            return this.DoImport(subfiles);
        }

        /// <summary>
        /// Writes each fully matched file into the track table and returns the local track ids in
        /// file order. Files missing either remote id, or holding 0 such as the vote's "no album"
        /// value, are skipped. A file whose path already has a row updates that row; otherwise a
        /// new row is created.
        /// </summary>
        public IList<long> DoImport(IList<IdentifierFile> files) {
            IList<long> imported = new List<long>();

            foreach (IdentifierFile file in files) {
                // Both ids are required; a file with only an album is not imported.
                if (file.RemoteAlbumId == null) continue;
                if (file.RemoteTrackId == null) continue;

                long remoteAlbumId = file.RemoteAlbumId.Value;
                long remoteTrackId = file.RemoteTrackId.Value;

                // Ids below 1 count as unmatched.
                if (remoteAlbumId < 1 || remoteTrackId < 1) continue;

                #region Database
                // Finds a row already bound to this file's path, which decides below whether to
                // create or update.
                Proxy<Track.Field> existingPTrack = _handler.Track.GetOne(Track.Field.FilePath, file.Filename);

                // The template is the row with this RemoteId and a null FilePath. Its fields are then
                // overwritten with the local file's properties.
                Dictionary<object, object> conditions = new Dictionary<object, object>(2);
                conditions.Add(Track.Field.FilePath, null);
                conditions.Add(Track.Field.RemoteId, remoteTrackId);
                // Expects the template row to exist; the next lines read its work and album
                // proxies.
                Proxy<Track.Field> pTrack = _handler.Track.GetOne(conditions);
                Proxy<Work.Field> pWork = pTrack.FirstSpecificProxy<Work.Field>();
                Proxy<Album.Field> pAlbum = pTrack.FirstSpecificProxy<Album.Field>();

                // Local properties from the file's tags replace the template's values before the
                // row is saved.
                pTrack[Track.Field.FilePath] = file.Filename;
                pTrack[Track.Field.Channels] = file.LocalTrack.ValueLong(Track.Field.Channels);
                pTrack[Track.Field.Composer] = file.LocalTrack.ValueString(Track.Field.Composer);
                pTrack[Track.Field.SampleRate] = file.LocalTrack.ValueLong(Track.Field.SampleRate);
                pTrack[Track.Field.Duration] = file.LocalTrack.ValueString(Track.Field.Duration);
                pTrack[Track.Field.Bitrate] = file.LocalTrack.ValueLong(Track.Field.Bitrate);

                // With no row for this path yet, a new one is created from the template.
                if (existingPTrack == null) {
                    // The Id is removed so Create assigns a new one rather than reusing the
                    // template's Id.
                    pTrack.Remove(Track.Field.Id);
                    imported.Add(_handler.Track.Create(pTrack));
                }
                else {
                    // Example: a path already stored as row 12 has the template's fields written
                    // into row 12, and 12 is added to the result.
                    long id = existingPTrack.ValueLong(Track.Field.Id).Value;
                    pTrack[Track.Field.Id] = id;

                    // Every track field except Id is written, so all of the existing row's values
                    // are replaced by the template's.
                    System.Collections.IList trackFields = _handler.Track.Fields();
                    List<Track.Field> fieldsList = new List<Track.Field>(trackFields.Count);
                    foreach (object field in trackFields) fieldsList.Add((Track.Field) field);
                    fieldsList.Remove(Track.Field.Id);
                    _handler.Track.Update(pTrack, Track.Field.Id, fieldsList.ToArray());

                    imported.Add(id);
                }
                #endregion
            }

            return imported;
        }
        #endregion

        #region Events
        /// <summary>
        /// General messages, including the worker's final Complete status.
        /// </summary>
        public event EventHandler<StatusUpdateEventArgs> StatusUpdate;
        public event EventHandler<FileStatusUpdateEventArgs> FileStatusUpdate;
        public event EventHandler<GroupStatusUpdateEventArgs> GroupStatusUpdate;

        /// <summary>
        /// Re-raises each file's status with this Identifier as sender.
        /// </summary>
        private void file_StatusUpdate(object sender, FileStatusUpdateEventArgs e) {
            if (this.FileStatusUpdate != null) FileStatusUpdate(this, e);
        }

        /// <summary>
        /// Re-raises each group's status with this Identifier as sender.
        /// </summary>
        private void group_StatusUpdate(object sender, GroupStatusUpdateEventArgs e) {
            if (this.GroupStatusUpdate != null) GroupStatusUpdate(this, e);
        }

        /// <summary>
        /// Sends nothing when no handler is attached. During Go(true), it is raised on the worker
        /// thread.
        /// </summary>
        public void Update(string status, StatusUpdateType updateType) {
            if (this.StatusUpdate != null) this.StatusUpdate(this, new StatusUpdateEventArgs(status, updateType));
        }

        /// <summary>
        /// Same as Update with StatusUpdateType.Message.
        /// </summary>
        public void Update(string status) {
            this.Update(status, StatusUpdateType.Message);
        }
        #endregion
    }
}
