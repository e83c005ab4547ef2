// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
// This one looks it up in catalogue.xml beside the assembly, the catalogue the MusicVault
// stand-in serves, and uses the catalogue's album and track ids as its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CdRom;

namespace AMG.Lasso
{
    public class Engine
    {
        /// <summary>Largest difference, in seconds, between two lengths that still match.</summary>
        private const double Tolerance = 2;

        /// <summary>The server at uri, with its user, key and timeout in milliseconds, is what
        /// the catalogue stands in for, so they are not used.</summary>
        public Engine(string uri, string user, string key, int timeout)
        {
        }

        /// <summary>Albums one of whose discs has the track lengths of the table of contents,
        /// closest first.</summary>
        public IList<AlbumResponse> Lookup(AlbumRequest request, int count)
        {
            int[] toc = request.CdToc.Sectors;
            var found = new List<KeyValuePair<double, AlbumResponse>>();
            foreach (XElement album in Albums())
            {
                foreach (var disc in album.Descendants("track").GroupBy(t => Number(t, "media_number")))
                {
                    int[] lengths = disc.OrderBy(t => Number(t, "track_number")).Select(t => Number(t, "length")).ToArray();
                    if (lengths.Length != toc.Length - 1)
                        continue;
                    double off = 0;
                    for (int i = 0; i < lengths.Length && off >= 0; i++)
                    {
                        double d = Math.Abs((toc[i + 1] - toc[i]) / (double)CdRomDevice.SectorsPerSecond - lengths[i]);
                        off = d > Tolerance ? -1 : off + d;
                    }
                    if (off >= 0)
                        found.Add(new KeyValuePair<double, AlbumResponse>(off, new AlbumResponse(MakeAlbum(album, new[] { disc.Key }))));
                }
            }
            return found.OrderBy(f => f.Key).Select(f => f.Value).Take(count).ToList();
        }

        /// <summary>Tracks with the fingerprint's (or the track's) title, artist and duration;
        /// an empty artist or a zero duration matches any.</summary>
        public IList<TrackResponse> Lookup(TrackRequest request, int count)
        {
            string title;
            List<string> artists;
            int duration = 0;
            if (request.Fingerprint != null)
            {
                title = request.Fingerprint.Song;
                artists = new List<string> { request.Fingerprint.Artist };
                duration = request.Fingerprint.Duration;
            }
            else
            {
                title = request.Track.Title;
                artists = request.Track.Performers.Select(p => p.Name).ToList();
            }
            title = Fold(title);
            artists = artists.Select(Fold).Where(a => a.Length > 0).ToList();

            var found = new List<TrackResponse>();
            foreach (XElement album in Albums())
            {
                foreach (XElement work in album.Elements("work"))
                {
                    var names = new[] { Text(album, "artist"), Text(work, "ensemble"), Text(work, "conductor") }.Where(n => n.Length > 0).ToList();
                    if (artists.Count > 0 && !names.Any(n => artists.Contains(Fold(n))))
                        continue;
                    foreach (XElement track in work.Elements("track"))
                    {
                        if (title.Length == 0 || Fold(Text(track, "full_name")) != title)
                            continue;
                        if (duration > 0 && Math.Abs(duration - Number(track, "length")) > Tolerance)
                            continue;
                        Track result = new Track(Text(track, "id"));
                        result.Title = Text(track, "full_name");
                        foreach (string n in names.Distinct())
                            result.Performers.Add(new Performer("", n));
                        found.Add(new TrackResponse(result));
                    }
                }
            }
            return found.Take(count).ToList();
        }

        /// <summary>Each album holding any of the requested tracks, with where they lie on it.</summary>
        public IList<AlbumTracksResponse> Lookup(AlbumTracksRequest request, int count)
        {
            var ids = new HashSet<string>(request.Tracks.Select(t => t.Id));
            var found = new List<AlbumTracksResponse>();
            foreach (XElement album in Albums())
            {
                List<AlbumTrack> tracks = album.Descendants("track").Where(t => ids.Contains(Text(t, "id")))
                    .Select(t => new AlbumTrack(Text(t, "id"), Number(t, "media_number"), Number(t, "track_number"))).ToList();
                if (tracks.Count > 0)
                    found.Add(new AlbumTracksResponse(new AlbumTracks(MakeAlbum(album, tracks.Select(t => t.DiscNumber).Distinct()), tracks)));
            }
            return found.Take(count).ToList();
        }

        private static Album MakeAlbum(XElement album, IEnumerable<int> discs)
        {
            Album result = new Album();
            result.Id = Text(album, "id");
            result.Title = Text(album, "full_name");
            result.Copyright = Text(album, "product_copy");
            result.Date = Text(album, "release_date");
            result.ImageUri = Text(album, "album_image_url");
            int discCount;
            result.DiscCount = Int32.TryParse(Text(album, "disc_count"), out discCount) ? discCount
                : album.Descendants("track").Select(t => Number(t, "media_number")).Distinct().Count();
            foreach (int disc in discs)
                result.Discs.Add(new AlbumDisc(disc));
            result.Artist = new Performer("", Text(album, "artist"));
            result.ClassicalData = new ClassicalData(Text(album, "catalogue_number"));
            return result;
        }

        private static IEnumerable<XElement> Albums()
        {
            string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Engine).Assembly.CodeBase).LocalPath), "catalogue.xml");
            return XDocument.Load(path).Root.Elements("album");
        }

        private static string Text(XElement e, string name)
        {
            return ((string)e.Attribute(name) ?? String.Empty).Trim();
        }

        private static int Number(XElement e, string name)
        {
            int n;
            return Int32.TryParse(Text(e, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        private static string Fold(string s)
        {
            return (s ?? String.Empty).Trim().ToLowerInvariant();
        }
    }
}
