/*
 * Holds one row of a table as strings keyed by field name and converts them to and from typed
 * values using the owning Db<T> definition. Populate fills a Proxy<T> from an SQLite reader, using
 * the column groups that Proxy.Descriptor builds. The indexer then returns long?, string or bool
 * values according to Db.Type, or raw strings when IgnoreTypes is set. ProxyFieldComparer orders
 * two proxies by one field, and Proxy<T> uses it on the first primary-key field for its
 * IComparable and IComparer implementations. NotEditableException signals that the underlying Db
 * is not a DbEditable<T>.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// Reads the field's DataType once, from the first x it sees, and every later comparison made
    /// by the same instance reuses that cached type.
    /// </summary>
    public class ProxyFieldComparer<T> : IComparer<Proxy<T>> where T : struct
    {
        private readonly T _e;
        private DataType? _type;

        public ProxyFieldComparer( T e )
        {
            _e = e;
        }

        public int Compare( Proxy<T> x, Proxy<T> y )
        {
            if ( ! _type.HasValue )
            {
                _type = x.Type( _e );
            }

            switch ( _type.GetValueOrDefault( ) )
            {
                case DataType.Boolean:
                    {
                        var xValue = x.ValueBool( _e );
                        var yValue = y.ValueBool( _e );
                        // Nulls sort before values. If x is null and y is set the result is -1, if
                        // x is set and y is null it is 1, and if both are null it is 0. The
                        // Integer branch below follows the same ordering, so an Id of null against
                        // 5 gives -1.
                        if ( xValue == null || yValue == null )
                        {
                            if ( xValue != null || yValue != null )
                            {
                                return xValue == null ? -1 : 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        return xValue.Value.CompareTo( yValue.Value );
                    }
                case DataType.Integer:
                    {
                        var xValue = x.ValueLong( _e );
                        var yValue = y.ValueLong( _e );
                        if ( xValue == null || yValue == null )
                        {
                            if ( xValue != null || yValue != null )
                            {
                                return xValue == null ? -1 : 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        return xValue.Value.CompareTo( yValue.Value );
                    }
                case DataType.Text:
                    {
                        // string.Compare treats null as smaller than any string, so missing text
                        // sorts first, as in the other branches. This comparison is
                        // culture-sensitive.
                        return string.Compare( x.ValueString( _e ), y.ValueString( _e ) );
                    }
            }

            throw new InvalidOperationException( );
        }
    }

    // the following class defines an exception raised when user tries to edit proxy object from a non-editable DB
    // this is a hack, because I do not want to allow the code to wild free to check if an object can be edited before invoking the edit method
    public class NotEditableException : InvalidOperationException
    {
        public NotEditableException( ) : base( )
        {
        }

        public NotEditableException( String message ) : base( message )
        {
        }

        public NotEditableException( String message, Exception innerException )
            : base( message, innerException )
        {
        }
    }


    public class Proxy<T> : Proxy, IComparer<Proxy<T>>, IComparable<Proxy<T>> where T : struct
    {
        /// <summary>
        /// Supplies each field's DataType and nullability. It is set by the public constructor,
        /// which rejects null, or copied by Clone.
        /// </summary>
        private Db<T> _db;

        /// <summary>
        /// When true, the indexer stores and returns raw strings, with no type conversion and no
        /// nullability check.
        /// </summary>
        public bool IgnoreTypes { get; set; }

        private Proxy( )
        {
        }

        public Proxy( Db<T> db )
        {
            if ( db == null )
            {
                throw new ArgumentNullException( );
            }

            _db = db;
            _values = new Dictionary<string, string>( );
        }

        /// <summary>
        /// Shallow copy: the clone shares the same value dictionary, tag and proxy list, so setting
        /// a field on either proxy shows through the other. IgnoreTypes is not copied, so it starts
        /// false.
        /// </summary>
        public override object Clone()
        {
            var newProxy = new Proxy<T>();
            newProxy._db = _db;
            newProxy._proxies = _proxies;
            newProxy._tag = _tag;
            newProxy._values = _values;
            return newProxy;
            
        }

        public Proxy<T> ToGeneric( Proxy p ) { return ( Proxy<T> )p; }

        public Proxy FromGeneric( Proxy<T> p ) { return p; }

        #region mutated from virtual
        public Db<T> Db { get { return _db; } }

        // returns true if the db allows editing via the proxy object
        public bool IsEditable
        {
            get { return _db is DbEditable<T>; }
        }

        // getter for the db cast as a DbEditable
        // do not check IsEditable before invoking this method
        public DbEditable<T> DbEditable
        {
            // The failure is raised as NotEditableException, which derives from
            // InvalidOperationException, so handlers for that base type also catch it.
            get
            {
                if ( IsEditable )
                {
                    return ( DbEditable<T> )_db;
                }
                else
                {
                    throw new NotEditableException( );
                }
            }
        }

        public DataType Type( T e )
        {
            return _db.Type( e );
        }
        #endregion

        // note: a string value of a long cannot be longer than 19 characters ... the following cast to long is therefore safe
        public long? ValueLong( T e )
        {
            // Unboxes the indexer's result, so it works for Integer fields and for fields that are
            // missing. A stored "42" on an Integer field becomes 42L, while a Text field, or any
            // field read under IgnoreTypes, returns a string and the cast throws
            // InvalidCastException.
            return ( long? )this[e];
        }

        public string ValueString( T e )
        {
            // Use for Text fields, or under IgnoreTypes. An Integer field returns a boxed long,
            // and this cast then throws.
            return ( string )this[e];
        }

        public bool? ValueBool( T e )
        {
            // Use for Boolean fields. A stored "0" gives false and any other stored string gives
            // true.
            return ( bool? )this[e];
        }

        public void Remove( T e )
        {
            // After the key is removed, the getter returns null for this field. Assigning null
            // differs, because a non-nullable field turns a null into a default value.
            var s = Enum.GetName( typeof( T ), e );
            if ( _values.ContainsKey( s ) )
            {
                _values.Remove( s );
            }
        }

        /// <summary>
        /// Values are stored as strings under the name of the enum member. The getter is internal,
        /// so outside code reads through the typed Value methods.
        /// </summary>
        public object this[T e]
        {
            internal get
            {
                var s = Enum.GetName( typeof( T ), e );
                if ( _values.ContainsKey( s ) )
                {
                    var val = _values[ Enum.GetName( typeof( T ), e ) ];
                    if ( IgnoreTypes )
                    {
                        return val;
                    }

                    switch ( _db.Type( e ) )
                    {
                        case DataType.Boolean:
                            {
                                return ! "0".Equals(val);
                            }

                        case DataType.Integer:
                            {
                                // A stored null gives a null long?. Otherwise Int64.Parse turns
                                // "7" into 7L, and it throws FormatException on text that is not a
                                // number.
                                return ( val == null ? ( Int64? )null : Int64.Parse( val ) );
                            }

                        case DataType.Text:
                            {
                                return val;
                            }

                        default:
                            throw new NotImplementedException( "Data type does not exist" );
                    }
                }
                return null;
            }
            set
            {
                var s = Enum.GetName( typeof( T ), e );
                if ( IgnoreTypes )
                {
                    _values[s] = ( value == null ? null : value.ToString( ) );
                    return;
                }

                // A null is stored as null when there is no Db or when the field is nullable.
                // Otherwise it goes on to the conversions below, where Convert maps null to "0"
                // for Boolean, "0" for Integer and an empty string for Text.
                if ( ( value == null ) && ( ( _db == null ) || ( ( _db != null ) && ( _db.IsNullable( e ) ) ) ) )
                {
                    _values[s] = null;
                    return;
                }
                switch ( _db.Type( e ) )
                {
                    case DataType.Boolean:
                        {
                            // Booleans are stored as "1" or "0", so true becomes "1".
                            // Convert.ToBoolean also accepts strings such as "True" and accepts
                            // numbers, where any nonzero value counts as true.
                            _values[s] = ( Convert.ToBoolean( value ) ? 1 : 0 ).ToString( );
                            break;
                        }

                    case DataType.Integer:
                        {
                            // Normalises any convertible value to its Int64 text, so 3.0 or "3"
                            // becomes "3". Convert.ToInt64 rounds halves to the even number, so
                            // 2.5 gives "2".
                            _values[s] = Convert.ToInt64( value ).ToString( );
                            break;
                        }

                    case DataType.Text:
                        {
                            _values[s] = ( value == null ? string.Empty : value.ToString() );
                            break;
                        }

                    default:
                        throw new NotImplementedException( "Data type does not exist" );
                }
            }
        }

        // update the values directly from a sqlite datareader, with the help of a descriptor
        // note: that specific code expects an alias to tell if the proxy content is for this element
        // the alias is a string identifying the Db table of this T
        public void Populate( SQLiteDataReader reader, IDictionary<string, IList<int>> descriptor, string alias ) 
        {
            // An empty alias falls back to the table name from Db.Table(), and that name must then
            // match a column prefix in the descriptor.
            if ( string.IsNullOrEmpty( alias ) )
            {
                alias = this.Db.Table( );
            }

            if ( ! descriptor.ContainsKey( alias ) )
            {
                throw new InvalidOperationException( "Missing descriptor" );
            }

            foreach ( var i in descriptor[alias] )
            {
                var s = reader.GetName( i );
                var o = reader[i];
                // Each index names a column such as "genre_Name". The text after the first
                // underscore, here "Name", is parsed into the field enum, and the value is
                // assigned through the indexer, so DBNull becomes null and types are converted.
                // Enum.Parse throws ArgumentException when the suffix is not a member of T.
                this[ ( T )Enum.Parse( typeof( T ), s.Substring( s.IndexOf ( "_" ) + 1 ) ) ] = ( o == DBNull.Value ? null : o );
            }
        }

        // update the values directly from a sqlite datareader (used when join is not on)
        public void Populate( SQLiteDataReader reader, IDictionary<string, IList<int>> descriptor )
        {
            Populate( reader, descriptor, null );
        }

        // implements IComparer, on the first primary key field (Id, or Name for Setting)
        static public int Compare(Proxy<T> x, Proxy<T> y)
        {
            // Uses the first primary-key field of x's definition, which is Id for Genre and Name
            // for Setting. A new comparer is built on every call, so the field's type is looked up
            // each time.
            var comparer = new ProxyFieldComparer<T>( x.Db.PrimaryKey( )[0] );
            return comparer.Compare( x, y );
        }

        public int Compare(T e, Proxy<T> x, Proxy<T> y)
        {
            var comparer = new ProxyFieldComparer<T>(e);
            return comparer.Compare(x, y);
        }


        #region IComparable<Proxy<T>> Members

        /// <summary>
        /// Orders by primary key through the static Compare, so sorting a
        /// List&lt;Proxy&lt;T&gt;&gt; without an explicit comparer sorts by the key field.
        /// </summary>
        public int CompareTo( Proxy<T> other )
        {
            return Compare( this, other );
        }

        #endregion

        #region IComparer<Proxy<T>> Members

        /// <summary>
        /// Lets any proxy instance serve as an IComparer passed to Sort; the instance itself plays
        /// no part in the result.
        /// </summary>
        int IComparer<Proxy<T>>.Compare( Proxy<T> x, Proxy<T> y )
        {
            return Compare( x, y );
        }

        #endregion

        // return a list of all keys that are not null
        public IList<T> NonNulls( )
        {
            var list = new List<T>( );
            var names = Enum.GetNames( typeof( T ) );
            foreach ( var name in names )
            {
                var t = ( T )Enum.Parse( typeof( T ), name );
                // Reads each field through the typed getter, so fields that were never set, or
                // were removed, are left out.
                if ( this[t] != null )
                {
                    list.Add( t );
                }
            }

            return list;
        }

        // convenient method to collect only the values of a specific column of a proxylist into a list
        static public List<X> ExtractProxyField<X>(IList<Proxy<T>> proxyList, T field)
        {
            if (proxyList == null)
            {
                return null;
            }
            var list = new List<X>(proxyList.Count);
            foreach (var p in proxyList)
            {
                // X must match what the indexer returns: long? for Integer, string for Text, bool
                // for Boolean, or string under IgnoreTypes. A mismatch, such as X = int on an
                // Integer field, throws InvalidCastException.
                list.Add((X)p[field]);
            }
            return list;
        }
    }
}
