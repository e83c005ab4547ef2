/*
 * Maps a table onto SQLite through the enum T, where each enum member is one column and subclasses
 * supply each column's type, nullability, keys, indices and default sort through abstract and
 * virtual members. Define turns that description into a CREATE TABLE statement, followed by an
 * optional Modified-timestamp trigger, extra SQL and index statements. The Get and GetOne
 * overloads fill in defaults and pass down to a private Get or GetOne, which normalizes the ORDER
 * BY text and calls GetInternal. GetInternal runs a SELECT on the inherited connection _conn and
 * fills one Proxy<T> per row. Update always opens its own transaction, while Delete and Create
 * join a caller's transaction when one is passed and run overridable hooks inside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data;
using System.Reflection;

namespace Bralevan.Player.Data.Define
{
    /// <summary>
    /// Base for one table whose columns are the members of T. The where clause only demands a value
    /// type, so the static constructor adds the check that T is an enum.
    /// </summary>
    public abstract class Db<T> : Db, IDb where T : struct
    {
        /// <summary>
        /// Runs once per closed type, before its first use. The exception reaches the caller
        /// wrapped in a TypeInitializationException, so a subclass built on Db&lt;Int32&gt;, for
        /// example, fails the first time it is constructed or touched.
        /// </summary>
        static Db()
        {
            if (!typeof(Enum).IsAssignableFrom(typeof(T)))
            {
                throw new InvalidOperationException();
            }
        }

        protected Db() : base() { }
        protected Db( SQLiteConnection conn ) : base( conn ) { }

        public string From()
        {
            return Db.From<T>();
        }

        public string From( string alias )
        {
            return Db.From<T>( alias );
        }

        public Type FieldType()
        {
            return typeof( T );
        }

        /// <summary>
        /// Boxes each enum value into a List&lt;T&gt; exposed as a non-generic IList.
        /// Enum.GetValues orders values by their underlying number, not by declaration order, so
        /// the list follows that order.
        /// </summary>
        public IList Fields()
        {
            IList fields = new List<T>();
            foreach ( Object o in Enum.GetValues( FieldType() ) )
            {
                fields.Add( (T)o );
            }
            return fields;
        }

        public string Select( params string[] select )
        {
            return Db.Select( select );
        }

        public string SelectAll()
        {
            return Db.SelectAll<T>();
        }

        public string SelectAll( string alias )
        {
            return Db.SelectAll<T>( alias );
        }

        public string Table()
        {
            return Db.Table<T>();
        }

        public string Table( string alias )
        {
            return Db.Table<T>( alias );
        }

        public String Define()
        {
            return Define( null );
        }

        /// <summary>
        /// Builds one string that may hold several statements, in this order: CREATE TABLE, the
        /// trigger, AdditionalSql, then the indices. A null exclude keeps every column.
        /// </summary>
        public String Define( IList<Object> exclude )
        {
            String table = Table();
            IDictionary<T, Object> defaultValue = DefaultValue();
            StringBuilder sb = new StringBuilder( "CREATE TABLE " );
            sb.Append( table + " (" );
            // Column order in the generated table follows Enum.GetValues, so it is sorted by each
            // member's underlying value.
            Array enumValues = Enum.GetValues( typeof( T ) );
            Int32 count = 0;
            for ( int i = 0; i < enumValues.Length; i++ )
            {
                T e = (T)enumValues.GetValue( i );
                // exclude holds objects and Contains compares them with the boxed enum through
                // Equals. Boxed enum equality checks both type and value, so entries must be
                // values of T: an int or a name string with the same meaning is not matched and
                // the column is kept.
                if ( exclude == null || !exclude.Contains( e ) )
                {
                    // count, not i, decides the separator, so a leading excluded column does not
                    // leave a stray comma.
                    if ( count > 0 )
                    {
                        sb.Append( ", " );
                    }
                    sb.Append( Define( e ) );
                    // The default is concatenated as written. Its string form must already be
                    // valid SQL, so a text default needs its own quotes, for example "'none'".
                    if ( defaultValue != null && defaultValue.ContainsKey( e ) )
                    {
                        sb.Append( " DEFAULT " + defaultValue[e] );
                    }
                    count++;
                }
            }
            // Key columns are written by enum name and are not checked against exclude. For
            // PrimaryKey {Id, Title} this appends ", PRIMARY KEY (Id, Title)".
            IList<T> primaryKey = PrimaryKey();
            if ( primaryKey != null && primaryKey.Count > 0 )
            {
                sb.Append( ", PRIMARY KEY (" );
                for ( int i = 0; i < primaryKey.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        sb.Append( ", " );
                    }
                    sb.Append( primaryKey[i] );
                }
                sb.Append( ")" );
            }
            // Each entry maps a list of this table's columns to the same number of columns in the
            // parent table. For {[ArtistId]} -> [Id] the clause is ", FOREIGN KEY (ArtistId)
            // REFERENCES <parent>(Id)". An empty list on either side, or lists of different
            // lengths, throws ArgumentException before anything is appended for that entry.
            IDictionary<IList<T>, IList<Object>> foreignKey = ForeignKey();
            if ( foreignKey != null && foreignKey.Count > 0 )
            {
                foreach ( IList<T> fkFields in foreignKey.Keys )
                {
                    IList<Object> parentFields = foreignKey[fkFields];
                    if ( fkFields == null || fkFields.Count == 0 )
                    {
                        throw new ArgumentException( "No FK source fields" );
                    }
                    if ( parentFields == null || parentFields.Count == 0 )
                    {
                        throw new ArgumentException( "No FK destination fields" );
                    }
                    if ( fkFields.Count != parentFields.Count )
                    {
                        throw new ArgumentException( "Mismatched FK quantities" );
                    }
                    sb.Append( ", FOREIGN KEY (" );
                    for ( int i = 0; i < fkFields.Count; i++ )
                    {
                        if ( i > 0 )
                        {
                            sb.Append( ", " );
                        }
                        sb.Append( fkFields[i] );
                    }
                    sb.Append( ") REFERENCES " );
                    // The parent table name is the simple name of the type that encloses the first
                    // parent field's enum, so parent fields must come from an enum nested inside a
                    // type with the parent table's name. A top-level enum has a null DeclaringType
                    // and ends here with a NullReferenceException.
                    sb.Append( parentFields[0].GetType().DeclaringType.Name );
                    sb.Append( "(" );
                    for ( int i = 0; i < parentFields.Count; i++ )
                    {
                        if ( i > 0 )
                        {
                            sb.Append( ", " );
                        }
                        sb.Append( parentFields[i] );
                    }
                    sb.Append( ")" );
                }
            }
            sb.Append( ");" );
            // The trigger's name is the table name plus "UpdateModifiedTrigger". After any update
            // it sets Modified to CURRENT_TIMESTAMP on the row whose Id equals NEW.Id, so the
            // table also needs an Id column.
            if (IsModifiedFieldExists()) 
            {
                sb.Append("CREATE TRIGGER " + table + "UpdateModifiedTrigger ");
                sb.Append("AFTER UPDATE ON " + Table() + " ");
                sb.Append("BEGIN UPDATE " + table + " SET Modified=");
                sb.Append("CURRENT_TIMESTAMP WHERE Id=NEW.Id; END;");
            }
            String additional = AdditionalSql();
            if ( !String.IsNullOrEmpty( additional ) )
            {
                sb.Append( additional );
            }
            // Indices come last, after the table they refer to has been created in the same
            // script.
            sb.Append( DefineIndices() );
            return sb.ToString();
        }

        /// <summary>
        /// Emits non-unique indices before unique ones. A null list from either hook emits nothing
        /// for that kind.
        /// </summary>
        public String DefineIndices()
        {
            StringBuilder sb = new StringBuilder();
            IList<IList<T>> indices;
            indices = IndicesNonUnique();
            if ( indices != null )
            {
                foreach ( IList<T> index in indices )
                {
                    sb.Append( DefineIndex( index, false ) );
                }
            }
            indices = IndicesUnique();
            if ( indices != null )
            {
                foreach ( IList<T> index in indices )
                {
                    sb.Append( DefineIndex( index, true ) );
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The name joins the table and its columns, for example a table Track with index [Album,
        /// Number] gives IX_Track_Album_Number. Two indices on the same columns in the same order
        /// therefore share a name even if one is unique and one is not.
        /// </summary>
        private String DefineIndex( IList<T> index, Boolean unique )
        {
            if ( index == null )
            {
                // StringBuilder.Append of a null string appends nothing, so a null entry in an
                // index list is skipped silently.
                return null;
            }
            StringBuilder sb = new StringBuilder( "CREATE " );
            if ( unique )
            {
                sb.Append( "UNIQUE " );
            }
            // IF NOT EXISTS makes running the script again a no-op for any index whose name
            // already exists.
            sb.Append( "INDEX IF NOT EXISTS IX_" + Table() );
            foreach (T t in index)
            {
                sb.Append("_" + t);
            }
            sb.Append( " ON " + Table() + " (" );
            for ( int i = 0; i < index.Count; i++ )
            {
                if ( i > 0 )
                {
                    sb.Append( ", " );
                }
                sb.Append( index[i].ToString() );
            }
            sb.Append( "); " );
            return sb.ToString();
        }

        /// <summary>
        /// These object overloads unbox to T, which throws InvalidCastException unless the argument
        /// is a boxed T. They then dispatch to the virtual typed overloads, so subclass overrides
        /// apply.
        /// </summary>
        public Boolean IsSearchable( Object e )
        {
            return IsSearchable( (T)e );
        }

        public Boolean IsNullable( Object e )
        {
            return IsNullable( (T)e );
        }

        public DataType Type( Object e )
        {
            return Type( (T)e );
        }

        /// <summary>
        /// Case-sensitive match on the member name "Modified". It controls whether Define writes
        /// the update trigger.
        /// </summary>
        public virtual Boolean IsModifiedFieldExists() 
        {
            return new List<String>(Enum.GetNames(typeof(T))).Contains("Modified");
        }

        public virtual String AdditionalSql()
        {
            return null;
        }

        /// <summary>
        /// Builds one column fragment, for example "Title &lt;type&gt; NULL". The type text is
        /// whatever the DataType value turns into as a string.
        /// </summary>
        public String Define( T e )
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( Enum.GetName( typeof( T ), e ) + " " );
            sb.Append( Type( e ) );
            sb.Append( IsNullable( e ) ? " NULL" : " NOT NULL" );
            return sb.ToString();
        }

        /// <summary>
        /// Subclasses must describe every column. DefaultSort must not return null, because the
        /// query methods copy it with new List&lt;T&gt;(...), which throws ArgumentNullException on
        /// null.
        /// </summary>
        public abstract Boolean IsNullable( T e );
        public abstract String Label( T e );
        public abstract DataType Type( T e );
        public abstract IList<T> PrimaryKey();
        public abstract IList<T> DefaultSort();

        public virtual IList<IList<T>> IndicesNonUnique()
        {
            return null;
        }

        public virtual IList<IList<T>> IndicesUnique()
        {
            return null;
        }

        /// <summary>
        /// By default only Text columns count as searchable. Override this to add or remove
        /// columns.
        /// </summary>
        public virtual Boolean IsSearchable( T e )
        {
            return Type( e ) == DataType.Text;
        }

        /// <summary>
        /// Walks Fields in enum value order and keeps the fields that IsSearchable accepts,
        /// including any overrides.
        /// </summary>
        public List<T> SearchableFields()
        {
            List<T> fields = new List<T>();
            foreach ( Object field in Fields() )
            {
                if ( IsSearchable( field ) )
                {
                    fields.Add( (T)field );
                }
            }
            return fields;
        }

        /// <summary>
        /// A null result, which is the default, means no DEFAULT clauses. Keys missing from a
        /// dictionary simply get none.
        /// </summary>
        public virtual IDictionary<T, Object> DefaultValue()
        {
            return null;
        }

        /// <summary>
        /// A null or empty dictionary, which is the default, means no FOREIGN KEY clauses.
        /// </summary>
        public virtual IDictionary<IList<T>, IList<Object>> ForeignKey()
        {
            return null;
        }

        /// <summary>
        /// GetInternal and GetFields call this once per row read. An override can return a subclass
        /// proxy tied to this table.
        /// </summary>
        public Proxy<T> CreateProxy()
        {
            return new Proxy<T>( this );
        }

        public Proxy<T> GetOne()
        {
            return GetOne( (String)null );
        }

        public Proxy<T> GetOne( String search )
        {
            return GetOne( search, (FilterCriteria)null );
        }

        /// <summary>
        /// The params form orders by every listed field. The nullable form below orders by one
        /// field, or by DefaultSort when it is null.
        /// </summary>
        public Proxy<T> GetOne( params T[] order )
        {
            return GetOne( (String)null, order );
        }

        public Proxy<T> GetOne( T? order )
        {
            return GetOne( (String)null, order );
        }

        public Proxy<T> GetOne( string search, params T[] order )
        {
            return GetOne( search, (FilterCriteria)null, order );
        }

        public Proxy<T> GetOne( string search, T? order )
        {
            return GetOne( search, (FilterCriteria)null, order );
        }

        public Proxy<T> GetOne( T filter, Object value )
        {
            return GetOne( null, filter, value );
        }

        public Proxy<T> GetOne( String search, T filter, Object value )
        {
            // default(T?) is null, which later selects DefaultSort.
            return GetOne( search, filter, value, default(T?) );
        }
        
        public Proxy<T> GetOne( T filter, Object value, params T[] order )
        {
            return GetOne( null, filter, value, order );
        }

        public Proxy<T> GetOne( T filter, Object value, T? order )
        {
            return GetOne( null, filter, value, order );
        }

        public Proxy<T> GetOne( String search, T filter, Object value, params T[] order )
        {
            // The explicit <T> picks the generic overload. Without it, overload resolution prefers
            // this non-generic method and the call would recurse into itself.
            return GetOne<T>( search, filter, value, order );
        }

        public Proxy<T> GetOne( String search, T filter, Object value, T? order )
        {
            return GetOne<T>( search, filter, value, order );
        }

        public Proxy<T> GetOne<X>( X filter, Object value ) where X : struct
        {
            return GetOne<X>( null, filter, value );
        }

        public Proxy<T> GetOne<X>( String search, X filter, Object value ) where X : struct
        {
            return GetOne<X>( search, filter, value, default( T? ) );
        }

        public Proxy<T> GetOne<X>( X filter, Object value, params T[] order ) where X : struct
        {
            return GetOne<X>( null, filter, value, order );
        }

        public Proxy<T> GetOne<X>( X filter, Object value, T? order ) where X : struct
        {
            return GetOne<X>( null, filter, value, order );
        }

        /// <summary>
        /// The filter key is stored boxed with its own type X, which need not be T. The dictionary
        /// holds exactly one entry.
        /// </summary>
        public Proxy<T> GetOne<X>( String search, X filter, Object value, params T[] order ) where X : struct
        {
            Dictionary<Object, Object> filterParams = new Dictionary<Object, Object>( 1 );
            filterParams.Add( filter, value );
            return GetOne( search, filterParams, order );
        }

        public Proxy<T> GetOne<X>( String search, X filter, Object value, T? order ) where X : struct
        {
            Dictionary<Object, Object> filterParams = new Dictionary<Object, Object>( 1 );
            filterParams.Add( filter, value );
            return GetOne( search, filterParams, order );
        }

        public Proxy<T> GetOne( FilterCriteria criteria )
        {
            return GetOne( null, criteria );
        }

        public Proxy<T> GetOne( String search, FilterCriteria criteria )
        {
            return GetOne( search, criteria, default( T? ) );
        }

        public Proxy<T> GetOne( FilterCriteria criteria, params T[] order )
        {
            return GetOne( null, criteria, order );
        }

        public Proxy<T> GetOne( FilterCriteria criteria, T? order )
        {
            return GetOne( null, criteria, order );
        }

        public Proxy<T> GetOne( String search, FilterCriteria criteria, params T[] order )
        {
            // A null criteria becomes a null filter dictionary rather than an empty one.
            return GetOne( search, null == criteria ? null : criteria.ToDictionary(), order );
        }

        public Proxy<T> GetOne( String search, FilterCriteria criteria, T? order )
        {
            return GetOne( search, null == criteria ? null : criteria.ToDictionary(), order );
        }

        public Proxy<T> GetOne( IDictionary<Object, Object> filter )
        {
            return GetOne( null, filter, (String)null );
        }

        public Proxy<T> GetOne( String search, IDictionary<Object, Object> filter )
        {
            return GetOne( search, filter, (String)null );
        }

        public Proxy<T> GetOne( IDictionary<Object, Object> filter, params T[] order )
        {
            return GetOne( null, filter, order );
        }

        public Proxy<T> GetOne( IDictionary<Object, Object> filter, T? order )
        {
            return GetOne( null, filter, order );
        }

        /// <summary>
        /// With no order value, the (String)null cast selects the private string overload, which
        /// then falls back to DefaultSort. Otherwise the single field is turned into order text by
        /// Db.Alias.
        /// </summary>
        public Proxy<T> GetOne( String search, IDictionary<Object, Object> filter, T? order )
        {
            if ( !order.HasValue )
            {
                return GetOne( search, filter, (String)null );
            }
            return GetOne( search, filter, Db.Alias( new T[] { order.Value } ) );
        }

        public Proxy<T> GetOne( String search, IDictionary<Object, Object> filter, params T[] order )
        {
            return GetOne( search, filter, Db.Alias( order ) );
        }

        /// <summary>
        /// Requires a connection. It normalizes order so that callers may pass either bare column
        /// text or a full ORDER BY clause, then asks GetInternal for at most one row.
        /// </summary>
        private Proxy<T> GetOne( String search, IDictionary<Object, Object> filter, String order )
        {
            if ( null == _conn )
            {
                throw new NullReferenceException( "No connection specified" );
            }
            if ( String.IsNullOrEmpty( order ) )
            {
                // An empty or null order falls back to the subclass's DefaultSort, passed as an
                // array to Db.Alias.
                order = Db.Alias( new List<T>( DefaultSort() ).ToArray() );
            }
            // The check ignores leading whitespace and letter case. For example, "Title DESC"
            // becomes "ORDER BY Title DESC", while " order by Title" is left as it is.
            if ( !order.TrimStart().StartsWith( "ORDER BY", StringComparison.InvariantCultureIgnoreCase ) )
            {
                order = "ORDER BY " + order;
            }
            // one = true makes GetInternal append LIMIT 1. Either an empty list or a null one from
            // an override gives a null result here.
            IList<Proxy<T>> proxies = GetInternal( search, filter, order, true );
            if ( null != proxies && proxies.Count != 0 )
            {
                return proxies[0];
            }
            return null;
        }

        public IList<Proxy<T>> Get()
        {
            return Get( (String)null );
        }

        public IList<Proxy<T>> Get( String search )
        {
            return Get( search, (FilterCriteria)null );
        }

        public IList<Proxy<T>> Get( params T[] order )
        {
            return Get( (String)null, order );
        }

        public IList<Proxy<T>> Get( T? order )
        {
            return Get( (String)null, order );
        }

        public IList<Proxy<T>> Get( string search, params T[] order )
        {
            return Get( search, (FilterCriteria)null, order );
        }

        public IList<Proxy<T>> Get( string search, T? order )
        {
            return Get( search, (FilterCriteria)null, order );
        }

        public IList<Proxy<T>> Get( T filter, Object value )
        {
            return Get( null, filter, value );
        }

        public IList<Proxy<T>> Get( String search, T filter, Object value )
        {
            return Get( search, filter, value, default(T?) );
        }
        
        public IList<Proxy<T>> Get( T filter, Object value, params T[] order )
        {
            return Get( null, filter, value, order );
        }

        public IList<Proxy<T>> Get( T filter, Object value, T? order )
        {
            return Get( null, filter, value, order );
        }

        public IList<Proxy<T>> Get( String search, T filter, Object value, params T[] order )
        {
            return Get<T>( search, filter, value, order );
        }

        public IList<Proxy<T>> Get( String search, T filter, Object value, T? order )
        {
            return Get<T>( search, filter, value, order );
        }

        public IList<Proxy<T>> Get<X>( X filter, Object value ) where X : struct
        {
            return Get<X>( null, filter, value );
        }

        public IList<Proxy<T>> Get<X>( String search, X filter, Object value ) where X : struct
        {
            return Get<X>( search, filter, value, default( T? ) );
        }

        public IList<Proxy<T>> Get<X>( X filter, Object value, params T[] order ) where X : struct
        {
            return Get<X>( null, filter, value, order );
        }

        public IList<Proxy<T>> Get<X>( X filter, Object value, T? order ) where X : struct
        {
            return Get<X>( null, filter, value, order );
        }

        public IList<Proxy<T>> Get<X>( String search, X filter, Object value, params T[] order ) where X : struct
        {
            Dictionary<Object, Object> filterParams = new Dictionary<Object, Object>( 1 );
            filterParams.Add( filter, value );
            return Get( search, filterParams, order );
        }

        public IList<Proxy<T>> Get<X>( String search, X filter, Object value, T? order ) where X : struct
        {
            Dictionary<Object, Object> filterParams = new Dictionary<Object, Object>( 1 );
            filterParams.Add( filter, value );
            return Get( search, filterParams, order );
        }

        public IList<Proxy<T>> Get( FilterCriteria criteria )
        {
            return Get( null, criteria );
        }

        public IList<Proxy<T>> Get( String search, FilterCriteria criteria )
        {
            return Get( search, criteria, default( T? ) );
        }

        public IList<Proxy<T>> Get( FilterCriteria criteria, params T[] order )
        {
            return Get( null, criteria, order );
        }

        public IList<Proxy<T>> Get( FilterCriteria criteria, T? order )
        {
            return Get( null, criteria, order );
        }

        public IList<Proxy<T>> Get( String search, FilterCriteria criteria, params T[] order )
        {
            return Get( search, null == criteria ? null : criteria.ToDictionary(), order );
        }

        public IList<Proxy<T>> Get( String search, FilterCriteria criteria, T? order )
        {
            return Get( search, null == criteria ? null : criteria.ToDictionary(), order );
        }

        public IList<Proxy<T>> Get( IDictionary<Object, Object> filter )
        {
            return Get( null, filter, (String)null );
        }

        public IList<Proxy<T>> Get( String search, IDictionary<Object, Object> filter )
        {
            return Get( search, filter, (String)null );
        }

        public IList<Proxy<T>> Get( IDictionary<Object, Object> filter, params T[] order )
        {
            return Get( null, filter, order );
        }

        public IList<Proxy<T>> Get( IDictionary<Object, Object> filter, T? order )
        {
            return Get( null, filter, order );
        }

        public IList<Proxy<T>> Get( String search, IDictionary<Object, Object> filter, T? order )
        {
            if ( !order.HasValue )
            {
                return Get( search, filter, (String)null );
            }
            return Get( search, filter, Db.Alias( new T[] { order.Value } ) );
        }

        public IList<Proxy<T>> Get( String search, IDictionary<Object, Object> filter, params T[] order )
        {
            return Get( search, filter, Db.Alias( order ) );
        }

        /// <summary>
        /// Mirrors the private GetOne, with the same connection check and order normalization, but
        /// asks for every matching row.
        /// </summary>
        private IList<Proxy<T>> Get( String search, IDictionary<Object, Object> filter, String order )
        {
            if ( null == _conn )
            {
                throw new NullReferenceException( "No connection specified" );
            }
            if ( String.IsNullOrEmpty( order ) )
            {
                order = Db.Alias( new List<T>( DefaultSort() ).ToArray() );
            }
            if ( !order.TrimStart().StartsWith( "ORDER BY", StringComparison.InvariantCultureIgnoreCase ) )
            {
                order = "ORDER BY " + order;
            }
            return GetInternal( search, filter, order, false );
        }

        /// <summary>
        /// Virtual so that subclasses can change how rows are fetched. The command is disposed on
        /// return, and the reader is disposed before the command.
        /// </summary>
        protected virtual IList<Proxy<T>> GetInternal( String search, IDictionary<Object, Object> filter, String order, Boolean one )
        {
            using ( SQLiteCommand command = _conn.CreateCommand() )
            {
                StringBuilder query = new StringBuilder( "SELECT " + SelectAll() + " " + From() );
                // Db.ApplyFilter receives both the command and the query text, so filter values
                // can become command parameters as well as query text. Search and this table are
                // also passed.
                Db.ApplyFilter( command, query, filter, search, this );
                if ( !String.IsNullOrEmpty( order ) )
                {
                    query.Append( order );
                }
                if ( one )
                {
                    query.Append( " LIMIT 1" );
                }
                command.CommandText = query.ToString();
                using ( SQLiteDataReader reader = command.ExecuteReader() )
                {
                    List<Proxy<T>> proxies = new List<Proxy<T>>();
                    if ( reader.HasRows )
                    {
                        // The column layout of the result is read once and reused for every row,
                        // rather than computed per row.
                        IDictionary<String, IList<Int32>> fieldInfo = Proxy.Descriptor( reader );
                        while ( reader.Read() )
                        {
                            Proxy<T> proxy = CreateProxy();
                            proxy.Populate( reader, fieldInfo );
                            proxies.Add( proxy );
                        }
                    }
                    // A query with no rows returns an empty list, never null.
                    return proxies;
                }
            }
        }

        /// <summary>
        /// These wrappers turn single fields or field arrays into lists for the main overload.
        /// </summary>
        public void Update( Proxy<T> proxy, T selector, T toUpdate )
        {
            Update( proxy, new List<T>( new T[] { selector } ), new List<T>( new T[] { toUpdate } ) );
        }

        public void Update( Proxy<T> proxy, T selector, params T[] toUpdate )
        {
            Update( proxy, new List<T>( new T[] { selector } ), new List<T>( toUpdate ) );
        }

        /// <summary>
        /// Values for both the SET and WHERE parts come from the proxy itself. Null selector or
        /// toUpdate lists throw ArgumentNullException before any transaction starts.
        /// </summary>
        public void Update( Proxy<T> proxy, IList<T> selector, IList<T> toUpdate )
        {
            if ( null == selector )
            {
                throw new ArgumentNullException( "selector" );
            }
            if ( null == toUpdate )
            {
                throw new ArgumentNullException( "toUpdate" );
            }
            using ( SQLiteTransaction t = _conn.BeginTransaction() )
            {
                using ( SQLiteCommand command = _conn.CreateCommand() )
                {
                    StringBuilder query = new StringBuilder( "UPDATE " + Table() + " SET " );
                    Int32 count = 0;
                    foreach ( T field in toUpdate )
                    {
                        if ( count > 0 )
                        {
                            query.Append( ", " );
                        }
                        // SET parameters are named @param followed by the counter, for example
                        // Title=@param0, Year=@param1.
                        query.Append( field + "=@param" + count );
                        command.Parameters.AddWithValue( "@param" + count, proxy[field] );
                        count++;
                    }
                    count = 0;
                    query.Append( " WHERE " );
                    foreach ( T field in selector )
                    {
                        if ( count > 0 )
                        {
                            query.Append( " AND " );
                        }
                        // WHERE parameters put an extra 0 before the counter, for example
                        // Id=@param00. A decimal counter never starts with 0 except the lone "0",
                        // so these names cannot collide with the SET names.
                        query.Append( field + "=@param0" + count + " " );
                        command.Parameters.AddWithValue( "@param0" + count, proxy[field] );
                        count++;
                    }
                    command.CommandText = query.ToString();
                    command.ExecuteNonQuery();
                    // If ExecuteNonQuery throws, Commit is skipped and disposing the transaction
                    // rolls it back.
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// The public Delete overloads pass no transaction, so each call runs in a transaction of
        /// its own.
        /// </summary>
        public void Delete( T filter, Object value )
        {
            Delete( filter, value, null );
        }

        public void Delete( IDictionary<Object, Object> filter )
        {
            Delete( filter, null );
        }

        internal void Delete( T filter, Object value, SQLiteTransaction t )
        {
            Delete( new Dictionary<Object, Object>( 1 ) { { filter, value } }, t );
        }

        /// <summary>
        /// When t is supplied, the caller owns it and commits it. Here, only a transaction this
        /// method opened itself is committed. The hooks receive the same transaction, so their work
        /// stands or falls with the delete.
        /// </summary>
        internal void Delete( IDictionary<Object, Object> filter, SQLiteTransaction t )
        {
            Boolean supplied = null != t;
            if ( !supplied )
            {
                t = _conn.BeginTransaction();
            }
            // Disposing an own transaction that was not committed rolls it back, so a failed
            // delete leaves none open.
            using ( supplied ? null : t )
            using ( SQLiteCommand command = _conn.CreateCommand() )
            {
                // BeforeDelete runs before the rows are removed, so it can still read them. Its
                // result is handed unchanged to AfterDelete.
                List<Proxy> fromBefore = BeforeDelete( command, filter, t );
                StringBuilder query = new StringBuilder( "DELETE FROM " + Table() );
                // Unlike the query methods, deletion takes no search text, only the filter.
                Db.ApplyFilter( command, query, filter );
                command.CommandText = query.ToString();
                command.ExecuteNonQuery();
                AfterDelete( command, filter, t, fromBefore );
                if ( !supplied )
                {
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Hook that runs after the DELETE inside the same transaction. It does nothing by default.
        /// </summary>
        protected virtual void AfterDelete( SQLiteCommand command, IDictionary<Object, Object> filter, SQLiteTransaction t, List<Proxy> fromBefore )
        {
            return;
        }

        /// <summary>
        /// Hook that runs before the DELETE inside the same transaction. By default it returns
        /// null, so AfterDelete then receives null.
        /// </summary>
        protected virtual List<Proxy> BeforeDelete( SQLiteCommand command, IDictionary<Object, Object> filter, SQLiteTransaction t )
        {
            return null;
        }

        /// <summary>
        /// Inserts every proxy in one shared transaction and returns ids in input order. A failure
        /// rolls back the whole batch, because Commit is never reached. The list holds -1 for
        /// tables without a single-column primary key.
        /// </summary>
        public IList<Int64> Create( IList<Proxy<T>> proxies )
        {
            List<Int64> ids = new List<Int64>( proxies.Count );
            using ( SQLiteTransaction t = _conn.BeginTransaction() )
            {
                foreach ( Proxy<T> proxy in proxies )
                {
                    ids.Add( Create( proxy, t ) );
                }
                t.Commit();
            }
            return ids;
        }

        public Int64 Create( Proxy<T> proxy )
        {
            return Create( proxy, null );
        }

        /// <summary>
        /// Inserts only the fields that the proxy's NonNulls yields, so omitted columns take their
        /// table DEFAULT or NULL. Transaction handling matches the internal Delete.
        /// </summary>
        internal Int64 Create( Proxy<T> proxy, SQLiteTransaction t )
        {
            if ( null == proxy )
            {
                throw new ArgumentNullException( "proxy" );
            }
            Int64 id = -1;
            Boolean supplied = null != t;
            if ( !supplied )
            {
                t = _conn.BeginTransaction();
            }
            // As in Delete, an own transaction that was not committed is rolled back on dispose.
            using ( supplied ? null : t )
            using ( SQLiteCommand command = _conn.CreateCommand() )
            {
                StringBuilder columns = new StringBuilder();
                StringBuilder placeholders = new StringBuilder();
                Int32 count = 0;
                foreach ( T field in proxy.NonNulls() )
                {
                    if ( count > 0 )
                    {
                        columns.Append( ", " );
                        placeholders.Append( ", " );
                    }
                    columns.Append( field );
                    // Each parameter is named after its column, for example Title gives @Title.
                    // The SQL becomes "INSERT INTO <table>(Title, Year) VALUES (@Title, @Year)".
                    placeholders.Append( "@" + field );
                    command.Parameters.AddWithValue( "@" + field, proxy[field] );
                    count++;
                }
                command.CommandText = "INSERT INTO " + Table() + "(" + columns + ") VALUES (" + placeholders + ")";
                // A primary key with exactly one column is treated as rowid-assigned. The same
                // command then also runs SELECT last_insert_rowid(), and ExecuteScalar returns
                // that id.
                Boolean pkAutoIncrement = null != PrimaryKey() && 1 == PrimaryKey().Count;
                if ( pkAutoIncrement )
                {
                    command.CommandText += "; SELECT last_insert_rowid();";
                }
                if ( pkAutoIncrement )
                {
                    id = (Int64)command.ExecuteScalar();
                    // Enum.Parse throws ArgumentException if T has no member named exactly Id. The
                    // new id is written back into the proxy, so later Update calls keyed on Id can
                    // find the row.
                    T idField = (T)Enum.Parse( typeof( T ), "Id" );
                    proxy[idField] = id;
                }
                else
                {
                    command.ExecuteNonQuery();
                }
                // Runs after the id is known and inside the transaction, so work done by the hook
                // is rolled back together with the insert if anything fails before Commit.
                AfterCreate( command, proxy, t );
                if ( !supplied )
                {
                    t.Commit();
                }
            }
            // -1 is returned when the key is composite or absent, since no id is read back.
            return id;
        }

        protected virtual void AfterCreate( SQLiteCommand command, Proxy<T> proxy, SQLiteTransaction t )
        {
            return;
        }

        public Int64 Count()
        {
            return Count( null );
        }

        /// <summary>
        /// A null filter counts every row. The result is parsed from ExecuteScalar, and a null
        /// result counts as 0.
        /// </summary>
        public Int64 Count( IDictionary<Object, Object> filter )
        {
            using ( SQLiteCommand command = _conn.CreateCommand() )
            {
                StringBuilder query = new StringBuilder( "SELECT COUNT(*) " + From() );
                Db.ApplyFilter( command, query, filter );
                command.CommandText = query.ToString();
                Object o = command.ExecuteScalar();
                return null == o ? 0 : (Int64)o;
            }
        }

        public List<Proxy<T>> GetFields( IList<T> fields, IDictionary<Object, Object> filter, Boolean distinct, String order )
        {
            return GetFields( fields, filter, distinct, order, false );
        }

        /// <summary>
        /// Reads only the listed columns, optionally with DISTINCT, and one = true limits the
        /// result to a single row. Order normalization matches Get, but the default sort text is
        /// built with Db.Select&lt;T&gt; instead of Db.Alias.
        /// </summary>
        public List<Proxy<T>> GetFields( IList<T> fields, IDictionary<Object, Object> filter, Boolean distinct, String order, Boolean one )
        {
            if ( String.IsNullOrEmpty( order ) )
            {
                order = Db.Select<T>( "", true, new List<T>( DefaultSort() ).ToArray() );
            }
            if ( !order.TrimStart().StartsWith( "ORDER BY", StringComparison.InvariantCultureIgnoreCase ) )
            {
                order = "ORDER BY " + order;
            }
            using ( SQLiteCommand command = _conn.CreateCommand() )
            {
                StringBuilder query = new StringBuilder( "SELECT " );
                if ( distinct )
                {
                    query.Append( "DISTINCT " );
                }
                // The fields list is copied into an array for Db.Select<T>. A null list throws
                // ArgumentNullException here.
                query.Append( Db.Select<T>( new List<T>( fields ).ToArray() ) );
                query.Append( From() );
                Db.ApplyFilter( command, query, filter );
                if ( !String.IsNullOrEmpty( order ) )
                {
                    query.Append( order );
                }
                if ( one )
                {
                    query.Append( " LIMIT 1" );
                }
                command.CommandText = query.ToString();
                using ( SQLiteDataReader reader = command.ExecuteReader() )
                {
                    List<Proxy<T>> proxies = new List<Proxy<T>>();
                    if ( reader.HasRows )
                    {
                        // The reader returns only the requested columns, so each proxy is filled
                        // from those columns alone.
                        IDictionary<String, IList<Int32>> fieldInfo = Proxy.Descriptor( reader );
                        while ( reader.Read() )
                        {
                            Proxy<T> proxy = CreateProxy();
                            proxy.Populate( reader, fieldInfo );
                            proxies.Add( proxy );
                        }
                    }
                    return proxies;
                }
            }
        }

        /// <summary>
        /// The single-field overloads build a one-entry filter and default to DISTINCT with the
        /// default sort.
        /// </summary>
        public X? GetFieldOne<X>( T returnField, T filterField, Object value ) where X : struct
        {
            return GetFieldOne<X>( returnField, new Dictionary<Object, Object>( 1 ) { { filterField, value } } );
        }

        public X? GetFieldOne<X>( T field, IDictionary<Object, Object> filter ) where X : struct
        {
            return GetFieldOne<X>( field, filter, true, null );
        }

        public X? GetFieldOne<X>( T field ) where X : struct
        {
            return GetFieldOne<X>( field, null, true, null );
        }

        /// <summary>
        /// Returns null both when no row matches and when the first row's value is NULL, so the two
        /// cases cannot be told apart.
        /// </summary>
        public X? GetFieldOne<X>( T field, IDictionary<Object, Object> filter, Boolean distinct, String order ) where X : struct
        {
            IList<X?> results = GetField<X>( field, filter, distinct, order, true );
            if ( null != results && 0 != results.Count )
            {
                return results[0];
            }
            return null;
        }

        public IList<X?> GetField<X>( T returnField, T filterField, Object value ) where X : struct
        {
            return GetField<X>( returnField, new Dictionary<Object, Object>( 1 ) { { filterField, value } } );
        }

        public IList<X?> GetField<X>( T field, IDictionary<Object, Object> filter ) where X : struct
        {
            return GetField<X>( field, filter, true, null );
        }

        public IList<X?> GetField<X>( T field ) where X : struct
        {
            return GetField<X>( field, null, true, null );
        }

        public IList<X?> GetField<X>( T field, IDictionary<Object, Object> filter, Boolean distinct, String order ) where X : struct
        {
            return GetField< X>( field, filter, distinct, order, false );
        }

        /// <summary>
        /// (X?) unboxes the stored object. A null stays null, a boxed X gives its value, and any
        /// other runtime type throws InvalidCastException, so X must match the exact type held in
        /// the proxy.
        /// </summary>
        private IList<X?> GetField<X>( T field, IDictionary<Object, Object> filter, Boolean distinct, String order, Boolean one ) where X : struct
        {
            IList<Proxy<T>> proxies = GetFields( new List<T>() { field }, filter, distinct, order, one );
            List<X?> values = new List<X?>( proxies.Count );
            foreach ( Proxy<T> proxy in proxies )
            {
                values.Add( (X?)proxy[field] );
            }
            return values;
        }

        public IList<String> GetStringField( T field )
        {
            return GetStringField( field, null, true, null, false );
        }

        /// <summary>
        /// The cast to String keeps null values as null and throws InvalidCastException when a
        /// column holds something other than a string.
        /// </summary>
        public IList<String> GetStringField( T field, IDictionary<Object, Object> filter, Boolean distinct, String order, Boolean one )
        {
            IList<Proxy<T>> proxies = GetFields( new List<T>() { field }, filter, distinct, order, one );
            List<String> values = new List<String>( proxies.Count );
            foreach ( Proxy<T> proxy in proxies )
            {
                values.Add( (String)proxy[field] );
            }
            return values;
        }
    }
}
