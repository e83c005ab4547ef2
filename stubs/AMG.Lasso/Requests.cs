// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System.Collections.Generic;

namespace AMG.Lasso
{
    /// <summary>Asks for the albums a disc may be.</summary>
    public class AlbumRequest
    {
        public CdToc CdToc { get; set; }
    }

    /// <summary>What a track lookup returns besides the track; the stand-in always has it.</summary>
    public enum TrackMasks
    {
        Album
    }

    /// <summary>Asks for the tracks a file (by its fingerprint) or a title and performers may be.</summary>
    public class TrackRequest
    {
        internal readonly Fingerprint Fingerprint;
        internal readonly Track Track;

        public TrackRequest(Fingerprint fingerprint)
        {
            Fingerprint = fingerprint;
        }

        public TrackRequest(Track track)
        {
            Track = track;
        }

        public TrackMasks Mask { get; set; }
    }

    /// <summary>Asks for the albums that hold tracks known by their ids.</summary>
    public class AlbumTracksRequest
    {
        internal readonly List<Track> Tracks;

        public AlbumTracksRequest(List<Track> tracks)
        {
            Tracks = tracks;
        }
    }
}
