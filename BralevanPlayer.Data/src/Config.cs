/*
 * Keeps the player's user preferences as appSettings entries in the executable's own configuration
 * file, behind a static API. Each property getter calls Get, which opens the configuration afresh
 * on every read, and turns a missing or unusable string into a default. Each setter turns its
 * value into a string and passes it to Set. Set serializes writes through one lock, replaces the
 * key, saves the file and refreshes the appSettings section, while reads take no lock. The class
 * also exposes fixed web addresses as public constants.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace Bralevan.Player.Data
{
    public static class Config
    {
        /// <summary>
        /// Guards only Set, so concurrent writers cannot interleave their open, remove, add and
        /// save steps; Get reads without taking it.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Stored as the enum name. For example, a stored "Home" parses back to Tab.Home, but
        /// "home" is not found by the case-sensitive Contains and so falls back to Home.
        /// </summary>
        public static Tab DefaultTab
        {
            get
            {
                // Null means unset; an unknown or mistyped name falls back to Home instead of
                // throwing.
                string value = Get(SETTING_DEFAULTTAB);
                if (value == null)
                    value = SETTING_DEFAULTTAB_VALUE.ToString();
                // Checking the name list before Parse also rejects numeric strings such as "3",
                // which Enum.Parse would otherwise accept.
                List<string> tabs = new List<string>(Enum.GetNames(typeof(Tab)));
                if (!tabs.Contains(value))
                    return Tab.Home;
                else
                    return (Tab)Enum.Parse(typeof(Tab), value);
            }
            // Writes the enum name, which is the form the getter checks against.
            set { Set(SETTING_DEFAULTTAB, value.ToString()); }
        }

        public static View DefaultView
        {
            get
            {
                // Unknown names fall back to Album.
                string value = Get(SETTING_DEFAULTVIEW);
                if (value == null)
                    value = SETTING_DEFAULTVIEW_VALUE.ToString();
                List<string> views = new List<string>(Enum.GetNames(typeof(View)));
                if (!views.Contains(value))
                    return View.Album;
                else
                    return (View)Enum.Parse(typeof(View), value);
            }
            set { Set(SETTING_DEFAULTVIEW, value.ToString()); }
        }

        public static string MusicFolder
        {
            get
            {
                string value = Get(SETTING_MUSICFOLDER);
                // An empty value is treated like unset, and the default folder is created on read.
                if (string.IsNullOrEmpty(value))
                {
                    // The default is a Bralevan subfolder of the user's Music folder. It has no
                    // trailing separator and is never written back to the config.
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Bralevan";
                    // Runs on every read that falls back, so a deleted default folder is
                    // recreated; a failure to create it throws out of the getter.
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);

                    return folder;
                }
                return value;
            }
            set { Set(SETTING_MUSICFOLDER, value); }
        }

        public static string RipFolder
        {
            get
            {
                string value = Get(SETTING_RIPFOLDER);
                if (string.IsNullOrEmpty(value))
                {
                    // Same default as MusicFolder, so unless it is set, rips go into the library
                    // folder.
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Bralevan";
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);

                    return folder;
                }
                return value;
            }
            set { Set(SETTING_RIPFOLDER, value); }
        }

        public static string RipFormat
        {
            get
            {
                string value = Get(SETTING_RIPFORMAT);
                // Only a missing key gets mp3; an empty stored value is returned as is.
                if (value == null)
                    value = "mp3";
                return value;
            }
            set { Set(SETTING_RIPFORMAT, value); }
        }

        public static bool NetImages
        {
            // Always reads false whatever was stored; the setter still writes the value.
            get { return false; }
            set { Set(SETTING_NETIMAGES, value.ToString()); }
        }

        public static bool SendTracks
        {
            get
            {
                // Setters store "True" or "False" through bool.ToString, and TryParse reads either
                // back regardless of case.
                string value = Get(SETTING_SENDTRACKS);
                bool valueBool;
                // Missing or unparsable values read as false.
                if (!bool.TryParse(value, out valueBool))
                    return false;
                else
                    return valueBool;
            }
            set { Set(SETTING_SENDTRACKS, value.ToString()); }
        }

        public static bool SendRatings
        {
            get
            {
                string value = Get(SETTING_SENDRATINGS);
                bool valueBool;
                if (!bool.TryParse(value, out valueBool))
                    return false;
                else
                    return valueBool;
            }
            set { Set(SETTING_SENDRATINGS, value.ToString()); }
        }

        public static bool SendPlaylists
        {
            get
            {
                string value = Get(SETTING_SENDPLAYLISTS);
                bool valueBool;
                if (!bool.TryParse(value, out valueBool))
                    return false;
                else
                    return valueBool;
            }
            set { Set(SETTING_SENDPLAYLISTS, value.ToString()); }
        }
        
        #region Private Code

        /// <summary>
        /// Each call opens and parses the configuration file, so every property read costs one file
        /// read.
        /// </summary>
        private static string Get(string key)
        {
            // Reads the executable's config file itself, so a value Set writes is the value read
            // (the cached AppSettings are not always refreshed by RefreshSection).
            KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key];
            // A missing key gives null, which each getter maps to its own default.
            return setting == null ? null : setting.Value;
        }

        private static void Set(string key, string value)
        {
            lock (_lock)
            {
                // Writes to the executable's config file, which needs write access to that
                // location.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // Remove before Add avoids Add joining a new value onto an existing key.
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value);
                // Modified mode saves only the entries that changed.
                config.Save(ConfigurationSaveMode.Modified);

                // Keeps ConfigurationManager.AppSettings in line with the saved file for any code
                // that reads settings through it.
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// These strings are the key names written into appSettings; renaming one leaves values
        /// already stored under the old name unread.
        /// </summary>
        private const string SETTING_DEFAULTTAB = "DefaultTab";
        /// <summary>
        /// Used only when the key is missing, and it matches the fallback the getter uses for
        /// unknown names.
        /// </summary>
        private const Tab SETTING_DEFAULTTAB_VALUE = Tab.Home;
        private const string SETTING_DEFAULTVIEW = "DefaultView";
        private const View SETTING_DEFAULTVIEW_VALUE = View.Album;
        private const string SETTING_MUSICFOLDER = "MusicFolder";
        private const string SETTING_RIPFOLDER = "RipFolder";
        private const string SETTING_RIPFORMAT = "RipFormat";
        private const string SETTING_NETIMAGES = "NetImages";
        private const string SETTING_SENDTRACKS = "SendTracks";
        private const string SETTING_SENDRATINGS = "SendRatings";
        private const string SETTING_SENDPLAYLISTS = "SendPlaylists";

        #endregion

        #region URL

        /// <summary>
        /// Public constants are compiled into the code that uses them, so a change here takes
        /// effect only after those callers are rebuilt.
        /// </summary>
        public const string URL_HEADERLEFT = "http://www.classicalstore.example/player/home/files/PlayerAssets/Player_Logo.jpg";
        public const string URL_HEADERRIGHT = "http://www.classicalstore.example/player/home/files/PlayerAssets/storelogo.jpg";
        public const string URL_MAINLEFT = "http://www.classicalstore.example/player/home/files/left.html";
        public const string URL_MAINMIDDLE = "http://www.classicalstore.example/player/home/files/middle.html";
        public const string URL_MAINRIGHT = "http://www.classicalstore.example/player/home/files/bottom_right.html";
        public const string URL_HELP = "http://playerdownload.classicalstore.example/PlayerGuide/index.html";
        public const string URL_SURVEY = "http://www.classicalstore.example/survey";

        #endregion
    }
}
