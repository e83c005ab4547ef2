/*
 * Describes the disc table for the generic Db base: its five columns, which of them may be null,
 * their labels, their types and the key. A lookup runs the base query first. It then attaches to
 * each disc row the albums that share its remote album id and disc number, filtered with a Null
 * ExtendedValue on Track.Field.FilePath. Those albums come from a new Album on the same
 * connection, so there is one extra query per disc row.
 */
using System;
using System.Collections.Generic;

namespace Bralevan.Player.Data.Define
{
    public class Disc : Db<Disc.Field>
    {
        public enum Field : byte
        { Id, RemoteAlbumId, AmgAlbumId, FreeDbDiscId, DiscNumber }

        #region Constructors
        public Disc() : base() { }

        public Disc(System.Data.SQLite.SQLiteConnection conn)
            : base(conn)
        { }
        #endregion

        #region Defining

        /// <summary>
        /// Only Id is required; every other column may be null.
        /// </summary>
        public override bool IsNullable(Disc.Field e)
        {
            switch (e)
            {
                case Field.Id:
                    return false;
                default:
                    return true;
            }
        }

        public override string Label(Disc.Field e)
        {
            switch (e)
            {
                case Field.Id:
                    return "Id";
                case Field.RemoteAlbumId:
                    return "Remote Id";
                case Field.AmgAlbumId:
                    return "AMG album Id";
                case Field.FreeDbDiscId:
                    return "FreeDb disc Id";
                case Field.DiscNumber:
                    return "Disc number";
                default:
                    // An enum value outside the five declared fields lands here and throws, for
                    // example a cast such as (Disc.Field)9.
                    throw new NotImplementedException(Db<Disc.Field>.ERROR_NOTYPE);
            }
        }

        /// <summary>
        /// Id, RemoteAlbumId and DiscNumber map to integers, and AmgAlbumId and FreeDbDiscId map to
        /// text; any other value throws, as in Label.
        /// </summary>
        public override DataType Type(Disc.Field e)
        {
            switch (e)
            {
                case Field.Id:
                case Field.RemoteAlbumId:
                case Field.DiscNumber:
                    return DataType.Integer;
                case Field.AmgAlbumId:
                case Field.FreeDbDiscId:
                    return DataType.Text;
                default:
                    throw new NotImplementedException(Db<Disc.Field>.ERROR_NOTYPE);
            }
        }

        /// <summary>
        /// Builds a new one-element list on each call, so a caller can change the result without
        /// touching later calls.
        /// </summary>
        public override IList<Field> PrimaryKey()
        {
            return new List<Field>(new Field[] { Field.Id });
        }

        /// <summary>
        /// Sorts by the primary key, which here means by Id alone.
        /// </summary>
        public override IList<Field> DefaultSort()
        {
            return PrimaryKey();
        }

        #endregion

        protected override IList<Proxy<Disc.Field>> GetInternal(string search, IDictionary<object, object> filter, string order, bool one)
        {
            var list = base.GetInternal(search, filter, order, one);

            // get associated data - albums
            foreach (var proxy in list)
            {
                // The capacity of 3 matches the three conditions added below.
                var filterAlbum = new Dictionary<object, object>(3);
                filterAlbum.Add(Album.Field.RemoteId, proxy.ValueLong(Disc.Field.RemoteAlbumId));
                filterAlbum.Add(Track.Field.DiscNumber, proxy.ValueLong(Disc.Field.DiscNumber));
                filterAlbum.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));

                // Each matching album goes into the disc's Proxies list, so the albums travel with
                // the disc row to the caller.
                foreach (var album in new Album(_conn).Get(filterAlbum))
                    proxy.Proxies.Add(album);
            }

            return list;
        }
    }
}
