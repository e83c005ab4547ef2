/*
 * Describes a genre table for the generic Db<Genre.Field> base. It has two fields, an integer Id
 * that is the primary key and a text Name that is the default sort, and neither may be null.
 * Proxy<Genre.Field> reads Type and IsNullable from here to convert the strings it stores.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{

	public class Genre : Db<Genre.Field>
	{
	    public enum Field : byte
	    {
	        Id,
	        Name
	    }

        public Genre()
            : base()
        {
        }

        public Genre(SQLiteConnection conn)
            : base(conn)
        {
        }

        #region Db<X>

        /// <summary>
        /// No field may be null, so Proxy&lt;Genre.Field&gt; turns a null assignment into "0" for
        /// Id and into an empty string for Name.
        /// </summary>
        public override bool IsNullable(Genre.Field e)
        {
            return false;
        }

        public override IList<Field> PrimaryKey()
        {
            return new List<Field>(new Field[1] { Field.Id });
        }

        public override IList<Field> DefaultSort()
        {
            return new List<Field>(new Field[1] { Field.Name });
        }

        public override string Label(Field e)
        {
            switch (e)
            {
                case Field.Id: return "Id";
                case Field.Name: return "Name";
                default: throw new NotImplementedException(ERROR_NOTYPE);
            }
        }

        public override DataType Type(Field e)
        {
            switch (e)
            {
                case Field.Id: return DataType.Integer;
                case Field.Name: return DataType.Text;
                default: throw new NotImplementedException(ERROR_NOTYPE);
            }
        }
        #endregion


	}
}
