using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// Base record holding field values as strings keyed by field name, plus an app-side tag and a
    /// list of related records.
    /// </summary>
    public class Proxy : ICloneable
    {
        // this is not defined as IDictionary, to allow type-specific cast
        protected Dictionary<string, string> _values;
        /// <summary>
        /// Created lazily by the Tag getter; assigning null throws.
        /// </summary>
        protected IDictionary<string, object> _tag;

        /// <summary>
        /// Related records from other tables, lazily created; assigning null throws.
        /// </summary>
        protected IList<Proxy> _proxies;
        protected Proxy( )
        {
        }

        #region properties
        // this is a tag which holds app-related object
        public IDictionary<string, object> Tag
        {
            get
            {
                if ( _tag == null )
                {
                    _tag = new Dictionary<string, object>( );
                }

                return _tag;
            }
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException( );
                }
                _tag = value;
            }
        }

        public IList<Proxy> Proxies
        {
            get
            {
                if ( _proxies == null )
                {
                    _proxies = new List<Proxy>( );
                }
                return _proxies;
            }
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException( );
                }
                _proxies = value;
            }
        }

        // returns a list of proxies that are stricly associated to a define (a T) 
        public IList<Proxy<X>> SpecificProxies<X>( ) where X : struct
        {
            var list = new List<Proxy<X>>( );
            foreach ( var p in Proxies )
            {
                if ( p is Proxy<X> )
                {
                    list.Add( ( Proxy<X> )p );
                }
            }

            return list;
        }

        // returns the first proxy in the list that is stricly associated to a define (a T) 
        public Proxy<X> FirstSpecificProxy<X>( ) where X : struct
        {
            foreach ( var p in Proxies )
            {                
                if ( p is Proxy<X> )
                {
                    return ( Proxy<X> )p;
                }
            }

            return null;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Groups reader columns by the prefix before the first underscore, e.g. "Genre_Id" and
        /// "Genre_Name" at 0 and 1 give "Genre" -&gt; [0, 1]. Columns with no underscore or one at
        /// position 0 are skipped.
        /// </summary>
        public static IDictionary<string, IList<int>> Descriptor( SQLiteDataReader reader )
        {
            var groups = new Dictionary<string, IList<int>>( );

            for ( var i = 0; i < reader.FieldCount; i++ )
            {
                var column = reader.GetName( i );
                var p = column.IndexOf( "_" );
                if ( p > 0 ) // we expect at least one char for the name of the db
                {
                    column = column.Substring( 0, p );
                    if ( groups.ContainsKey( column ) )
                    {
                        var indices = groups[column];
                        indices.Add( i );
                        groups[column] = indices;
                    }
                    else
                    {
                        groups.Add( column, new List<int> { i } );
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// A plain cast; a Proxy of another T throws InvalidCastException.
        /// </summary>
        public static Proxy<T> ToGeneric<T>( Proxy p ) where T : struct
        {
            return ( Proxy<T> )p;
        }

        public static Proxy FromGeneric<T>( Proxy<T> p ) where T : struct
        {
            return p;
        }

        // this utility method converts a list of proxies into a data table.
        // the data table always has string fields. each proxy's field is converted via ToString()
        public static DataTable IListToTable<T>( IList<Proxy<T>> list ) where T : struct
        {
            if ( list == null )
            {
                throw new ArgumentNullException( "list" );
            }

            // Columns come from the enum names of T, so each proxy key must match one of them or
            // row[key] throws.
            var table = new DataTable( );

            // create the columns. this way of doing this ensures that table cols will be created even if list is empty
            var names = Enum.GetNames( typeof( T ) );
            foreach ( var name in names )
            {
                table.Columns.Add( name, typeof( string ) );
            }
            // fill the table with the values
            foreach ( var element in list )
            {
                element.AddDataRow( table );
            }

            return table;
        }
        #endregion

        #region instance methods
        /// <summary>
        /// Copies every stored value by field name; fields never set stay empty in the row.
        /// </summary>
        internal void AddDataRow( DataTable table )
        {
            var row = table.NewRow( );
            foreach ( var key in _values.Keys )
            {
                row[key] = _values[key];
            }
            table.Rows.Add( row );
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Shallow clone: the values, tag and proxies collections are shared with the original, so
        /// edits on either show in both.
        /// </summary>
        public virtual object Clone( )
        {
            var p = new Proxy( );
            p._values = _values;
            p._tag = _tag;
            p._proxies = _proxies;
            return p;
        }
        #endregion
    }

}
