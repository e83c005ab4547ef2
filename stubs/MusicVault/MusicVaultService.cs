// Stand-in for the MusicVault SOAP web service (rpc/encoded, urn:MusicVault) that the player's
// BralevanServiceRef.MusicVault client calls. Only the operations the player calls are here;
// every answer is worked out from the request and catalogue.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Bralevan.Player.BralevanServiceRef;

namespace MusicVault
{
    [WebService(Namespace = "http://services.musicvault.example/soapv2/")]
    [WebServiceBinding(Name = "MusicVaultBinding", Namespace = "http://services.musicvault.example/soapv2/")]
    [SoapRpcService]
    public class MusicVaultService : WebService
    {
        /// <summary>Largest difference, in seconds, between a file's duration and a track's length that still matches.</summary>
        private const int Tolerance = 2;
        private static readonly object _fileLock = new object();

        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getAlbumById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public Album getAlbumById(string id)
        {
            CatalogueAlbum a = Catalogue.Load().AlbumById(id);
            return a == null ? new Album() : a.Album;
        }

        /// <summary>The album whose barcode (album_code) is given; an empty album when none has it.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getAlbumByAlbumCode", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public Album getAlbumByAlbumCode(string title)
        {
            string code = (title ?? String.Empty).Trim();
            CatalogueAlbum a = Catalogue.Load().Albums.FirstOrDefault(x => code.Length > 0 && x.Album.album_code == code);
            return a == null ? new Album() : a.Album;
        }

        /// <summary>Converts the recognition service's album id to this service's, "0" when unknown.
        /// The recognition stand-in uses the catalogue's ids as its own.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getBralevanAlbumID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public string getBralevanAlbumID(string A_ID)
        {
            CatalogueAlbum a = Catalogue.Load().AlbumById(A_ID);
            return a == null ? "0" : a.Album.id;
        }

        /// <summary>The album with its works and tracks; only one disc's when disc_number is given.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getCompleteAlbum", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public AlbumComplete getCompleteAlbum(string album_id, string disc_number)
        {
            CatalogueAlbum a = Catalogue.Load().AlbumById(album_id);
            if (a == null) return new AlbumComplete { works = new Work[0], tracks = new Track[0] };
            int disc = Catalogue.Number(disc_number);
            Track[] tracks = a.Tracks.Where(t => disc == 0 || a.Disc(t) == disc).ToArray();
            Work[] works = a.Works.Where(w => tracks.Any(t => t.work == w.id)).ToArray();
            return new AlbumComplete { album = a.Album, works = works, tracks = tracks };
        }

        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#logBralevanError", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public string logBralevanError(string method_name, string request_content, string response_content)
        {
            Append("errors.log", String.Join("\t", DateTime.Now.ToString("s"), method_name, request_content, response_content));
            return "1";
        }

        /// <summary>The registered user's id for the email address, "0" for an address not registered.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#ValidateEmail", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public string ValidateEmail(string email, string player_id)
        {
            string id;
            return Catalogue.Load().Users.TryGetValue(Catalogue.Fold(email), out id) ? id : "0";
        }

        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getTrackById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public Track getTrackById(string id)
        {
            CatalogueAlbum a = Catalogue.Load().AlbumOfTrack(id);
            return a == null ? new Track() : a.Tracks.First(t => t.id == id.Trim());
        }

        /// <summary>
        /// One track per file, in the order given, all from the album the files point to: the
        /// album id they carry, else the best match of their tags. Each file is matched by its
        /// related track ids, ISRC, disc and track number, title, then closest duration. A file
        /// left unmatched gets a track with only the album set; with no album, empty tracks.
        /// </summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getAlbumTracks", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public Track[] getAlbumTracks(TrackInfo[] track_info)
        {
            TrackInfo[] infos = track_info ?? new TrackInfo[0];
            Catalogue c = Catalogue.Load();
            CatalogueAlbum album = infos.Select(i => c.AlbumById(i.album_id)).Where(a => a != null)
                .GroupBy(a => a.Album.id).OrderByDescending(g => g.Count()).Select(g => g.First()).FirstOrDefault();
            if (album == null) album = Rank(c, infos).Select(r => r.Key).FirstOrDefault();
            if (album == null) return infos.Select(i => new Track()).ToArray();

            List<Track> free = new List<Track>(album.Tracks);
            List<Track> result = new List<Track>();
            foreach (TrackInfo info in infos)
            {
                int disc = Math.Max(1, Catalogue.Number(info.disc_number));
                int number = Catalogue.Number(info.track_number);
                int seconds = Catalogue.Seconds(info.duration);
                Track match = free.FirstOrDefault(t => (info.related_tracks ?? new string[0]).Contains(t.id))
                    ?? free.FirstOrDefault(t => !String.IsNullOrEmpty(info.track_isrc) && album.Isrc[t.id] == info.track_isrc.Trim())
                    ?? free.FirstOrDefault(t => number > 0 && album.Disc(t) == disc && album.NumberOnDisc(t) == number)
                    ?? free.FirstOrDefault(t => Catalogue.Fold(info.track_title).Length > 0 && Catalogue.Fold(t.full_name) == Catalogue.Fold(info.track_title))
                    ?? free.Where(t => seconds > 0 && Math.Abs(Catalogue.Number(t.length) - seconds) <= Tolerance)
                           .OrderBy(t => Math.Abs(Catalogue.Number(t.length) - seconds)).FirstOrDefault();
                free.Remove(match);
                result.Add(match ?? new Track { album = album.Album.id });
            }
            return result.ToArray();
        }

        /// <summary>Albums matching the files' tags, best first, from start_index on, at most num_results.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getPossibleAlbums", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public PossibleAlbum[] getPossibleAlbums(TrackInfo[] track_info, string start_index, string num_results)
        {
            int count = Catalogue.Number(num_results);
            return Rank(Catalogue.Load(), track_info ?? new TrackInfo[0]).Select(r => r.Key)
                .Skip(Catalogue.Number(start_index)).Take(count > 0 ? count : Int32.MaxValue)
                .Select(a => new PossibleAlbum { album = a.Album, album_code = a.Album.album_code, album_name = a.Album.full_name, album_id = Catalogue.Number(a.Album.id) })
                .ToArray();
        }

        /// <summary>This service's id of the track at disc media_num, track track_num of the
        /// recognition service's album R_ID, else of its track T_ID on that album; empty when none.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getBralevanClassTrackID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public string getBralevanClassTrackID(string T_ID, string R_ID, string media_num, string track_num)
        {
            CatalogueAlbum a = Catalogue.Load().AlbumById(R_ID);
            if (a == null) return String.Empty;
            Track t = a.Tracks.FirstOrDefault(x => a.Disc(x) == Catalogue.Number(media_num) && a.NumberOnDisc(x) == Catalogue.Number(track_num))
                ?? a.Tracks.FirstOrDefault(x => x.id == (T_ID ?? String.Empty).Trim());
            return t == null ? String.Empty : t.id;
        }

        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#getWorkById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public Work getWorkById(string id)
        {
            Work w = Catalogue.Load().Albums.SelectMany(a => a.Works).FirstOrDefault(x => x.id == (id ?? String.Empty).Trim());
            return w ?? new Work();
        }

        /// <summary>Appends each rating to ratings.log beside the catalogue; returns how many were taken.</summary>
        [WebMethod]
        [SoapRpcMethod("urn:MusicVault#acceptUserRatings", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: SoapElement("return")]
        public string acceptUserRatings(string player_id, string user_id, Rating[] ratings)
        {
            ratings = ratings ?? new Rating[0];
            foreach (Rating r in ratings)
                Append("ratings.log", String.Join("\t", player_id, user_id, r.object_type, r.id, r.performance.ToString(CultureInfo.InvariantCulture), r.sound.ToString(CultureInfo.InvariantCulture)));
            return ratings.Length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Scores each album against the files: album id, barcode, recognition album id,
        /// catalogue number, related track ids, album title, artist, track titles, and track
        /// lengths at the files' positions on the disc. Albums scoring nothing are left out.
        /// </summary>
        private static List<KeyValuePair<CatalogueAlbum, int>> Rank(Catalogue c, TrackInfo[] infos)
        {
            List<KeyValuePair<CatalogueAlbum, int>> ranked = new List<KeyValuePair<CatalogueAlbum, int>>();
            foreach (CatalogueAlbum a in c.Albums)
            {
                int score = 0;
                for (int i = 0; i < infos.Length; i++)
                {
                    TrackInfo info = infos[i];
                    if (Catalogue.Number(info.album_id) > 0 && info.album_id.Trim() == a.Album.id) score += 100;
                    if (Same(info.album_upc, a.Album.album_code)) score += 100;
                    if (Same(info.album_code, a.Album.id)) score += 50;
                    if (Same(info.catalog_number, a.Album.catalogue_number)) score += 20;
                    score += 30 * a.Tracks.Count(t => (info.related_tracks ?? new string[0]).Contains(t.id));
                    if (Same(info.album_title, a.Album.full_name) || Same(info.album_title, a.Album.short_name)) score += 20;
                    if (Same(info.artist, a.Album.artist) || a.Works.Any(w => Same(info.artist, w.ensemble) || Same(info.artist, w.conductor) || Same(info.artist, w.composer))) score += 5;
                    if (a.Tracks.Any(t => Same(info.track_title, t.full_name))) score += 10;
                    int disc = Math.Max(1, Catalogue.Number(info.disc_number));
                    int number = Catalogue.Number(info.track_number) > 0 ? Catalogue.Number(info.track_number) : i + 1;
                    int seconds = Catalogue.Seconds(info.duration);
                    if (seconds > 0 && a.Tracks.Any(t => a.Disc(t) == disc && a.NumberOnDisc(t) == number && Math.Abs(Catalogue.Number(t.length) - seconds) <= 1)) score += 3;
                }
                if (score > 0 && infos.Length > 0 && a.Tracks.Count(t => a.Disc(t) == Math.Max(1, Catalogue.Number(infos[0].disc_number))) == infos.Length) score += 5;
                if (score > 0) ranked.Add(new KeyValuePair<CatalogueAlbum, int>(a, score));
            }
            // OrderByDescending is stable, so equal scores keep catalogue order.
            return ranked.OrderByDescending(r => r.Value).ToList();
        }

        private static bool Same(string a, string b)
        {
            return Catalogue.Fold(a).Length > 0 && Catalogue.Fold(a) == Catalogue.Fold(b);
        }

        private static void Append(string file, string line)
        {
            lock (_fileLock) File.AppendAllText(Path.Combine(Catalogue.Folder, file), line + Environment.NewLine);
        }
    }
}
