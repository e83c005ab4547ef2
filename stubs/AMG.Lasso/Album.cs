// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System.Collections.Generic;

namespace AMG.Lasso
{
    public class Album
    {
        internal Album()
        {
            Discs = new List<AlbumDisc>();
        }

        public string Id { get; internal set; }
        public string Title { get; internal set; }
        public string Copyright { get; internal set; }
        public string Date { get; internal set; }
        public string ImageUri { get; internal set; }
        public int DiscCount { get; internal set; }
        /// <summary>The discs the lookup matched, e.g. the one in the drive.</summary>
        public IList<AlbumDisc> Discs { get; private set; }
        public Performer Artist { get; internal set; }
        public ClassicalData ClassicalData { get; internal set; }
    }

    public class AlbumDisc
    {
        internal AlbumDisc(int number)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    public class ClassicalData
    {
        internal ClassicalData(string catalogId)
        {
            CatalogId = catalogId;
        }

        public string CatalogId { get; private set; }
    }
}
