/*
 * Supplies the fixed names and folders the data layer uses: the accepted audio extensions, a
 * per-user working folder under local application data, an album image folder inside it, and the
 * three database file names that Handler rotates in that folder. Each folder property creates its
 * folder on every read if the folder is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Bralevan.Player.Data
{
    public static class Filenames
    {
        /// <summary>
        /// Builds a new list on every read, lower case and without a leading dot, so a caller can
        /// change it without affecting anyone else.
        /// </summary>
        public static List<string> ValidExtensions
        {
            get
            {
                string[] extensions = new string[]
                        {
                            "mp3",
                            "flac",
                            "wma",
                            "m4a",
                            "wav"
                        };
                return new List<string>(extensions);
            }
        }

        public static string WorkingFolder
        {
            get
            {
                // The path ends with a backslash, so file names are appended directly, as in
                // WorkingFolder + dbFilename.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Bralevan\\Player\\";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string AlbumImageFolder
        {
            get
            {
                string folder = WorkingFolder + "Image\\Album\\";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }
        
        public const string dbFilename = "db";
        public const string dbFilenameBackup = "dbBackup";
        public const string dbFilenameTemp = "dbTemp";
    }
}
