/*
 * Describes how a musical work is stored in SQLite and supplies every schema answer the generic
 * DbEditable base asks for: columns, labels, types, nullability, keys, indices, defaults and sort
 * order. Reads in GetInternal start from tracks, left-join albums and works, and fold the flat
 * track rows into one proxy per work. Each work proxy is linked both ways to a shared album proxy
 * and to its track proxies. Ratings returns only works that carry a positive rating. Deletion is
 * split into two hooks that share a list: BeforeDelete records the targeted works and removes
 * their tracks, then AfterDelete removes albums left with no works.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using Bralevan.Player.Data;

namespace Bralevan.Player.Data.Define {
    /// <summary>
    /// Every override below answers a schema question about one Field value, so the enum members
    /// act as the column identifiers passed to Db, Proxy and the base class.
    /// </summary>
    public class Work : DbEditable<Work.Field> {

        //
        // Construction.
        //

        public Work () { }

        /// <summary>
        /// The connection goes to the base and is used through _conn by Ratings, GetInternal and
        /// the delete hooks; GetInternal itself builds Track and Album with the parameterless
        /// constructor only to create proxies and pass schemas to the filter.
        /// </summary>
        public Work (SQLiteConnection conn) : base(conn) { }

        public override System.Collections.Generic.IList<IList<Field>>
        IndicesUnique () {
            // One unique index whose only column is RemoteId; each inner list is the column set of
            // one index.
            return new List<IList<Field>> (new List<Field> [] {
                new List<Work.Field> { Field.RemoteId } });
        }

        public override System.Collections.Generic.Dictionary<Field, Field>
        EditableFields() {
            // Starts from the base set of editable fields and drops three of the four short-name
            // fields, keeping ComposerShortName. Dictionary.Remove on a missing key returns false,
            // so the result is the same if the base set already lacks one.
            Dictionary<Field, Field> fields = base.EditableFields();
            fields.Remove(Field.ShortTitle);
            fields.Remove(Field.ConductorShortName);
            fields.Remove(Field.EnsembleShortName);
            fields.Remove(Field.PerformerShortName);
            return fields;
        }

        public override System.Collections.Generic.IList<IList<Field>>
        IndicesNonUnique () { 
            // A single non-unique index on AlbumId, the column the foreign key below points at
            // Album.
            return new List<IList<Field>> (new List<Field> [] {
                new List<Field> () { Field.AlbumId }});
        }

        public override System.Collections.Generic.IList<Field>
        PrimaryKey () {
            // The key is Id alone, which is also one of the columns IsNullable refuses to leave
            // null.
            return new List<Field> (
                new Field [] { Field.Id });
        }

        public override System.Collections.Generic.IDictionary
                   <System.Collections.Generic.IList<Field>, IList<object> >
        ForeignKey () {
            // Keys are lists of this table's columns and values are lists of the target table's
            // columns, held as object because they belong to another enum; the two lists pair by
            // position, here AlbumId with Album.Field.Id.
            Dictionary<IList<Field>, IList<object> > dict =
                new Dictionary<IList<Field>, IList<object> > ();
            dict.Add(new List<Field> (
                         new Field [] { Field.AlbumId }),
                     new List<object> (
                         new object [] { Album.Field.Id }));
            return dict;
        }

        public override System.Collections.Generic.IList<Field>
        DefaultSort () {
            // Sorts by composer short name, then title, with Id last so works with equal names and
            // titles still come back in a fixed order.
            return new List<Field> (
                new Field [] { Field.ComposerShortName, Field.Title, Field.Id });
        }
        
        public override IDictionary<Field, Object> DefaultValue () {
            // Gives a value to each non-nullable column except Id: both timestamps get
            // DEFAULT_STAMP and every IsEdited flag starts at 0. Keep this list in step with
            // IsNullable when adding a non-nullable field.
            Dictionary<Field, Object> d = new Dictionary<Field, Object> ();
            d.Add(Field.Created, DEFAULT_STAMP);
            d.Add(Field.Modified, DEFAULT_STAMP);
            d.Add(Field.IsEditedTitle, 0);
            d.Add(Field.IsEditedShortTitle, 0);
            d.Add(Field.IsEditedOpus, 0);
            d.Add(Field.IsEditedOriginalInstrument, 0);
            d.Add(Field.IsEditedLanguage, 0);
            d.Add(Field.IsEditedRecordingVenue, 0);
            d.Add(Field.IsEditedRecordingProducer, 0);
            d.Add(Field.IsEditedRecordingEngineer, 0);
            d.Add(Field.IsEditedRecordingDate, 0);
            d.Add(Field.IsEditedMasterType, 0);
            d.Add(Field.IsEditedArtist, 0);
            d.Add(Field.IsEditedComposer, 0);
            d.Add(Field.IsEditedConductor, 0);
            d.Add(Field.IsEditedConductorShortName, 0);
            d.Add(Field.IsEditedEnsemble, 0);
            d.Add(Field.IsEditedEnsembleShortName, 0);
            d.Add(Field.IsEditedPerformer, 0);
            d.Add(Field.IsEditedPerformerShortName, 0);
            d.Add(Field.IsEditedPlaybackType, 0);
            d.Add(Field.IsEditedKey, 0);
            d.Add(Field.IsEditedPeriod, 0);
            d.Add(Field.IsEditedYearComposed, 0);
            d.Add(Field.IsEditedGenre, 0);
            return d;
        }

        //
        // Field information
        //

        public enum Field : byte {
            /// <summary>
            /// Values are implicit and start at 0, so the 57 members run from 0 to 56 and fit the
            /// byte base type; inserting a member renumbers every member after it.
            /// </summary>
            Id,
            RemoteId,
            AlbumId,
            Title,
            ShortTitle,
            Opus,
            OriginalInstrument,
            Language,
            RecordingVenue,
            RecordingProducer,
            RecordingEngineer,
            RecordingDate,
            MasterType,
            Artist,
            Composer,
            ComposerShortName,
            Conductor,
            ConductorShortName,
            Ensemble,
            EnsembleShortName,
            Performer,
            PerformerShortName,
            PlaybackType,
            Key,
            Period,
            YearComposed,
            Genre,
            Notes,
            TrackCount,
            StartTrack,
            RatingPerformance,
            RatingQuality,
            Created,
            Modified,
            /// <summary>
            /// Boolean flags, one per descriptive field; there is none for ComposerShortName,
            /// Notes, the counts or the ratings.
            /// </summary>
            IsEditedTitle,
            IsEditedShortTitle,
            IsEditedOpus,
            IsEditedOriginalInstrument,
            IsEditedLanguage,
            IsEditedRecordingVenue,
            IsEditedRecordingProducer,
            IsEditedRecordingEngineer,
            IsEditedRecordingDate,
            IsEditedMasterType,
            IsEditedArtist,
            IsEditedComposer,
            IsEditedConductor,
            IsEditedConductorShortName,
            IsEditedEnsemble,
            IsEditedEnsembleShortName,
            IsEditedPerformer,
            IsEditedPerformerShortName,
            IsEditedPlaybackType,
            IsEditedKey,
            IsEditedPeriod,
            IsEditedYearComposed,
            IsEditedGenre
        };
        
        /// <summary>
        /// Only Id, Created, Modified and the IsEdited flags are non-null; everything else may be
        /// null, including RemoteId and AlbumId, which is why AfterDelete skips works whose AlbumId
        /// is null.
        /// </summary>
        public override bool IsNullable (Field e) {
            switch (e) {
            case Field.Id:
            case Field.Created:
            case Field.Modified:
            case Field.IsEditedTitle:
            case Field.IsEditedShortTitle:
            case Field.IsEditedOpus:
            case Field.IsEditedOriginalInstrument:
            case Field.IsEditedLanguage:
            case Field.IsEditedRecordingVenue:
            case Field.IsEditedRecordingProducer:
            case Field.IsEditedRecordingEngineer:
            case Field.IsEditedRecordingDate:
            case Field.IsEditedMasterType:
            case Field.IsEditedArtist:
            case Field.IsEditedComposer:
            case Field.IsEditedConductor:
            case Field.IsEditedConductorShortName:
            case Field.IsEditedEnsemble:
            case Field.IsEditedEnsembleShortName:
            case Field.IsEditedPerformer:
            case Field.IsEditedPerformerShortName:
            case Field.IsEditedPlaybackType:
            case Field.IsEditedKey:
            case Field.IsEditedPeriod:
            case Field.IsEditedYearComposed:
            case Field.IsEditedGenre:
                return false;
            default:
                return true;
            }
        }


        //
        // Field queries.
        //

        public override string Label (Field e) {
            // Every enum member has a case, so the default branch is reached only by a value
            // outside the enum, such as a cast byte.
            switch (e) {
            case Field.Id:
                return "Id";
            case Field.RemoteId:
                return "Remote Id";
            case Field.AlbumId:
                return "Album Id";
            case Field.Title:
                return "Title";
            case Field.ShortTitle:
                return "Short title";
            case Field.Opus:
                return "Opus";
            case Field.OriginalInstrument:
                return "Original instrument";
            case Field.Language:
                return "Language";
            case Field.RecordingVenue:
                return "Recording venue";
            case Field.RecordingProducer:
                return "Recording producer";
            case Field.RecordingEngineer:
                return "Recording engineer";
            case Field.RecordingDate:
                return "Recording date";
            case Field.MasterType:
                return "Master type";
            case Field.Artist:
                return "Artist";
            case Field.Composer:
                return "Composer";
            case Field.ComposerShortName:
                return "Composer short name";
            case Field.Conductor:
                return "Conductor";
            case Field.ConductorShortName:
                return "Conductor short name";
            case Field.Ensemble:
                return "Ensemble";
            case Field.EnsembleShortName:
                return "Ensemble short name";
            case Field.Performer:
                return "Performer";
            case Field.PerformerShortName:
                return "Performer short name";
            case Field.PlaybackType:
                return "Playback type";
            case Field.Key:
                return "Key signature";
            case Field.Period:
                return "Period";
            case Field.YearComposed:
                return "Composition year";
            case Field.Genre:
                return "Genre";
            case Field.Notes:
                return "Notes";
            case Field.TrackCount:
                return "Track count";
            case Field.StartTrack:
                return "Start track";
            case Field.RatingPerformance:
                return "Performance rating";
            case Field.RatingQuality:
                return "Quality rating";
            case Field.Created:
                return "Record creation date";
            case Field.Modified:
                return "Last modified date";
            case Field.IsEditedTitle:
                return "Locally edited title?";
            case Field.IsEditedShortTitle:
                return "Locally edited short title?";
            case Field.IsEditedOpus:
                return "Locally edited opus?";
            case Field.IsEditedOriginalInstrument:
                return "Locally edited original instrument?";
            case Field.IsEditedLanguage:
                return "Locally edited language?";
            case Field.IsEditedRecordingVenue:
                return "Locally edited recording venue?";
            case Field.IsEditedRecordingProducer:
                return "Locally edited recording producer?";
            case Field.IsEditedRecordingEngineer:
                return "Locally edited recording engineer?";
            case Field.IsEditedRecordingDate:
                return "Locally edited recording date?";
            case Field.IsEditedMasterType:
                return "Locally edited master type?";
            case Field.IsEditedArtist:
                return "Locally edited artist?";
            case Field.IsEditedComposer:
                return "Locally edited composer?";
            case Field.IsEditedConductor:
                return "Locally edited conductor?";
            case Field.IsEditedConductorShortName:
                return "Locally edited conductor short name?";
            case Field.IsEditedEnsemble:
                return "Locally edited ensemble?";
            case Field.IsEditedEnsembleShortName:
                return "Locally edited ensemble short name?";
            case Field.IsEditedPerformer:
                return "Locally edited performer?";
            case Field.IsEditedPerformerShortName:
                return "Locally edited performer short name?";
            case Field.IsEditedPlaybackType:
                return "Locally edited playback type?";
            case Field.IsEditedKey:
                return "Locally edited key signature?";
            case Field.IsEditedPeriod:
                return "Locally edited period?";
            case Field.IsEditedYearComposed:
                return "Locally edited composition year?";
            case Field.IsEditedGenre:
                return "Locally edited genre?";
            default:
                throw new NotImplementedException (ERROR_NOTYPE);
            }
        }
        
        public override DataType Type (Field e) {
            // RecordingDate, YearComposed and both timestamps are stored as Text rather than
            // numbers. Ids, counts and ratings are Integer, and every IsEdited flag is Boolean.
            switch (e) {
            case Field.Id:
            case Field.RemoteId:
            case Field.AlbumId:
                return DataType.Integer;
            case Field.Title:
            case Field.ShortTitle:
            case Field.Opus:
            case Field.OriginalInstrument:
            case Field.Language:
            case Field.RecordingVenue:
            case Field.RecordingProducer:
            case Field.RecordingEngineer:
            case Field.RecordingDate:
            case Field.MasterType:
            case Field.Artist:
            case Field.Composer:
            case Field.ComposerShortName:
            case Field.Conductor:
            case Field.ConductorShortName:
            case Field.Ensemble:
            case Field.EnsembleShortName:
            case Field.Performer:
            case Field.PerformerShortName:
            case Field.PlaybackType:
            case Field.Key:
            case Field.Period:
            case Field.YearComposed:
            case Field.Genre:
            case Field.Notes:
                return DataType.Text;
            case Field.TrackCount:
            case Field.StartTrack:
            case Field.RatingPerformance:
            case Field.RatingQuality:
                return DataType.Integer;
            case Field.Created:
            case Field.Modified:
                return DataType.Text;
            case Field.IsEditedTitle:
            case Field.IsEditedShortTitle:
            case Field.IsEditedOpus:
            case Field.IsEditedOriginalInstrument:
            case Field.IsEditedLanguage:
            case Field.IsEditedRecordingVenue:
            case Field.IsEditedRecordingProducer:
            case Field.IsEditedRecordingEngineer:
            case Field.IsEditedRecordingDate:
            case Field.IsEditedMasterType:
            case Field.IsEditedArtist:
            case Field.IsEditedComposer:
            case Field.IsEditedConductor:
            case Field.IsEditedConductorShortName:
            case Field.IsEditedEnsemble:
            case Field.IsEditedEnsembleShortName:
            case Field.IsEditedPerformer:
            case Field.IsEditedPerformerShortName:
            case Field.IsEditedPlaybackType:
            case Field.IsEditedKey:
            case Field.IsEditedPeriod:
            case Field.IsEditedYearComposed:
            case Field.IsEditedGenre:
                return DataType.Boolean;
            default:
                throw new NotImplementedException (ERROR_NOTYPE);
            }
        }

        /// <summary>
        /// Returns RemoteId and both ratings for works rated on at least one scale, without the
        /// joined album and track proxies that GetInternal attaches.
        /// </summary>
        public IList<Proxy<Field>> Ratings () {
            using (SQLiteCommand command = _conn.CreateCommand ()) {
                StringBuilder query = new StringBuilder ("SELECT " +
                    Db.Select (Field.RemoteId, Field.RatingPerformance,
                               Field.RatingQuality));
                query.Append (From());
                query.Append ("WHERE ");
                // In SQL a comparison with NULL is not true, so a work with a null or 0 rating on
                // one scale is still returned when the other is positive: performance 0 and
                // quality 3 is included, both null is not.
                query.Append (Db.Alias (Field.RatingPerformance) + ">0 OR ");
                query.Append (Db.Alias (Field.RatingQuality) + ">0 ");
                command.CommandText = query.ToString ();

                using (SQLiteDataReader reader = command.ExecuteReader ()) {
                    List<Proxy<Field>> proxies = new List<Proxy<Field>> ();
                    // The descriptor is built once from the reader and reused for every row; with
                    // no rows the method returns an empty list, never null.
                    if (reader.HasRows) {
                        IDictionary<string, IList<int>> desc =
                            Proxy.Descriptor (reader);
                        while (reader.Read ()) {
                            Proxy<Field> result = CreateProxy ();
                            result.Populate (reader, desc);
                            proxies.Add (result);
                        }
                    }
                    return proxies;
                }
            }
        }

        protected override IList<Proxy<Field>>
        GetInternal (string search, IDictionary<object,object> filter,
                     string order, bool one) {
            using (SQLiteCommand command = _conn.CreateCommand ()) {
                // Selects every column of track, work and album in one row, so each row carries a
                // full copy of its work and album.
                StringBuilder query = 
                    new StringBuilder ("SELECT " + Db.Select (
                                       Db.SelectAll<Track.Field>(),
                                       Db.SelectAll<Field>(),
                                       Db.SelectAll<Album.Field>()));
                // The query starts from tracks, so a work with no tracks yields no row and is
                // never returned here.
                query.Append (Db.From<Track.Field> ());
                query.Append (Db.Join<Track.Field,Album.Field> (JoinType.Left,
                        Track.Field.AlbumId, Album.Field.Id));
                query.Append (Db.Join<Track.Field,Work.Field> (JoinType.Left,
                        Track.Field.WorkId, Work.Field.Id));
                
                // Receives the schema objects for the three joined tables (this work, a Track and
                // an Album), adding its conditions to both the command and the query text.
                Db.ApplyFilter (command, query, filter, search, this,
                                        new Track(), new Album());

                // The order text is appended as given, so it must carry its own ORDER BY; disc
                // number and sequence are then added as further keys so tracks within a work come
                // back in playing order. Without an order string no ordering is requested at all.
                if (!String.IsNullOrEmpty (order)) {
                    query.Append (order);
                    query.Append (", " + Db.Alias (Track.Field.DiscNumber) +
                                  ", " + Db.Alias (Track.Field.Sequence));
                }
                // No LIMIT for "one": it would limit rows, not works, and cut the work's tracks;
                // the caller takes the first work.
                command.CommandText = query.ToString ();

                using (SQLiteDataReader reader = command.ExecuteReader ()) {
                    List<Proxy<Field>> list = new List<Proxy<Field>> ();
                    if (reader.HasRows) {
                        var descriptor = Proxy.Descriptor (reader);

                        // The two dictionaries make each work and each album appear once, however
                        // many track rows repeat them.
                        var works = new Dictionary<Int64,Proxy<Field>> ();
                        var albums = new Dictionary<Int64,Proxy<Album.Field>>();
                        while (reader.Read ()) {
                            // Example with rows (work 7, album 3, track a), (7, 3, b), (8, 3, c):
                            // the first row creates work 7 and album 3 and links them; the second
                            // finds work 7, reuses its album and only adds track b; the third
                            // creates work 8 but finds album 3 in albums, so that album ends up
                            // linked to both works.
                            long workId = (long) reader[Db.Alias (Field.Id)];
                            Proxy<Field> work;
                            Proxy<Album.Field> album;

                            // the SQL query returns work details/track rows
                            // where the same work details are returned for
                            // each track. Iterate over them and create
                            // nested structures.

                            if (works.ContainsKey (workId)) {
                                work = works[workId];
                                // An existing work was linked to its album when it was first seen,
                                // so the album is taken from the work's own proxies instead of
                                // being looked up again.
                                album = work.FirstSpecificProxy<Album.Field> ();
                            } else {
                                work = CreateProxy ();
                                work.Populate (reader, descriptor);
                                long albumId =
                                    (long) reader[Db.Alias (Album.Field.Id)];
                                if (albums.ContainsKey (albumId)) {
                                    album = albums[albumId];
                                } else {
                                    album = new Album ().CreateProxy ();
                                    album.Populate (reader, descriptor);
                                    albums.Add (albumId, album);
                                }
                                // The link is two-way: the album lists its works and the work
                                // lists its album before any of its tracks.
                                album.Proxies.Add (work);
                                work.Proxies.Add (album);
                                works.Add (workId, work);
                            }
                            
                            Proxy<Track.Field> track =
                                new Track ().CreateProxy ();
                            track.Populate (reader, descriptor);
                            // Each track points at its work and album, and the work gains the
                            // track in row order, so work.Proxies holds the album first and then
                            // the tracks in the order the query returned them.
                            track.Proxies.Add (work);
                            track.Proxies.Add (album);
                            work.Proxies.Add (track);
                        }
                        // The one flag is not applied here; every distinct work found is returned.
                        list.AddRange (works.Values);
                    }
                    return list;
                }
            }
        }
                
        protected override List<Proxy> BeforeDelete (SQLiteCommand command,
            IDictionary<object,object> filter, SQLiteTransaction t) {
            // Loads only Id and AlbumId of the works the filter selects; the list is both used
            // here and handed to AfterDelete as fromBefore.
            var works = GetFields (new Field [] { Field.Id, Field.AlbumId },
                                   filter, true, null);
            if (works.Count > 0) {
                var ids = Proxy<Field>.ExtractProxyField<long> (works,
                                                                Field.Id);
                // Tracks are deleted by WorkId inside the same transaction before the works
                // themselves go, so no track is left referring to a deleted work id; an empty id
                // list skips the call.
                if (ids.Count > 0) {
                    new Track (_conn).Delete (Track.Field.WorkId, ids, t);
                }
            }
            // Converted to the non-generic Proxy type the hook signature requires; AfterDelete
            // converts it back with ToGeneric.
            return works.ConvertAll<Proxy> (Proxy.FromGeneric<Field>);
        }

        protected override void AfterDelete (SQLiteCommand command,
            IDictionary<object, object> filter, SQLiteTransaction t,
            List<Proxy> fromBefore) {
            // Works with a null AlbumId are dropped before extraction, so only real album ids are
            // checked; two deleted works from the same album give that id twice.
            var albumIds = Proxy<Field>.ExtractProxyField<long>
                (fromBefore.ConvertAll<Proxy<Field>> (
                 Proxy.ToGeneric<Field>).FindAll (w => w[Field.AlbumId] != null), Field.AlbumId);
            if (albumIds.Count > 0) {
                // Example: works 7 (album 3) and 9 (album 5) are deleted while work 8 still
                // belongs to album 3; the reload returns album 3 with proxies and not album 5,
                // leaving albumsWithNoWorks as [5].
                var albums = new Album (_conn).Get (Album.Field.Id, albumIds);
                // Starts as a copy of every candidate id and loses the ones shown to still have
                // works; RemoveAll drops every duplicate of a kept id at once.
                List<long> albumsWithNoWorks = new List<long> (albumIds);
                foreach (var album in albums) {
                    // The reload starts from tracks, so only albums that still have works come
                    // back; they are kept and every other album is deleted.
                    if (album.Proxies.Count != 0) {
                        albumsWithNoWorks.RemoveAll (id => id == (long) album[Album.Field.Id]);
                    }
                }
                if (albumsWithNoWorks.Count > 0) {
                    // Runs in the caller's transaction t, together with the track and work
                    // deletions.
                    new Album (_conn).Delete (Album.Field.Id, albumsWithNoWorks, t);
                }
            }
        }

        //
        // Validation
        //

        public override bool Validate (Field e, Object value) {
            // Accepts any value for any field, so this method makes no per-field check.
            return true;
        }
    }
}
