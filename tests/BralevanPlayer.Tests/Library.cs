/*
 * Test helpers that give each test an empty library and fill it with known albums. The static
 * constructor points the XDG data, config and music variables into a per-run temporary folder
 * before any helper runs. Fresh deletes the working folder and opens a new Handler on it, and
 * AddAlbum writes an album, one work and its tracks in a single transaction. Because every test
 * shares that one folder and those variables, the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bralevan.Player.Tests
{
    /// <summary>A library in a fresh application-data folder of its own, as on a first start.</summary>
    public static class Library
    {
        /// <summary>
        /// A random N-format GUID in the name keeps two test runs from sharing or deleting each
        /// other's files.
        /// </summary>
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "bralevan-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Home's initializer runs before this body, and the whole constructor runs before the
        /// first use of any Library member, so Fresh never builds a Handler before these variables
        /// are set.
        /// </summary>
        static Library()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
            Environment.SetEnvironmentVariable("XDG_MUSIC_DIR", Path.Combine(Home, "music"));
        }

        /// <summary>
        /// Removing the folder recursively means the Handler starts with no database or backup file
        /// left over from an earlier test.
        /// </summary>
        public static Handler Fresh()
        {
            if (Directory.Exists(Filenames.WorkingFolder))
                Directory.Delete(Filenames.WorkingFolder, true);
            return new Handler();
        }

        /// <summary>Adds an album with one work of the given tracks, as import does.</summary>
        public static long AddAlbum(Handler handler, string album, string work, string category, string period, params string[] tracks)
        {
            long albumId = 0;
            // The lambda always returns true, so the assert fails only when InTransaction itself
            // reports failure.
            Assert.True(handler.InTransaction(() =>
            {
                var a = handler.Album.CreateProxy();
                a[Album.Field.Title] = album;
                a[Album.Field.Artist] = "Bralevan Ensemble";
                albumId = handler.Album.Create(a);
                var w = handler.Work.CreateProxy();
                w[Work.Field.AlbumId] = albumId;
                w[Work.Field.Title] = work;
                w[Work.Field.Composer] = "Johann Sebastian Bach";
                w[Work.Field.Genre] = category;
                w[Work.Field.Period] = period;
                long workId = handler.Work.Create(w);
                // Tracks are numbered from 1 in argument order, so "Aria", "Variatio 1" get
                // sequences 1 and 2, all on disc 1 with length 5.
                for (int i = 0; i < tracks.Length; i++)
                {
                    var t = handler.Track.CreateProxy();
                    t[Track.Field.AlbumId] = albumId;
                    t[Track.Field.WorkId] = workId;
                    t[Track.Field.Title] = tracks[i];
                    t[Track.Field.Sequence] = (long)(i + 1);
                    t[Track.Field.DiscNumber] = 1L;
                    t[Track.Field.Length] = 5L;
                    t[Track.Field.FilePath] = "/music/" + tracks[i] + ".mp3";
                    handler.Track.Create(t);
                }
                return true;
            }));
            return albumId;
        }
    }
}
