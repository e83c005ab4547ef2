using System;
using System.Collections.Generic;
using System.Data.SQLite;
namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// This class provides definition for extended Db Table
    /// </summary>
    /// <typeparam name="T">Enumerator</typeparam>
    public abstract class DbEditable<T>:Db<T>,IDbEditable<T> where T:struct
    {
        protected DbEditable(){}
        protected DbEditable(SQLiteConnection conn):base(conn){}
        /// <summary>
        /// Get an Enumerable Collection of Field and correcponding IsEdited field
        /// </summary>
        /// <returns>Return an Enumerable Collection of Field and correcponding IsEdited field</returns>
        public virtual Dictionary<T, T> EditableFields()
        {
            // The convention pairs a field X with a field named IsEditedX, when both exist in the
            // enum. For example, Name pairs with IsEditedName. An enum without such pairs gives an
            // empty dictionary.
            var edited = new Dictionary<T, T>();
            var names = new List<string>(Enum.GetNames(typeof(T)));
            foreach (var name in Enum.GetNames(typeof(T)))
	        {
                // The lookup is by exact name, so a flag field must be spelled IsEdited plus the
                // full field name.
                if (names.Contains("IsEdited" + name))
                    edited.Add((T)Enum.Parse(typeof(T), name),(T)Enum.Parse(typeof(T), "IsEdited" + name));
            }
            return edited;
        }
        /// <summary>
        /// Valid to check the field's value is matches the type definition
        /// </summary>
        /// <param name="e">Field</param>
        /// <param name="value">Value to check</param>
        /// <returns>Return true if matches otherwise false if not match</returns>
        public abstract bool Validate(T e, object value);
    }
}
