// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System.Collections.Generic;

namespace AMG.Lasso
{
    public class AlbumResponse
    {
        internal AlbumResponse(Album album)
        {
            Album = album;
        }

        public Album Album { get; private set; }
    }

    public class TrackResponse
    {
        internal TrackResponse(Track track)
        {
            Track = track;
        }

        public Track Track { get; private set; }
    }

    public class AlbumTracksResponse
    {
        internal AlbumTracksResponse(AlbumTracks albumTracks)
        {
            AlbumTracks = albumTracks;
        }

        public AlbumTracks AlbumTracks { get; private set; }
    }

    /// <summary>An album and where the requested tracks lie on it.</summary>
    public class AlbumTracks
    {
        internal AlbumTracks(Album album, IList<AlbumTrack> tracks)
        {
            Album = album;
            Tracks = tracks;
        }

        public Album Album { get; private set; }
        public IList<AlbumTrack> Tracks { get; private set; }
    }
}
