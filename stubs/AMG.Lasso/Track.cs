// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System.Collections.Generic;

namespace AMG.Lasso
{
    public class Track
    {
        public Track() : this(null)
        {
        }

        public Track(string id)
        {
            Id = id;
            Performers = new List<Performer>();
        }

        public string Id { get; private set; }
        public string Title { get; set; }
        public List<Performer> Performers { get; private set; }
    }

    /// <summary>A track where it lies on an album.</summary>
    public class AlbumTrack : Track
    {
        internal AlbumTrack(string id, int discNumber, int trackNumber) : base(id)
        {
            DiscNumber = discNumber;
            TrackNumber = trackNumber;
        }

        public int DiscNumber { get; private set; }
        public int TrackNumber { get; private set; }
    }

    public class Performer
    {
        public Performer(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }
}
