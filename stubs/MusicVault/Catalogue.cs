// Stand-in for the MusicVault service's catalogue database: the albums, works, tracks and
// registered users of catalogue.xml beside the assembly, read afresh for each request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bralevan.Player.BralevanServiceRef;

namespace MusicVault
{
    /// <summary>One catalogue album with its works and tracks, as the service hands them out.</summary>
    public class CatalogueAlbum
    {
        public Album Album;
        public List<Work> Works = new List<Work>();
        public List<Track> Tracks = new List<Track>();
        /// <summary>ISRC by track id; the Track class has no field for it.</summary>
        public Dictionary<string, string> Isrc = new Dictionary<string, string>();

        public int Disc(Track t) { return Catalogue.Number(t.media_number); }
        /// <summary>Track number within its disc.</summary>
        public int NumberOnDisc(Track t) { return Catalogue.Number(t.track_number) - Catalogue.Number(t.track_offset); }
    }

    public class Catalogue
    {
        public List<CatalogueAlbum> Albums = new List<CatalogueAlbum>();
        /// <summary>User id by email address, lower case.</summary>
        public Dictionary<string, string> Users = new Dictionary<string, string>();

        /// <summary>Holds catalogue.xml and the logs the service appends to.</summary>
        public static string Folder = Path.GetDirectoryName(new Uri(typeof(Catalogue).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// Album track_count, work start_track/track_count and track album/work/track_offset come
        /// from the nesting. The file numbers tracks per disc; the service numbers them across the
        /// album, with track_offset the count of tracks on the discs before.
        /// </summary>
        public static Catalogue Load()
        {
            Catalogue c = new Catalogue();
            XElement root = XDocument.Load(Path.Combine(Folder, "catalogue.xml")).Root;
            foreach (XElement u in root.Elements("user"))
                c.Users[((string)u.Attribute("email")).Trim().ToLowerInvariant()] = (string)u.Attribute("id");
            foreach (XElement a in root.Elements("album"))
            {
                CatalogueAlbum ca = new CatalogueAlbum { Album = Fill(new Album(), a) };
                List<XElement> tracks = a.Descendants("track").ToList();
                Dictionary<int, int> offsets = new Dictionary<int, int>();
                int before = 0;
                foreach (int disc in tracks.Select(t => Number((string)t.Attribute("media_number"))).Distinct().OrderBy(d => d))
                {
                    offsets[disc] = before;
                    before += tracks.Count(t => Number((string)t.Attribute("media_number")) == disc);
                }
                foreach (XElement w in a.Elements("work"))
                {
                    Work work = Fill(new Work(), w);
                    List<Track> workTracks = new List<Track>();
                    foreach (XElement t in w.Elements("track"))
                    {
                        Track track = Fill(new Track(), t);
                        track.album = ca.Album.id;
                        track.work = work.id;
                        int offset = offsets[Number(track.media_number)];
                        track.track_offset = offset.ToString(CultureInfo.InvariantCulture);
                        track.track_number = (offset + Number(track.track_number)).ToString(CultureInfo.InvariantCulture);
                        ca.Isrc[track.id] = (string)t.Attribute("isrc") ?? String.Empty;
                        workTracks.Add(track);
                    }
                    work.track_count = workTracks.Count.ToString(CultureInfo.InvariantCulture);
                    if (workTracks.Count > 0) work.start_track = workTracks.Min(t => Number(t.track_number)).ToString(CultureInfo.InvariantCulture);
                    ca.Works.Add(work);
                    ca.Tracks.AddRange(workTracks);
                }
                ca.Tracks = ca.Tracks.OrderBy(t => Number(t.track_number)).ToList();
                ca.Album.track_count = ca.Tracks.Count.ToString(CultureInfo.InvariantCulture);
                if (String.IsNullOrEmpty(ca.Album.disc_count))
                    ca.Album.disc_count = offsets.Count.ToString(CultureInfo.InvariantCulture);
                c.Albums.Add(ca);
            }
            return c;
        }

        /// <summary>Sets each field named like an attribute of the element.</summary>
        private static T Fill<T>(T target, XElement e)
        {
            foreach (XAttribute a in e.Attributes())
            {
                System.Reflection.FieldInfo f = typeof(T).GetField(a.Name.LocalName);
                if (f != null && f.FieldType == typeof(string)) f.SetValue(target, a.Value);
            }
            return target;
        }

        public CatalogueAlbum AlbumById(string id)
        {
            return Albums.FirstOrDefault(a => a.Album.id == (id ?? String.Empty).Trim());
        }

        public CatalogueAlbum AlbumOfTrack(string trackId)
        {
            return Albums.FirstOrDefault(a => a.Tracks.Any(t => t.id == (trackId ?? String.Empty).Trim()));
        }

        public static int Number(string s)
        {
            int n;
            return Int32.TryParse((s ?? String.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        /// <summary>Seconds from "m:ss" (as the player writes durations), "h:mm:ss" or plain seconds.</summary>
        public static int Seconds(string s)
        {
            int seconds = 0;
            foreach (string part in (s ?? String.Empty).Split(':')) seconds = seconds * 60 + Number(part);
            return seconds;
        }

        public static string Fold(string s)
        {
            return (s ?? String.Empty).Trim().ToLowerInvariant();
        }
    }
}
