/*
 * Integration tests for the library database, each starting from Library.Fresh and checking
 * results through Handler and, where needed, through a raw SQLite connection. They cover creating,
 * reopening, upgrading, restoring and purging the database file, querying by search, filter
 * criteria and field values, and cascading deletes across playlists, albums, works and tracks.
 * They also cover settings and Config values. Tests depend on running one at a time, because they
 * all share the one working folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Xunit;

namespace Bralevan.Player.Tests
{
    /// <summary>
    /// Each test builds its own data, and none relies on rows another test left behind.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Path of the live database file, used when a test needs to rewrite, corrupt or check it
        /// from outside Handler.
        /// </summary>
        private static string Db { get { return Filenames.WorkingFolder + Filenames.dbFilename; } }

        /// <summary>
        /// Opens a separate connection on each call and returns the first column of the first row,
        /// so it sees only what Handler has already committed to disk.
        /// </summary>
        private static object Scalar(string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Db))
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void NewLibraryHasSchemaAndGenresAndReopens()
        {
            var handler = Library.Fresh();
            // A fresh library already holds 17 seeded genres, and the version setting is written
            // at creation.
            Assert.Equal(17, handler.Genre.Get().Count);
            Assert.Equal(Handler.SCHEMA_CURRENT, handler.GetSetting("version"));
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");

            // A second Handler on the same folder must open the existing file rather than re-seed
            // it: the genre count stays 17 and the album is still there.
            var reopened = new Handler();
            Assert.Equal(17, reopened.Genre.Get().Count);
            Assert.Single(reopened.Album.Get());
            Assert.True(File.Exists(Filenames.WorkingFolder + Filenames.dbFilenameBackup));
        }

        [Fact]
        public void OlderLibraryIsUpgradedKeepingItsRows()
        {
            var handler = Library.Fresh();
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
            // Shape the library as version 2008.11.18 left it: a track table without StoreUrl.
            using (var conn = new SQLiteConnection("Data Source=" + Db))
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    // Copies the rows aside first so the track table can be rebuilt with a
                    // different column set without losing them.
                    command.CommandText = "create temp table t as select * from track; drop table track;";
                    command.ExecuteNonQuery();
                    command.CommandText = Bralevan.Player.Data.Define.Db.NewTrack().Define(new List<object> { Track.Field.StoreUrl });
                    command.ExecuteNonQuery();
                    // The column list is taken from the Track.Field names minus StoreUrl, so the
                    // test relies on those names matching the table's column names.
                    command.CommandText = "insert into track select " + string.Join(", ", Enum.GetNames(typeof(Track.Field)).Where(n => n != "StoreUrl")) + " from t; drop table t;";
                    command.ExecuteNonQuery();
                    command.CommandText = "update setting set value='" + Handler.SCHEMA_20081118 + "' where name='version'";
                    command.ExecuteNonQuery();
                }
            }

            // Opening a Handler on the downgraded file is what triggers the upgrade to
            // SCHEMA_CURRENT.
            var upgraded = new Handler();
            Assert.Equal(Handler.SCHEMA_CURRENT, upgraded.GetSetting("version"));
            var tracks = upgraded.Track.Get(Track.Field.Sequence);
            Assert.Equal(new[] { "Aria", "Variatio 1" }, tracks.Select(t => t.ValueString(Track.Field.Title)));
            Assert.Equal(5L, tracks[0].ValueLong(Track.Field.Length));
            // The upgrade keeps each row's old values and leaves the new StoreUrl column null.
            Assert.Null(tracks[0].ValueString(Track.Field.StoreUrl));
        }

        [Fact]
        public void AlbumsAndWorksAreFoundBySearchFilterAndSort()
        {
            var handler = Library.Fresh();
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
            Library.AddAlbum(handler, "Eroica", "Symphony No. 3", "Orchestral", "Classical", "Allegro con brio");

            var all = handler.Album.Get(Album.Field.Title);
            Assert.Equal(new[] { "Eroica", "Goldberg" }, all.Select(a => a.ValueString(Album.Field.Title)));
            // A flag stored as null reads as true.
            Assert.True(all[0].ValueBool(Album.Field.IsCompilation));
            // An album comes back with all its tracks, also through GetOne.
            Assert.Equal(2, handler.Album.GetOne(Album.Field.Title, "Goldberg").SpecificProxies<Track.Field>().Count);
            Assert.Equal(2, handler.Work.GetOne(Work.Field.Title, "Goldberg Variations").SpecificProxies<Track.Field>().Count);

            // "Variatio" is a track title, not an album title, so this search matches an album
            // through its tracks.
            Assert.Equal("Goldberg", handler.Album.Get("Variatio", new FilterCriteria()).Single().ValueString(Album.Field.Title));
            // Both criteria must match the same work: Orchestral with Classical finds the
            // symphony, Orchestral with Baroque finds nothing.
            var works = handler.Work.Get(new FilterCriteria { Category = "Orchestral", Period = "Classical" });
            Assert.Equal("Symphony No. 3", works.Single().ValueString(Work.Field.Title));
            Assert.Empty(handler.Work.Get(new FilterCriteria { Category = "Orchestral", Period = "Baroque" }));
            // The untyped select names each column and then its alias.
            Assert.Equal("Eroica", Scalar("select " + Bralevan.Player.Data.Define.Db.Select("Album", false, "Title") + "from Album order by Album_Title"));
        }

        [Fact]
        public void FilterValuesSelectByKind()
        {
            var handler = Library.Fresh();
            long goldberg = Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
            long eroica = Library.AddAlbum(handler, "Eroica", "Symphony No. 3", "Orchestral", "Classical", "Allegro con brio");
            Func<object, object, IList<string>> titles = (key, value) =>
                handler.Album.Get(new Dictionary<object, object> { { key, value } }).Select(a => a.ValueString(Album.Field.Title)).ToList();

            // A list of ids filters to just those ids.
            Assert.Equal(new[] { "Goldberg" }, titles(Album.Field.Id, new List<long> { goldberg }));
            // A negative first id turns the list into NOT IN.
            Assert.Equal(new[] { "Eroica" }, titles(Album.Field.Id, new List<long> { -goldberg }));
            Assert.Equal(2, titles(Album.Field.Id, handler.Album.GetField<long>(Album.Field.Id)).Count);
            // No album was given a barcode, so the not-null test matches none while the is-null
            // test and a plain null value match both.
            Assert.Empty(titles(Album.Field.Barcode, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not)));
            Assert.Equal(2, titles(Album.Field.Barcode, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None)).Count);
            Assert.Equal(2, titles(Album.Field.Barcode, null).Count);
            Assert.Equal(new[] { "Eroica" }, titles(Album.Field.Title, "Eroica"));
        }

        [Fact]
        public void PlaylistIsCreatedWithItemsAndDeletedWithThem()
        {
            var handler = Library.Fresh();
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
            var trackIds = handler.Track.GetField<long>(Track.Field.Id);

            var playlist = handler.Playlist.CreateProxy();
            playlist[Playlist.Field.Name] = "Evening";
            var item = handler.PlaylistItem.CreateProxy();
            // This item has no PlaylistId; creating the playlist inside the transaction is what
            // ties it to the new id.
            item[PlaylistItem.Field.TrackId] = trackIds[0];
            item[PlaylistItem.Field.Sequence] = 1L;
            playlist.Proxies.Add(item);
            long id = 0;
            Assert.True(handler.InTransaction(() => { id = handler.Playlist.Create(playlist); return true; }));

            // A second item created on its own with an explicit PlaylistId must also show up when
            // the playlist is read back.
            var added = handler.PlaylistItem.CreateProxy();
            added[PlaylistItem.Field.PlaylistId] = id;
            added[PlaylistItem.Field.TrackId] = trackIds[1];
            added[PlaylistItem.Field.Sequence] = 2L;
            handler.PlaylistItem.Create(added);

            var read = handler.Playlist.GetOne(Playlist.Field.Id, id);
            Assert.Equal("Evening", read.ValueString(Playlist.Field.Name));
            Assert.Equal(2, read.SpecificProxies<PlaylistItem.Field>().Count);

            handler.Playlist.Delete(Playlist.Field.Id, id);
            Assert.Empty(handler.Playlist.Get());
            // Deleting the playlist removes its items too.
            Assert.Equal(0L, handler.PlaylistItem.Count());
        }

        [Fact]
        public void DeletingTracksWorksAndAlbumsTakesWhatIsLeftEmpty()
        {
            var handler = Library.Fresh();
            long goldberg = Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
            Library.AddAlbum(handler, "Eroica", "Symphony No. 3", "Orchestral", "Classical", "Allegro con brio");

            handler.Track.Delete(Track.Field.Title, "Aria");
            // Removing one of two tracks keeps the work, because it still has a track.
            Assert.Single(handler.Work.Get(Work.Field.AlbumId, goldberg));
            handler.Track.Delete(Track.Field.Title, "Variatio 1");
            // The emptied work and album go with their last track.
            Assert.Equal(1L, handler.Work.Count());
            Assert.Equal(1L, handler.Album.Count());

            var eroicaWork = handler.Work.GetField<long>(Work.Field.Id);
            // Deleting the only remaining work takes its album and track with it.
            handler.Work.Delete(Work.Field.Id, eroicaWork[0].Value);
            Assert.Equal(0L, handler.Album.Count());
            Assert.Equal(0L, handler.Track.Count());

            long again = Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
            // Deleting an album removes its work and tracks as well.
            handler.Album.Delete(Album.Field.Id, again);
            Assert.Equal(0L, handler.Work.Count());
            Assert.Equal(0L, handler.Track.Count());
            Assert.Empty(handler.Album.Get());
        }

        [Fact]
        public void SettingsAndUserIdAreSavedAndRead()
        {
            var handler = Library.Fresh();
            // No user id is saved yet, so UpdateUserId reads 0.
            handler.UpdateUserId();
            Assert.Equal(0, handler.UserId);
            handler.SaveSetting(Handler.SETTING_USERID, "1001");
            // Saving the same setting again replaces the value rather than adding a row.
            handler.SaveSetting(Handler.SETTING_USERID, "1002");
            handler.UpdateUserId();
            Assert.Equal(1002, handler.UserId);
            // A new Handler reads the value from the file, which shows the save was committed.
            Assert.Equal("1002", new Handler().GetSetting(Handler.SETTING_USERID));
            // Settings have no Id; they sort on their name.
            var settings = new List<Proxy<Setting.Field>>(handler.Setting.Get(Setting.Field.Value));
            settings.Sort();
            // Only the user id and version settings exist in a fresh library.
            Assert.Equal(new[] { Handler.SETTING_USERID, "version" }, settings.Select(s => s.ValueString(Setting.Field.Name)));
        }

        [Fact]
        public void FailedCreateLeavesLaterChangesCommitted()
        {
            var handler = Library.Fresh();
            var album = handler.Album.CreateProxy();
            album[Album.Field.Title] = "Goldberg";
            // RemoteId is the column that must be unique, so saving the same proxy a second time
            // fails.
            album[Album.Field.RemoteId] = 7L;
            handler.Album.Create(album);
            // The same catalogue album stored twice breaks the unique remote id.
            Assert.ThrowsAny<SQLiteException>(() => handler.Album.Create(album));
            // This write must still commit after the failed create, showing the failure left no
            // open transaction behind.
            handler.SaveSetting(Handler.SETTING_USERID, "1001");
            Assert.Equal("1001", Scalar("select value from setting where name='" + Handler.SETTING_USERID + "'"));
        }

        [Fact]
        public void CorruptLibraryIsRestoredFromTheLastGoodCopy()
        {
            var handler = Library.Fresh();
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
            // This reopen makes the backup copy that still holds the Goldberg album; without it
            // there would be no good copy to restore.
            new Handler();
            // Overwriting the file with text makes it unreadable as SQLite, so the next Handler
            // has to fall back to the backup.
            File.WriteAllText(Db, "not a library");
            Assert.Single(new Handler().Album.Get());
        }

        [Fact]
        public void ConfigValueSetIsTheValueRead()
        {
            Config.DefaultView = View.Work;
            Config.DefaultTab = Tab.Collection;
            Config.RipFormat = "flac";
            Config.SendRatings = true;
            Assert.Equal(View.Work, Config.DefaultView);
            Assert.Equal(Tab.Collection, Config.DefaultTab);
            Assert.Equal("flac", Config.RipFormat);
            Assert.True(Config.SendRatings);
            // Each setter is read back at once; the last two writes leave DefaultView as Album and
            // SendRatings false for later tests.
            Config.DefaultView = View.Album;
            Assert.Equal(View.Album, Config.DefaultView);
            Config.SendRatings = false;
        }

        [Fact]
        public void PurgedLibraryStartsEmpty()
        {
            var handler = Library.Fresh();
            Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
            // Purging deletes the database file itself, not just its rows.
            handler.CloseAndPurge();
            Assert.False(File.Exists(Db));
            var fresh = new Handler();
            Assert.Empty(fresh.Album.Get());
            // The next Handler builds a new library with the seeded genres and no albums.
            Assert.Equal(17, fresh.Genre.Get().Count);
        }
    }
}
