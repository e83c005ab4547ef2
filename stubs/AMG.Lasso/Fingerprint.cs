// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System;

namespace AMG.Lasso
{
    public enum AudioFileFormat
    {
        Mp3
    }

    /// <summary>What is sent to identify a file: its length and sound properties, read from the
    /// file, and tags, which the caller may set.</summary>
    public class Fingerprint
    {
        public string Album { get; set; }
        public int AlbumDiscCount { get; set; }
        public int AlbumDiscNumber { get; set; }
        public int AlbumTrackCount { get; set; }
        public string Artist { get; set; }
        public int Bitrate { get; set; }
        public int ChannelCount { get; set; }
        public string Comment { get; set; }
        /// <summary>In seconds.</summary>
        public int Duration { get; set; }
        public string FileName { get; set; }
        public string Isrc { get; set; }
        public string ReleaseDate { get; set; }
        public int SampleRate { get; set; }
        public string Song { get; set; }
        public int TrackNumber { get; set; }
        public string Upc { get; set; }

        /// <summary>Reads a file of the given format; throws if it is not one.</summary>
        public static Fingerprint Generate(string file, AudioFileFormat format)
        {
            Fingerprint fp = new Fingerprint();
            using (TagLib.File f = TagLib.File.Create(file, "taglib/" + format.ToString().ToLowerInvariant(), TagLib.ReadStyle.Average))
            {
                fp.FileName = file;
                fp.Duration = (int)Math.Round(f.Properties.Duration.TotalSeconds);
                fp.Bitrate = f.Properties.AudioBitrate;
                fp.ChannelCount = f.Properties.AudioChannels;
                fp.SampleRate = f.Properties.AudioSampleRate;
                fp.Song = f.Tag.Title ?? String.Empty;
                fp.Artist = f.Tag.FirstPerformer ?? f.Tag.FirstAlbumArtist ?? String.Empty;
                fp.Album = f.Tag.Album ?? String.Empty;
                fp.Comment = f.Tag.Comment ?? String.Empty;
                fp.TrackNumber = (int)f.Tag.Track;
                fp.AlbumTrackCount = (int)f.Tag.TrackCount;
                fp.AlbumDiscNumber = (int)f.Tag.Disc;
                fp.AlbumDiscCount = (int)f.Tag.DiscCount;
                fp.ReleaseDate = f.Tag.Year > 0 ? f.Tag.Year + " xx xx" : String.Empty;
            }
            return fp;
        }
    }
}
