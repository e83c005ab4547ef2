using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// <para>-</para> 
    /// <para>Table name : Playlist</para>
    /// <para> </para> 
    /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
    /// <para>Name            text NOT NULL                    Name</para>
    /// <para>Description     text NULL                        Description</para>
    /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Created date</para>
    /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Modified date</para>
    /// </summary>
    /// <remarks>Table Playlist own fields</remarks>
    public class Playlist:Db<Playlist.Field>
    {
        /// <summary>
        /// <para>-</para> 
        /// <para>Table name : Playlist</para>
        /// <para> </para> 
        /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
        /// <para>Name            text NOT NULL                    Name</para>
        /// <para>Description     text NULL                        Description</para>
        /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Created date</para>
        /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Modified date</para>
        /// </summary>
        public Playlist(){}
        /// <summary>
        /// <para>-</para> 
        /// <para>Table name : Playlist</para>
        /// <para> </para> 
        /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
        /// <para>Name            text NOT NULL                    Name</para>
        /// <para>Description     text NULL                        Description</para>
        /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Created date</para>
        /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Modified date</para>
        /// </summary>
        /// <param name="conn">SQLiteConnection</param>
        public Playlist(SQLiteConnection conn):base(conn){}
 
        /// <summary>
        /// Get primary key of 
        /// </summary>
        /// <returns>Returns enumeration of primary key</returns>
        public override IList<Field> PrimaryKey()
        {
            return new List<Field>(new Field[] {
                Field.Id});
        }
        /// <summary>
        /// Get field(s) of Table as default sort
        /// </summary>
        /// <returns>Returns enumeration of default sort</returns>
        public override IList<Field> DefaultSort()
        {
            // Playlists sort by Name, then by Description when names are equal.
            return new List<Field>(new Field[] {
                Field.Name, 
                Field.Description});
        }
        /// <summary>
        /// Get table field(s) & default value
        /// </summary>
        /// <returns>A collection of Field and default value of Field</returns>
        public override IDictionary<Field, object> DefaultValue()
        {
            return new Dictionary<Field, object>
            {
                {Field.Created, DEFAULT_STAMP},
                {Field.Modified, DEFAULT_STAMP}
            };
        }
        /// <summary>
        /// Define the field that is null value acceptable
        /// </summary>
        /// <param name="e">Field</param>
        /// <returns>Returns true if field accept null otherwise false if not null</returns>
        public override bool IsNullable(Field e)
        {
            // Only the listed fields are required. Description, and any field added later without
            // a case, is treated as nullable.
            switch (e)
            {
                case Field.Id:
                case Field.Name:
                case Field.Created:
                case Field.Modified:
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// Describe the table and field in more convenient way
        /// </summary>
        /// <param name="e">Field</param>
        /// <returns>Returns the extended description</returns>
        public override string Label(Field e)
        {
            switch (e)
            {
                case Field.Id:
                    return "Id";
                case Field.Name:
                    return "Name";
                case Field.Description:
                    return "Description";
                case Field.Created:
                    return "Record creation date";
                case Field.Modified:
                    return "Last modified date";
                default:
                    throw new NotImplementedException(ERROR_NOTYPE);
            }
        }
        /// <summary>
        /// Identify the Field data type
        /// </summary>
        /// <param name="e">Field to be identified</param>
        /// <returns>Returns the DataType</returns>
        public override DataType Type(Field e)
        {
            switch (e)
            {
                case Field.Id:
                    return DataType.Integer;
                case Field.Name:
                case Field.Description:
                case Field.Created:
                case Field.Modified:
                    return DataType.Text;
                default:
                    throw new NotImplementedException(ERROR_NOTYPE);
            }
        }
               /// <summary>
        /// Get data of Table using filter value if any
        /// </summary>
        /// <param name="search">search string</param>
        /// <param name="filter">
        /// Collection of filter key and value.
        /// <para>Key is object of Define.Table.Field.</para>
        /// <para>Value is collection of object or single object.</para>
        /// </param>
        /// <param name="order">Ascending sort is non need suffix , use " DESC" with a leading space for descending</param>
        /// <param name="one">Retrieve only first on the result</param>
        /// <returns>Returns list of Playlist proxy value(s)</returns>
        protected override IList<Proxy<Field>> GetInternal(string search, IDictionary<System.Object, System.Object> filter, string order, bool one)
        {
            // Loads playlists with their entries, tracks, albums and works in one joined query.
            // Each result row carries one entry, so the same playlist, album or work can appear on
            // many rows.
            SQLiteDataReader reader;
            List<Proxy<Field>> result;
            IDictionary<string, IList<int>> map;
            // These dictionaries, keyed by Id, make sure each playlist, album and work is built
            // only once per call, however many rows repeat it.
            Dictionary<long, Proxy<Field>> playlists = new Dictionary<long, Proxy<Field>>();
            Dictionary<long, Proxy<Album.Field>> albums = new Dictionary<long, Proxy<Album.Field>>();
            Dictionary<long, Proxy<Work.Field>> works = new Dictionary<long, Proxy<Work.Field>>();
            using (var command = _conn.CreateCommand())
            {
                var sql = new StringBuilder("SELECT " + Db.Select(new string[] { Db.SelectAll<Define.Playlist.Field>(), Db.SelectAll<Define.PlaylistItem.Field>(), Db.SelectAll<Define.Track.Field>(), Db.SelectAll<Define.Work.Field>()
                    , Db.SelectAll<Define.Album.Field>() }));
                sql.Append(Db.From<Define.Playlist.Field>());
                sql.Append(Db.Join<Playlist.Field, PlaylistItem.Field>(JoinType.Left, Playlist.Field.Id, PlaylistItem.Field.PlaylistId));
                sql.Append(Db.Join<PlaylistItem.Field, Track.Field>(JoinType.Left, PlaylistItem.Field.TrackId, Track.Field.Id));
                
                // Works and albums are both joined from the track, not from each other.
                sql.Append(Db.Join<Track.Field, Work.Field>(JoinType.Left, Track.Field.WorkId, Work.Field.Id));
                sql.Append(Db.Join<Track.Field, Album.Field>(JoinType.Left, Track.Field.AlbumId, Album.Field.Id));

                // The filter and search may name columns of any of the five joined tables, so
                // every table definition is passed in.
                Db.ApplyFilter(command, sql, filter, search, new IDb[] { this, new PlaylistItem(), new Track(), new Work(), new Album() });
                // The order text is appended as given after the filter, and each playlist's
                // entries follow in play order.
                if (!String.IsNullOrEmpty(order))
                    sql.Append(order + ", " + Db.Alias(PlaylistItem.Field.Sequence));
                // No LIMIT for "one": it would apply to joined rows, not to playlists, and cut the
                // playlist's entries; the caller takes the first playlist.
                               
                command.CommandText = sql.ToString();

                using (reader = command.ExecuteReader())
                {
                    result = new List<Proxy<Field>>();
                    if (reader.HasRows)
                    {
                        // The column map is built once from the reader and reused by every
                        // Populate call.
                        map = Proxy.Descriptor(reader);
                        while (reader.Read())
                        {
                            // Parent
                            long id = (long)reader[Db.Alias<Playlist.Field>(Playlist.Field.Id)];
                            Proxy<Field> parent;
                            // Later rows of the same playlist reuse the proxy built from its first
                            // row.
                            if (playlists.ContainsKey(id))
                            {
                                parent = playlists[id];
                            }
                            else
                            {
                                parent = CreateProxy();
                                parent.Populate(reader, map);
                                playlists.Add(id, parent);
                            }
                            
                            // Because of the left join, a playlist with no entries yields a row
                            // whose entry Id is null. Such a playlist is returned with no child
                            // proxies.
                            if (reader[Db.Alias<PlaylistItem.Field>(PlaylistItem.Field.Id)] != DBNull.Value)
                            {
                                // Playlist item
                                var item = new PlaylistItem().CreateProxy();
                                item.Populate(reader, map);
                                parent.Proxies.Add(item);

                                    // Track
                                    var track = new Track().CreateProxy();
                                    track.Populate(reader, map);
                                    item.Proxies.Add(track);
                                    
                                        // Album
                                        long albumId = (long)reader[Db.Alias<Album.Field>(Album.Field.Id)];
                                        Proxy<Album.Field> album;
                                        // Albums are shared across every playlist in this call. A
                                        // new album is added only to the playlist where it is
                                        // first met, and later playlists reach it through their
                                        // tracks.
                                        if (albums.ContainsKey(albumId))
                                        {
                                            album = albums[albumId];
                                        }
                                        else
                                        {
                                            album = new Album().CreateProxy();
                                            album.Populate(reader, map);
                                            albums.Add(albumId, album);
                                            parent.Proxies.Add(album);
                                        }
                                        // The link goes both ways, so an album lists every track
                                        // of it loaded in this call.
                                        track.Proxies.Add(album);
                                        album.Proxies.Add(track);

                                        // Work
                                        long workId = (long)reader[Db.Alias<Work.Field>(Work.Field.Id)];
                                        Proxy<Work.Field> work;
                                        if (works.ContainsKey(workId))
                                        {
                                            work = works[workId];
                                        }
                                        else
                                        {
                                            work = new Work().CreateProxy();
                                            work.Populate(reader, map);
                                            works.Add(workId, work);
                                            // A new work is attached to the album of the row where
                                            // it is first seen, as well as to that playlist.
                                            album.Proxies.Add(work);
                                            parent.Proxies.Add(work);
                                        }
                                        // Like albums, works link both ways with their tracks.
                                        track.Proxies.Add(work);
                                        work.Proxies.Add(track);
                            }
                        }
                        result.AddRange(playlists.Values);
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Called before delete executed on the Table
        /// </summary>
        /// <param name="command">SQLiteCommand processed prior to call</param>
        /// <param name="filter">Filter</param>
        /// <param name="t">SQLiteTransaction transaction object of command</param>
        /// <returns>Return a list of records deleted</returns>
        protected override List<Proxy> BeforeDelete(SQLiteCommand command, IDictionary<object, object> filter, SQLiteTransaction t)
        {
            // The Ids matching the filter are collected before anything is removed. Entries are
            // then deleted first, in the same transaction, so no PlaylistItem row is left pointing
            // at a deleted playlist. Each removed entry also fires the renumbering trigger.
            var playlists = GetField<long>(Playlist.Field.Id, filter);

            new PlaylistItem(_conn).Delete(PlaylistItem.Field.PlaylistId, playlists, t);

            // No deleted records are reported back from here.
            return null;
        }
        
        /// <summary>
        /// Called after create has been executed on the Table
        /// </summary>
        /// <param name="command">SQLiteCommand processed prior to call</param>
        /// <param name="proxy">Playlist record created</param>
        /// <param name="t">SQLiteTransaction transaction instance of command</param>
        protected override void AfterCreate(SQLiteCommand command, Proxy<Field> proxy, SQLiteTransaction t)
        {
            // create playlist items
            foreach (var pi in proxy.SpecificProxies<PlaylistItem.Field>())
            {
                // Entries are inserted after the playlist row, using the same transaction t. A
                // failing entry therefore takes part in whatever rollback the caller does for the
                // playlist.
                pi[PlaylistItem.Field.PlaylistId] = proxy[Field.Id];
                new PlaylistItem(_conn).Create(pi, t);
            }
        }
        /// <summary>
        /// Define enumaration of Playlist's field
        /// </summary>
        public enum Field : byte
        {
            Id
            , Name
            , Description
            , Created
            , Modified
        }
    }
}
