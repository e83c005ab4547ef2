using System;
using System.Collections.Generic;
using System.Data.SQLite;
namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// <para>-</para> 
    /// <para>Table name : PlaylistItem</para>
    /// <para> </para> 
    /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
    /// <para>PlaylistId      integer NOT NULL                 </para>
    /// <para>TrackId         integer NOT NULL                 </para>
    /// <para>Sequence        integer NOT NULL                 Track number</para>
    /// <para>LastPlayed      text NULL                        Last played date</para>
    /// <para>PlayCount       integer NOT NULL Default 0       Times played</para>
    /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Record creation date</para>
    /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Last modified date</para>
    /// <para>FOREIGN KEY (PlaylistId) REFERENCES Playlist(Id)</para>
    /// <para>FOREIGN KEY (TrackId) REFERENCES Track(Id)</para>
    /// </summary>
    /// <remarks>Table PlaylistItem own fields</remarks>
    public class PlaylistItem:Db<PlaylistItem.Field>
    {
        /// <summary>
        /// <para>-</para> 
        /// <para>Table name : PlaylistItem</para>
        /// <para> </para> 
        /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
        /// <para>PlaylistId      integer NOT NULL                 </para>
        /// <para>TrackId         integer NOT NULL                 </para>
        /// <para>Sequence        integer NOT NULL                 Track number</para>
        /// <para>LastPlayed      text NULL                        Last played date</para>
        /// <para>PlayCount       integer NOT NULL Default 0       Times played</para>
        /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Record creation date</para>
        /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Last modified date</para>
        /// <para>FOREIGN KEY (PlaylistId) REFERENCES Playlist(Id)</para>
        /// <para>FOREIGN KEY (TrackId) REFERENCES Track(Id)</para>
        /// </summary>
        public PlaylistItem(){}
        /// <summary>
        /// <para>-</para> 
        /// <para>Table name : PlaylistItem</para>
        /// <para> </para> 
        /// <para>Id              integer NOT NULL PRIMARY KEY     Unique Id</para> 
        /// <para>PlaylistId      integer NOT NULL                 </para>
        /// <para>TrackId         integer NOT NULL                 </para>
        /// <para>Sequence        integer NOT NULL                 Track number</para>
        /// <para>LastPlayed      text NULL                        Last played date</para>
        /// <para>PlayCount       integer NOT NULL Default 0       Times played</para>
        /// <para>Created         text NOT NULL DEFAULT (datetime('now','localtime'))    Record creation date</para>
        /// <para>Modified        text NOT NULL DEFAULT (datetime('now','localtime'))    Last modified date</para>
        /// <para>FOREIGN KEY (PlaylistId) REFERENCES Playlist(Id)</para>
        /// <para>FOREIGN KEY (TrackId) REFERENCES Track(Id)</para>
        /// </summary>
        /// <param name="conn">SQLiteConnection</param>
        public PlaylistItem(SQLiteConnection conn):base(conn){}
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
            // Entries come back in play order by default, not in insertion or Id order.
            return new List<Field>(new Field[] {
                Field.Sequence});
        }
        /// <summary>
        /// Get field(s) of Table as foreign key
        /// </summary>
        /// <returns>Returns enumeration of foreign key field(s) reference to table</returns>
        public override IDictionary<IList<Field>, IList<object>> ForeignKey()
        {
            // Each key list pairs position by position with the referenced list. PlaylistId points
            // at Playlist.Id and TrackId at Track.Id.
            return new Dictionary<IList<Field>,IList<object>>
                {
                    {new List<Field>(new Field[] {
                        Field.PlaylistId}),
                        new List<object>(new Object[] { Playlist.Field.Id})
                    },
                 {new List<Field>(new Field[] {
                        Field.TrackId}),
                        new List<object>(new Object[] { Track.Field.Id})
                    }
                };
        }
        /// <summary>
        /// Get table field(s) & default value
        /// </summary>
        /// <returns>A collection of Field and default value of Field</returns>
        public override IDictionary<Field, object> DefaultValue()
        {
            // PlayCount starts at 0. Both stamps use DEFAULT_STAMP, so a new row gets its creation
            // and modification times without the caller setting them.
            return new Dictionary<Field, object>
                {
                 {Field.PlayCount, 0},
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
            // Only LastPlayed may be null, which covers an entry that has never been played. Every
            // other field is required, including any field added later that is not listed here.
            switch (e)
            {
                case Field.LastPlayed:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Describe the table and field in more convenient way
        /// </summary>
        /// <param name="e">Field</param>
        /// <returns>Returns the extended description</returns>
        public override string Label(Field e)
        {
            // The labels mirror the table description above. A field without a case here throws
            // instead of showing a blank label.
            switch (e)
            {
                case Field.Id:
                    return "Id";
                case Field.PlaylistId:
                    return "Playlist Id";
                case Field.TrackId:
                    return "Track Id";
                case Field.Sequence:
                    return "Track number";
                case Field.LastPlayed:
                    return "Last played date";
                case Field.PlayCount:
                    return "Times played";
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
            // Dates are kept as text, matching the datetime('now','localtime') column defaults. A
            // new field must be given a case here or it throws.
            switch (e)
            {
                case Field.Id:
                case Field.PlaylistId:
                case Field.TrackId:
                case Field.Sequence:
                case Field.PlayCount:
                    return DataType.Integer;
                case Field.LastPlayed:
                case Field.Created:
                case Field.Modified:
                    return DataType.Text;
                default:
                    throw new NotImplementedException(ERROR_NOTYPE);
            }
        }
        /// <summary>
        /// Extra SQL run alongside the table definition. It installs the renumbering trigger for
        /// playlist entries.
        /// </summary>
        public override string AdditionalSql()
        {
            // After an entry is deleted, every later entry in the same playlist moves up one
            // place, so sequences stay gapless. For example, deleting Sequence 2 from 1,2,3,4
            // leaves 1,2,3.
            return "CREATE TRIGGER PlaylistItemDelete AFTER DELETE ON PlaylistItem BEGIN UPDATE PlaylistItem SET Sequence = Sequence - 1 WHERE PlaylistId = OLD.PlaylistId AND Sequence > OLD.Sequence; END;";
        }
        // define enumaration of PlaylistItem's field
        public enum Field:byte
        {
            /// <summary>
            /// Every member needs a case in Label and Type, otherwise those methods throw for it.
            /// </summary>
            Id
            , PlaylistId
            , TrackId
            , Sequence
            , LastPlayed
            , PlayCount
            , Created
            , Modified
        }
    }
}
