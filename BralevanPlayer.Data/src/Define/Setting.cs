/*
 * Describes a key-value settings table for the generic Db<Setting.Field> base. Name is the primary
 * key and the default sort, Value is the only nullable field, and both are stored as text.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{
    public class Setting : Db<Setting.Field>
    {
        public enum Field : byte
        {
            Name, Value
        }

        public Setting()
            : base()
        {
        }

        public Setting(SQLiteConnection conn)
            : base(conn)
        {
        }

        #region Db<X>

        /// <summary>
        /// The static Proxy&lt;Setting.Field&gt;.Compare orders by this field, so settings sort by
        /// their name.
        /// </summary>
        public override IList<Field> PrimaryKey()
        {
            return new List<Field>(new Field[1] { Field.Name });
        }

        public override IList<Field> DefaultSort()
        {
            return new List<Field>(new Field[1] { Field.Name });
        }

        /// <summary>
        /// Because Value is nullable, Proxy&lt;Setting.Field&gt; stores a null Value as null, while
        /// a null Name becomes an empty string.
        /// </summary>
        public override bool IsNullable(Field e)
        {
            return e == Field.Value;
        }


        public override string Label(Field e)
        {
            switch (e)
            {
                case Field.Name: return "Name";
                case Field.Value: return "Value";
                default: throw new NotImplementedException(ERROR_NOTYPE);
            }
        }

        public override DataType Type(Field e)
        {
            switch (e)
            {
                case Field.Name:
                case Field.Value:
                    return DataType.Text;
                default: throw new NotImplementedException(ERROR_NOTYPE);
            }
        }
        #endregion


    }
}
