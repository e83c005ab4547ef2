/*
 * Connects the local music database with a remote music service and the app's dialogs. Files are
 * imported into local track, album and work rows, and a CD is identified from the disc table or
 * through a dialog. Full album details are downloaded in one transaction, converting service
 * objects into proxies through the ResultToProxy helpers with HTML decoding and genre mapping.
 * Cover images are fetched, ratings sent, the user registered and service TrackInfo objects built.
 * DownloadAlbumImage reads the ImageUrl that AlbumResultToProxy stored, so an album must be
 * downloaded before its image can be found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bralevan.Player.Data; 
using Bralevan.Player.Data.Define;
using Bralevan.Player.Forms;

namespace Bralevan.Player
{
    /// <summary>
    /// Every member is static, and the only state held outside a call is the public static list at
    /// the end.
    /// </summary>
    public class TrackUI
    {
        #region DiscIdResult enum

        /// <summary>
        /// Outcomes of identifying a disc. DiscId itself returns OK, NoDisc or Cancel, and any
        /// value, NoMatch and NoInfo included, can also come from the identify dialog's Result.
        /// </summary>
        public enum DiscIdResult
        {
            OK,
            NoDisc,
            Cancel,
            NoMatch,
            NoInfo
        }

        #endregion
        
        #region Import to local database

        /// <summary>
        /// Wraps the single path in a one-element array, so the result holds at most one entry and
        /// is empty when the file was skipped or failed.
        /// </summary>
        public static Dictionary<long, string> Import(Data.Handler handler, string file)
        {
            return Import(handler, new string[] {file});
        }

        /// <summary>
        /// Import a list of files into the local database.
        /// </summary>
        /// <param name="handler">The handler that controls the database.</param>
        /// <param name="files">List of tracks to import.</param>
        /// <returns>Returns a dictionary of local track ids and the paths that were imported successfully. On an exception a file will not be in the returned dictionary.</returns>
        public static Dictionary<long, string> Import(Data.Handler handler, IList<string> files)
        {
            // Filled only after a track row was created, so it maps new local track ids to the
            // paths they came from.
            Dictionary<long, string> successes = new Dictionary<long, string>();
            // All files are imported inside one handler transaction rather than one per file.
            handler.InTransaction(() =>
            {
                foreach (string file in files)
                {
                    // An existing track with the same file path means the file is skipped and left
                    // out of the result. For example, with files "a.mp3" and "b.mp3" where "a.mp3"
                    // is already stored, only b.mp3's new id and path come back.
                    long? id = handler.Track.GetFieldOne<long>(Track.Field.Id, Track.Field.FilePath, file);
                    if (!id.HasValue) // Don't duplicate paths.
                    {
                        try
                        {
                            // The proxy starts with only the file path, and Audio.getTrackInfo
                            // gets it by reference. The album and work proxies read below are
                            // taken from the track after that call.
                            Proxy<Track.Field> track = handler.Track.CreateProxy();
                            track[Track.Field.FilePath] = file;
                            Audio.getTrackInfo(ref track);

                            Proxy<Album.Field> album = track.FirstSpecificProxy<Album.Field>();
                            string albumName = album.ValueString(Album.Field.Title);
                            // The query matches an album with a null remote id and the same title,
                            // so files with the same album title share one locally made album row.
                            // Downloaded albums, which carry a remote id, are not reused.
                            Dictionary<Object, object> queryDictionary = new Dictionary<Object, object>();
                            queryDictionary.Add(Album.Field.RemoteId, null);
                            queryDictionary.Add(Album.Field.Title, albumName);
                            long? albumResult = handler.Album.GetFieldOne<long>(Album.Field.Id, queryDictionary);
                            if (!albumResult.HasValue)
                            {
                                // The remote id is taken out of the proxy so no remote id from the
                                // file's data is written into the new row.
                                album.Remove(Album.Field.RemoteId);
                                albumResult = handler.Album.Create(album);
                            }

                            Proxy<Work.Field> work = track.FirstSpecificProxy<Work.Field>();
                            string workName = work.ValueString(Work.Field.Title);
                            queryDictionary = new Dictionary<object, object>();
                            queryDictionary.Add(Work.Field.RemoteId, null);
                            queryDictionary.Add(Work.Field.Title, workName);
                            // Works are matched the same way as albums: null remote id and equal
                            // title, otherwise a new work row.
                            long? workResult = handler.Work.GetFieldOne<long>(Work.Field.Id, queryDictionary);
                            if (!workResult.HasValue)
                            {
                                work.Remove(Work.Field.RemoteId);
                                workResult = handler.Work.Create(work);
                            }

                            // The track row points at the album and work found or created above
                            // and, like them, is stored without a remote id.
                            track[Track.Field.AlbumId] = albumResult;
                            track[Track.Field.WorkId] = workResult;
                            track.Remove(Track.Field.RemoteId);
                            handler.Track.Create(track);

                            // The id is read back from the proxy after Create. If it has no value,
                            // .Value throws, and the empty catch below drops the file from the
                            // result like any other failure for that file.
                            successes.Add(track.ValueLong(Track.Field.Id).Value, file);
                        }
                        catch
                        {
                        }
                    }
                }
                // The lambda returns true however many files failed, since per-file errors never
                // leave the loop.
                return true;
            });
            return successes;
        }

        #endregion

        #region Identify disc
        
        /// <summary>
        /// Look up the disc in the drive in the local database, or show the identify disc dialog to identify it.
        /// </summary>
        /// <param name="owner">The window on which to show the form.</param>
        /// <param name="handler">The data handler to use to store the disc id information.</param>
        /// <param name="engine">The lasso engine to use to talk to the server.</param>
        /// <param name="id">Disc id of the disc in the drive.</param>
        /// <returns>The outcome of the identification.</returns>
        public static DiscIdResult DiscId(IWin32Window owner, Handler handler, AMG.Lasso.Engine engine, out long id)
        {
            // Drives are tried in the order the drive list gives them. The first ready drive
            // decides the outcome unless showing its dialog throws.
            foreach (char drive in Bralevan.Player.Drive.CDDrive.GetCDDriveLetters())
            {
                if (Bralevan.Player.Drive.CDDrive.IsReady(drive))
                {
                    string discId = Bralevan.Player.Drive.CDDrive.DiscId(drive);
                    // A disc seen before is found by its computed disc id in the local disc table,
                    // and no dialog is shown.
                    IList<long?> ids = handler.Disc.GetField<long>(Disc.Field.Id, Disc.Field.FreeDbDiscId, discId);
                    if (ids != null && ids.Count > 0)
                    {
                        // When several rows share the disc id, the first one returned is used.
                        id = ids[0].Value;
                        return DiscIdResult.OK;
                    }
                    else
                    {
                        try
                        {
                            using (IdentifyDiscForm f = new IdentifyDiscForm(handler, engine, drive, discId))
                            {
                                if (f.ShowDialog(owner) == DialogResult.OK)
                                {
                                    // The id is taken from the dialog before its Result is
                                    // checked, and that Result is passed back unchanged.
                                    id = f.DiscId;
                                    if (f.Result == DiscIdResult.NoInfo)
                                    {
                                        return DiscIdResult.NoInfo;
                                    }
                                    else
                                    {
                                        return f.Result; //operation really completed
                                    }

                                }
                                else
                                {
                                    // Closing the dialog any way other than OK gives Cancel with
                                    // an id of -1.
                                    id = -1;
                                    return DiscIdResult.Cancel;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // The error is shown and the loop goes on to the next drive instead of
                            // returning.
                            MessageBox.Show(owner, e.Message);
                        }
                    }
                }
            }

            // Reached when no drive is ready, or when every ready drive without a stored disc
            // raised an error.
            id = -1;
            return DiscIdResult.NoDisc;
        }

        #endregion

        #region Other public utility


        #region Find and download album 

        /// <summary>
        /// Download the album information if it is not already present in the database.
        /// </summary>
        /// <param name="owner">Displays error messages on this window owner.</param>
        /// <param name="handler">The handle that control the access to the local music database.</param>
        /// <param name="remoteId">The id of the album to downlaod on the remote server.</param>
        /// <param name="showBusy">Tells wheather to show the please wait dialog.</param>
        /// <param name="suppressRetry">Tells whether or not to show retry.</param>
        /// <param name="bypass">Used when connecting to the MusicVault to bypass retry</param>
        /// <returns>Returns true if the album was found in the local database or has been downloaded. 
        /// Returns false if the album could not be downloaded.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if handler is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if remoteId is negative.</exception>
        public static bool DownloadAlbumInfo(IWin32Window owner, Handler handler, long remoteId, bool showBusy, bool suppressRetry, bool bypass)
        {
            // Passes no busy form, so a busy dialog appears only when showBusy is true.
            return DownloadAlbumInfo(owner, handler, remoteId, null, showBusy, suppressRetry, bypass);
        }

        public static bool DownloadAlbumInfo(IWin32Window owner, Handler handler, long remoteId, bool suppressRetry, bool bypass)
        {
            // Shorter overload that always asks for a busy dialog.
            return DownloadAlbumInfo(owner, handler, remoteId, null, true, suppressRetry, bypass);
        }

        /// <summary>
        /// Download the album information if it is not already present in the database.
        /// </summary>
        /// <param name="owner">Displays error messages on this window owner.</param>
        /// <param name="handler">The handle that control the access to the local music database.</param>
        /// <param name="remoteId">The id of the album to downlaod on the remote server.</param>
        /// <param name="showBusy">Tells wheather to show the please wait dialog.</param>
        /// <returns>Returns true if the album was found in the local database or has been downloaded. 
        /// Returns false if the album could not be downloaded.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if handler is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if remoteId is negative.</exception>
        public static bool DownloadAlbumInfo(IWin32Window owner, Handler handler, long remoteId, BusyForm busy, bool showBusy, bool suppressRetry, bool bypass)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            if (remoteId < 0)
            {
                throw new ArgumentOutOfRangeException("remoteId");
            }

            // Records whether the caller supplied the busy form, so the method disposes only one
            // it created itself.
            bool hasBusy = (busy != null);

            return handler.InTransaction(() =>
            {
                Dictionary<Object, Object> conditions = new Dictionary<Object, Object>(2);
                conditions.Add(Album.Field.RemoteId, remoteId);
                // This limits the match to albums with catalogue tracks (no file path). If such an
                // album with this remote id exists, nothing is downloaded.
                conditions.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));

                // A match means the album is already stored as catalogue tracks. The method
                // returns true at once, without a busy dialog or a service call.
                IList<Proxy<Album.Field>> albums = handler.Album.Get(conditions);
                if (albums != null && albums.Count > 0)
                {
                    return true;
                }

                // A dialog is created only when the caller gave none and asked for one. The same
                // condition in the finally block disposes it.
                if (!hasBusy && showBusy)
                {
                    busy = new BusyForm("Downloading album information...");
                    busy.Show(owner);
                }

                try
                {
                    if (busy != null)
                    {
                        busy.UpdateLabel("Getting album information...");
                    }
                    // The service object gets the handler, the busy form and the bypass flag, and
                    // is disposed when the download ends or fails.
                    using (Bralevan.Player.BralevanServiceRef.MusicVault musicService = new Bralevan.Player.BralevanServiceRef.MusicVault(handler, busy, bypass))
                    {
                        Bralevan.Player.BralevanServiceRef.AlbumComplete albumInfo = musicService.getCompleteAlbum(remoteId.ToString(), "");
                        // An album with no works or no tracks counts as a failed download, and
                        // nothing is written.
                        if (albumInfo == null || albumInfo.album == null || 
                            (albumInfo.works == null || albumInfo.works.Length == 0 || 
                             albumInfo.tracks == null || albumInfo.tracks.Length == 0))
                        {
                            return false;
                        }

                        // This lookup matches on remote id alone, so an album row that already
                        // exists is reused and no second row is created.
                        IList<long?> id = handler.Album.GetField<long>(Album.Field.Id, Album.Field.RemoteId, remoteId);
                        long localAlbumId;
                        if (id == null || id.Count == 0 || !id[0].HasValue)
                        {
                            localAlbumId = handler.Album.Create(AlbumResultToProxy(albumInfo.album));
                        }
                        else
                        {
                            localAlbumId = id[0].Value;
                        }

                        // get the works...
                        if (busy != null)
                        {
                            busy.UpdateLabel("Getting works...");
                        }
                        // Maps each remote work id to its local id, so tracks can be linked to
                        // works below.
                        Dictionary<long, long> works = new Dictionary<long, long>();
                        foreach (Bralevan.Player.BralevanServiceRef.Work w in albumInfo.works)
                        {
                            // Convert.ToInt32 throws on a non-numeric id, and on a value too large
                            // for an int. The outer catch then shows the message and returns
                            // false.
                            long remoteworkid = Convert.ToInt32(w.id);
                            IList<Proxy<Work.Field>> workresult = handler.Work.Get(Work.Field.RemoteId, remoteworkid);
                            long localWorkId;
                            Proxy<Work.Field> workInfo;
                            // A work with this remote id that already exists is reused, and it
                            // keeps its album link. Only new works are tied to this album.
                            if (workresult == null || workresult.Count == 0)
                            {
                                workInfo = WorkResultToProxy(w);
                                workInfo[Work.Field.AlbumId] = localAlbumId;
                                localWorkId = handler.Work.Create(workInfo);
                            }
                            else
                            {
                                workInfo = workresult[0];
                                localWorkId = workInfo.ValueLong(Work.Field.Id).Value;
                            }

                            // Two works with the same remote id in one response make Add throw,
                            // which ends the download with false.
                            works.Add(workInfo.ValueLong(Work.Field.RemoteId).Value, localWorkId);
                        }

                        // get the tracks...
                        if (busy != null)
                        {
                            busy.UpdateLabel("Gettings tracks...");
                        }
                        // Tracks are gathered first and created together in one call after the
                        // loop, so an error on any track means no tracks are created.
                        IList<Proxy<Track.Field>> trackList = new List<Proxy<Track.Field>>(albumInfo.tracks.Length);
                        foreach (Bralevan.Player.BralevanServiceRef.Track t in albumInfo.tracks)
                        {
                            long trackid = Convert.ToInt32(t.id);
                            Dictionary<Object, Object> check = new Dictionary<Object, Object>(2);
                            // A track is skipped when a catalogue row (no file path) with this
                            // remote id already exists, so downloading again adds only missing tracks.
                            check.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));
                            check.Add(Track.Field.RemoteId, trackid);
                            IList<Proxy<Track.Field>> list = handler.Track.Get(check);
                            if (list == null || list.Count == 0)
                            {
                                Proxy<Track.Field> trackInfo = TrackResultToProxy(t);
                                // The track's work number must be one of the album's works. For
                                // works "11" and "12" stored locally as 5 and 6, a track with work
                                // "12" gets WorkId 6. Any other number throws
                                // KeyNotFoundException, which ends the download with false.
                                trackInfo[Track.Field.WorkId] = works[Convert.ToInt64(t.work)];
                                trackInfo[Track.Field.AlbumId] = localAlbumId;
                                trackList.Add(trackInfo);
                            }
                        }
                        handler.Track.Create(trackList);
                    }
                }
                catch (Exception e)
                {
                    // The error is shown, and false rolls back what a download that stopped
                    // partway had written.
                    MessageBox.Show(owner, e.Message);
                    return false;
                }
                finally
                {
                    if (!hasBusy && showBusy)
                    {
                        busy.Dispose();
                    }
                }

                // Reached only after the album, works and missing tracks were all written.
                return true;
            });
        }

        #region MusicVault transformations

        /// <summary>
        /// Builds a track proxy without a file path, as used for catalogue tracks.
        /// </summary>
        public static Proxy<Track.Field> TrackResultToProxy(Bralevan.Player.BralevanServiceRef.Track result)
        {
            return TrackResultToProxy(result, null);
        }

        /// <summary>
        /// Fills a new, unsaved track proxy from a service track. Numeric fields are set only when
        /// their text is non-empty, and Convert.ToInt32 throws on text that is not a number.
        /// </summary>
        public static Proxy<Track.Field> TrackResultToProxy(Bralevan.Player.BralevanServiceRef.Track result, string path)
        {
            Proxy<Track.Field> trackInfo = new Track().CreateProxy();
            // Unlike works and albums, the track genre is only HTML-decoded and not passed through
            // GenreFromAmgCategory.
            trackInfo[Track.Field.Genre] = Decode(result.category);
            trackInfo[Track.Field.Title] = Decode(result.full_name);
            if (!String.IsNullOrEmpty(path))
            {
                trackInfo[Track.Field.FilePath] = path;
            }

            if (!String.IsNullOrEmpty(result.media_number))
            {
                trackInfo[Track.Field.DiscNumber] = Convert.ToInt32(result.media_number);
            }

            if (!String.IsNullOrEmpty(result.id))
            {
                trackInfo[Track.Field.RemoteId] = Convert.ToInt32(result.id);
            }

            if (!String.IsNullOrEmpty(result.length))
            {
                trackInfo[Track.Field.Length] = Convert.ToInt32(result.length);
            }
            if (!String.IsNullOrEmpty(result.track_number) && !String.IsNullOrEmpty(result.track_offset))
            {
                // The position is the track number minus the offset. For example, track_number
                // "14" with track_offset "12" gives Sequence 2. The position is set only when both
                // fields are present.
                trackInfo[Track.Field.Sequence] = Convert.ToInt32(result.track_number) - Convert.ToInt32(result.track_offset);
            }
            return trackInfo;
        }

        public static Proxy<Work.Field> WorkResultToProxy(Bralevan.Player.BralevanServiceRef.Work result)
        {
            // Text fields are always assigned, decoded from HTML entities. The id, start track and
            // track count are set only when present, and throw if not numeric.
            Proxy<Work.Field> workInfo = new Work().CreateProxy();
            if (!String.IsNullOrEmpty(result.id))
            {
                workInfo[Work.Field.RemoteId] = Convert.ToInt32(result.id);
            }
            workInfo[Work.Field.Composer] = Decode(result.composer);
            workInfo[Work.Field.ComposerShortName] = Decode(result.composer_short_name);
            workInfo[Work.Field.Conductor] = Decode(result.conductor);
            workInfo[Work.Field.Ensemble] = Decode(result.ensemble);
            // The genre is mapped from the service's category code to a display name.
            workInfo[Work.Field.Genre] = GenreFromAmgCategory(Decode(result.category));
            workInfo[Work.Field.Key] = Decode(result.key_signature);
            workInfo[Work.Field.Language] = Decode(result.language);
            workInfo[Work.Field.MasterType] = Decode(result.master_type);
            workInfo[Work.Field.Notes] = Decode(result.notes);
            workInfo[Work.Field.Opus] = Decode(result.opus);
            workInfo[Work.Field.OriginalInstrument] = Decode(result.original_instrument);
            workInfo[Work.Field.Period] = Decode(result.period);
            workInfo[Work.Field.PlaybackType] = Decode(result.playback_type);
            workInfo[Work.Field.Performer] = Decode(result.solo_performer);
            workInfo[Work.Field.RecordingEngineer] = Decode(result.engineer);
            workInfo[Work.Field.RecordingProducer] = Decode(result.producer);
            workInfo[Work.Field.RecordingDate] = Decode(result.recording_date);
            workInfo[Work.Field.RecordingVenue] = Decode(result.venue);
            workInfo[Work.Field.ShortTitle] = Decode(result.short_name);
            if (!String.IsNullOrEmpty(result.start_track))
            {
                workInfo[Work.Field.StartTrack] = Convert.ToInt32(Decode(result.start_track));
            }
            workInfo[Work.Field.Title] = Decode(result.full_name);
            if (!String.IsNullOrEmpty(result.track_count))
            {
                // TrackCount holds the number of tracks in the work.
                workInfo[Work.Field.TrackCount] = Convert.ToInt32(Decode(result.track_count));
            }
            return workInfo;
        }

        public static Proxy<Album.Field> AlbumResultToProxy(Bralevan.Player.BralevanServiceRef.Album result)
        {
            // Like the work conversion, text fields are decoded and numeric fields are skipped
            // when empty.
            Proxy<Album.Field> albumInfo = new Album().CreateProxy();
            if (!String.IsNullOrEmpty(result.id))
            {
                albumInfo[Album.Field.RemoteId] = Convert.ToInt32(result.id);
            }
            albumInfo[Album.Field.Title] = Decode(result.full_name);
            albumInfo[Album.Field.TitleShort] = Decode(result.short_name);
            albumInfo[Album.Field.Label] = Decode(result.label);
            albumInfo[Album.Field.LabelParent] = Decode(result.parent_label);
            albumInfo[Album.Field.ReleaseDate] = Decode(result.release_date);
            albumInfo[Album.Field.Barcode] = Decode(result.album_code);
            albumInfo[Album.Field.Catalogue] = Decode(result.catalogue_number);
            albumInfo[Album.Field.Artist] = Decode(result.artist);
            albumInfo[Album.Field.Genre] = GenreFromAmgCategory(Decode(result.category));
            albumInfo[Album.Field.ImageUrl] = Decode(result.album_image_url);
            albumInfo[Album.Field.ProductCopy] = Decode(result.product_copy);
            // Any non-empty value other than "0" marks a compilation. "2" gives true, and "0", ""
            // or null give false.
            albumInfo[Album.Field.IsCompilation] = (!String.IsNullOrEmpty(result.compilation_type) && result.compilation_type != "0");
            if (!String.IsNullOrEmpty(result.track_count))
            {
                albumInfo[Album.Field.TrackCount] = Convert.ToInt32(result.track_count);
            }
            if (!String.IsNullOrEmpty(result.disc_count))
            {
                albumInfo[Album.Field.DiscCount] = Convert.ToInt32(result.disc_count);
            }
            return albumInfo;
        }

        /// <summary>
        /// Maps category codes to genre names regardless of letter case, so "opera" becomes
        /// "Opera". Null or empty input, and unknown codes, come back unchanged.
        /// </summary>
        private static string GenreFromAmgCategory(string amg)
        {
            if (String.IsNullOrEmpty(amg))
            {
                return amg;
            }
            switch (amg.ToUpperInvariant())
            {
                case "AVNTG": // Avant Garde
                    // Two codes share this result: both AVNTG and ELECT map to "Contemporary".
                    return "Contemporary";
                case "BALLE": // Ballet
                    return "Ballet";
                case "BAND": // Band Music
                    return "Band Music";
                case "CHAMB": // Chamber Music
                    return "Chamber Music";
                case "CHORL": // Choral
                    return "Choral";
                case "CONC": // Concerto
                    return "Concerto";
                case "CROSS": // Crossover
                    return "Crossover";
                case "ELECT": // Electronic
                    return "Contemporary";
                case "FILM": // Film Score
                    return "Film Score";
                case "KEYB": // Keyboard
                    return "Instrumental";
                case "MISC": // Miscellaneous Others
                    return "Other";
                case "OPERA": // Opera
                    return "Opera";
                case "ORCH": // Orchestral Work
                    return "Orchestral Work";
                case "SYMP": // Symphony
                    return "Symphony";
                case "THEAT": // Stage Work
                    return "Stage Work";
                case "VOCAL": // Vocal
                    return "Vocal";
                default:
                    return amg;
            }
        }
        
        /// <summary>
        /// Turns HTML entities back into characters, so "&amp;amp;" becomes "&amp;". It is applied
        /// to every text field taken from the service.
        /// </summary>
        private static string Decode(string s)
        {
            return System.Web.HttpUtility.HtmlDecode(s);
        }

        #endregion

        #endregion

        #region DownloadAlbumImage

        /// <summary>
        /// The albumId argument is matched against the album's remote id, and the same number names
        /// the image files. Nothing happens when no such album exists or it has no image URL.
        /// </summary>
        public static void DownloadAlbumImage(Handler handler, long albumId)
        {
            Dictionary<Object, Object> conditions = new Dictionary<Object, Object>(1);
            conditions.Add(Album.Field.RemoteId, albumId);

            Proxy<Album.Field> result = handler.Album.GetOne(conditions);
            if (result != null)
            {
                string url = result.ValueString(Album.Field.ImageUrl);
                if (!String.IsNullOrEmpty(url))
                {
                    DownloadAlbumImage(albumId.ToString(), url);
                }
            }
        }

        public static void DownloadAlbumImage(string albumId, string url)
        {
            // Empty input leaves the method before any folder or network access.
            if (String.IsNullOrEmpty(albumId) || String.IsNullOrEmpty(url))
            {
                return;
            }

            string folder = Filenames.AlbumImageFolder;

            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                // The folder and id are joined with no separator added, so AlbumImageFolder must
                // end with one. Id "123" gives a file named 123Small.jpg in that folder.
                string path = folder + albumId + "Small.jpg";
                // An image already on disk is never downloaded again, so each size is fetched at
                // most once per album.
                if (!File.Exists(path))
                {
                    try
                    {
                        // The "XXX" placeholder in the URL is replaced with "75" for the small
                        // file and "200" for the large one.
                        client.DownloadFile(url.Replace("XXX", "75"), path);
                    }
                    catch (Exception e)
                    {
                        // A failed download is only written to the console, and the other size is
                        // still tried.
                        Console.WriteLine(e);
                    }
                }

                path = folder + albumId + "Large.jpg";
                if (!File.Exists(path))
                {
                    try
                    {
                        client.DownloadFile(url.Replace("XXX", "200"), path);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }

            }
        }

        #endregion

        #region Utility


        /// <summary>
        /// The work must have a remote id. Empty performance or sound ratings convert to 0.
        /// </summary>
        private static Bralevan.Player.BralevanServiceRef.Rating RatingFromWork(Proxy<Work.Field> work)
        {
            return new Bralevan.Player.BralevanServiceRef.Rating()
                       {
                           id = work.ValueLong(Work.Field.RemoteId).Value.ToString(),
                           object_type = "Work",
                           performance = Convert.ToInt32(work.ValueLong(Work.Field.RatingPerformance)),
                           sound = Convert.ToInt32(work.ValueLong(Work.Field.RatingQuality))
                       };
        }

        /// <summary>
        /// Like the work version, this requires a remote id, and empty ratings become 0.
        /// </summary>
        private static Bralevan.Player.BralevanServiceRef.Rating RatingFromTrack(Proxy<Track.Field> track)
        {
            return new Bralevan.Player.BralevanServiceRef.Rating()
            {
                id = track.ValueLong(Track.Field.RemoteId).Value.ToString(),
                object_type = "Track",
                performance = Convert.ToInt32(track.ValueLong(Track.Field.RatingPerformance)),
                sound = Convert.ToInt32(track.ValueLong(Track.Field.RatingQuality))
            };
        }

        public static void SendRatings(Handler handler)
        {
            // All rated works and tracks that the service knows (with a remote id) are sent
            // together in one call. Exceptions from the service reach the caller.
            IList<Proxy<Work.Field>> ratedWorks = handler.Work.Ratings();
            IList<Proxy<Track.Field>> ratedTracks = handler.Track.Ratings();

            // The capacity covers every rated row, but rows without a remote id are left out, so
            // the array sent can be shorter.
            List<Bralevan.Player.BralevanServiceRef.Rating> list = new List<Bralevan.Player.BralevanServiceRef.Rating>(ratedWorks.Count + ratedTracks.Count);
            foreach (Proxy<Work.Field> work in ratedWorks)
            {
                if (work.ValueLong(Work.Field.RemoteId).HasValue)
                    list.Add(RatingFromWork(work));
            }
            foreach (Proxy<Track.Field> track in ratedTracks)
            {
                if (track.ValueLong(Track.Field.RemoteId).HasValue)
                    list.Add(RatingFromTrack(track));
            }

            using (Bralevan.Player.BralevanServiceRef.MusicVault service = new Bralevan.Player.BralevanServiceRef.MusicVault(
               handler, null)) {
                service.acceptUserRatings(Utility.PlayerId(), "dummy", list.ToArray());
            }
        }

        #endregion

        /// <summary>
        /// Stores a playlist with only a name and a description. The shown code does not check for
        /// an existing playlist with the same name.
        /// </summary>
        public static void savePlaylist(Handler handler,string name,string description)
        {
            Proxy<Playlist.Field> playlist = new Playlist().CreateProxy();
            playlist[Playlist.Field.Name] = name;
            playlist[Playlist.Field.Description] = description;
            handler.Playlist.Create(playlist);
        }

        #endregion

        #region Private members used to validate user

        /// <summary>
        /// Returns true when a positive user id is stored. Otherwise it shows the registration
        /// dialog and returns whether that produced a positive id.
        /// </summary>
        internal static bool Validate(Handler handler, IWin32Window owner)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            // The stored id is reloaded first, so a registration saved elsewhere is picked up
            // without showing the dialog.
            handler.UpdateUserId();
            if (handler.UserId > 0)
            {
                return true;
            }

            using (RegisterForm login = new RegisterForm(handler))
            {
                DialogResult reg = login.ShowDialog(owner);
                if (reg == DialogResult.OK)
                {
                    int result = login.Result;
                    // The dialog's result is saved even when it is zero or negative, and the id is
                    // then reloaded from the settings.
                    handler.SaveSetting("UserId", result.ToString());
                    handler.UpdateUserId();
                    return (result > 0);
                }
                // Cancelling the dialog saves nothing and returns false.
                return false;
            }
        }


        #endregion

        #region Track info from Track

        /// <summary>
        /// Builds a service TrackInfo from a stored track and, when present, its album. Missing
        /// text becomes an empty string, and missing numbers leave their field unset.
        /// </summary>
        public static Bralevan.Player.BralevanServiceRef.TrackInfo TrackInfoFromTrack(Proxy<Track.Field> track, List<string> similarTrackNames)
        {
            Bralevan.Player.BralevanServiceRef.TrackInfo info = new Bralevan.Player.BralevanServiceRef.TrackInfo();

            // Album fields.
            Proxy<Album.Field> albumResults = track.FirstSpecificProxy<Album.Field>();
            // Album fields are filled only when the track proxy carries an album.
            if (albumResults != null)
            {
                long? id = albumResults.ValueLong(Album.Field.RemoteId);
                if (id.HasValue)
                {
                    info.album_id = id.Value.ToString();
                }
                // The album code comes from the proxy's Tag under "amgalbumid" and must be a
                // string, or the cast throws.
                if (albumResults.Tag != null && albumResults.Tag.ContainsKey("amgalbumid"))
                {
                    info.album_code = (string)albumResults.Tag["amgalbumid"];
                }
                info.album_title = albumResults.ValueString(Album.Field.Title) ?? string.Empty;
                info.album_upc = albumResults.ValueString(Album.Field.Barcode) ?? string.Empty;
                info.artist = albumResults.ValueString(Album.Field.Artist) ?? string.Empty;
                info.catalog_number = albumResults.ValueString(Album.Field.Catalogue) ?? string.Empty;
            }

            // Track fields.
            {
                long? id = track.ValueLong(Track.Field.DiscNumber);
                if (id.HasValue)
                {
                    info.disc_number = id.Value.ToString();
                }
                info.duration = track.ValueString(Track.Field.Duration) ?? string.Empty;
                // The file name is the last part of the path. For example, a path ending in
                // "\\a.flac" gives "a.flac".
                info.file_path = track.ValueString(Track.Field.FilePath) ?? string.Empty;
                // The file name is the last part of the stored path, empty with no path.
                info.filename = info.file_path.Length == 0 ? string.Empty : new FileInfo(info.file_path).Name;
                // Related tracks are sent only when a list of similar track names is given.
                if (similarTrackNames != null)
                {
                    info.related_tracks = similarTrackNames.ToArray();
                }
                info.track_isrc = track.ValueString(Track.Field.ISRC) ?? string.Empty;
                // Sequence is the stored position, which for downloaded tracks is the number minus
                // the offset.
                id = track.ValueLong(Track.Field.Sequence);
                if (id.HasValue)
                {
                    info.track_number = id.Value.ToString();
                }
                info.track_title = track.ValueString(Track.Field.Title) ?? string.Empty;
                info.year = track.ValueString(Track.Field.RecordingYear);
            }

            return info;
        }

        #endregion
        
        #region TimeoutErrorRetry utility function

        /// <summary>
        /// A parameterless call that returns T and is retried by TimeoutErrorRetry.
        /// </summary>
        public delegate T TimeoutErrorRetryDelegate<T>();

        /// <summary>
        /// Calls d up to five times and returns its first result. Only errors whose message
        /// contains "timeout", in any letter case, are retried. Any other error is rethrown at
        /// once.
        /// </summary>
        public static T TimeoutErrorRetry<T>(TimeoutErrorRetryDelegate<T> d)
        {
            // Replaced by the first timeout caught, since the loop always runs.
            Exception lastTimeout = new ApplicationException("Internal error in retry loop.");
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    return d();
                }
                catch (Exception e)
                {
                    if (e.Message.ToLowerInvariant().Contains("timeout"))
                    {
                        lastTimeout = e;
                        // Pending window messages are processed between attempts, so the UI keeps
                        // responding while calls are retried.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            // After five timeouts in a row, the last one is thrown to the caller.
            throw lastTimeout;
        }

        #endregion


        /// <summary>
        /// A single untyped list, shared by every caller in the process because it is static.
        /// </summary>
        public static System.Collections.ArrayList duplicatedTracksCollection = new System.Collections.ArrayList();
                
    }
}
