/*
 * Builds SQLite query text from enum types that stand for tables and columns. The enum's type name
 * (or its declaring class's name when the enum is called Field) is the table, and each member's
 * name is a column. Select and Alias build column lists with "table_column" aliases, From and Join
 * build FROM and JOIN clauses, and ApplyFilter appends a WHERE clause while adding matching
 * @paramN parameters to the command. Callers join these fragments in SQL order; ApplyFilter
 * numbers its parameters from @param0 on each call.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;

namespace Bralevan.Player.Data.Define {
    /// <summary>
    /// Base for table classes; the parameterless constructor leaves _conn null, so only the other
    /// constructor supplies a connection.
    /// </summary>
    public abstract class Db {
        /// <summary>
        /// SQLite keywords usable as column defaults, plus the message for a field without a
        /// declared type.
        /// </summary>
        protected const string DEFAULT_DATE = "CURRENT_DATE";
        protected const string DEFAULT_STAMP = "CURRENT_TIMESTAMP";
        protected const string DEFAULT_TIME = "CURRENT_TIME";
        protected const string ERROR_NOTYPE = "Field type not defined";
        protected readonly SQLiteConnection _conn;

        protected Db() {
        }

        protected Db(SQLiteConnection conn) {
            _conn = conn;
        }

        /// <summary>
        /// Both sides of the ON condition are qualified by their table names.
        /// </summary>
        public static string Join<X, Y>(JoinType j, X source, Y dest) where X : struct where Y : struct {
            return Join<X, Y>(j, source, null, dest, null);
        }

        /// <summary>
        /// Example: Join(JoinType.Left, Album.Field.Id, Track.Field.AlbumId) gives "LEFT JOIN Track
        /// ON Album.Id=Track.AlbumId ". An empty-string alias, unlike null, leaves that column
        /// unqualified.
        /// </summary>
        public static string Join<X, Y>(JoinType j, X source, string sourceAlias, Y dest, string destAlias) where X : struct where Y : struct {
            StringBuilder q = new StringBuilder();
            q.Append(j.ToString().ToUpperInvariant() + " JOIN ");
            q.Append(Table<Y>(destAlias) + " ON ");
            if (sourceAlias == null) {
                sourceAlias = Table<X>();
            }
            if (destAlias == null) {
                destAlias = Table<Y>();
            }
            if (!string.IsNullOrEmpty(sourceAlias)) {
                q.Append(sourceAlias + ".");
            }
            q.Append(source + "=");
            if (!string.IsNullOrEmpty(destAlias)) {
                q.Append(destAlias + ".");
            }
            q.Append(dest + " ");
            return q.ToString();
        }

        /// <summary>
        /// Skips null or empty fragments, joins the rest with ", " and adds a trailing space; with
        /// nothing left it returns "".
        /// </summary>
        public static string Select(params string[] select) {
            StringBuilder q = new StringBuilder();
            foreach (string x in select) {
                if (!string.IsNullOrEmpty(x)) {
                    if (q.Length > 0) {
                        q.Append(", ");
                    }
                    q.Append(x);
                }
            }
            if (q.Length > 0) {
                q.Append(" ");
            }
            return q.ToString();
        }

        /// <summary>
        /// Emits only the "table_column" alias names, not the "table.column" source part.
        /// </summary>
        public static string Alias<T>(params T[] e) where T : struct {
            return Select<T>(true, e);
        }

        public static string Alias<T>(string alias, T e) where T : struct {
            return Select<T>(alias, true, e);
        }

        public static string Select<T>(params T[] e) where T : struct {
            return Select<T>(false, e);
        }

        /// <summary>
        /// A null alias here makes the column prefix fall back to the table name.
        /// </summary>
        public static string Select<T>(bool aliasOnly, params T[] e) where T : struct {
            return Select<T>(null, aliasOnly, e);
        }

        protected static void ApplyFilter(SQLiteCommand command, StringBuilder q, IDictionary<object, object> filter) {
            ApplyFilter(command, q, filter, null, null);
        }

        /// <summary>
        /// "WHERE 1=1" lets every condition start with AND. The whole clause, search text included,
        /// is written only when filter has entries. Keys must be enum members nested in a class,
        /// whose name becomes the table qualifier.
        /// </summary>
        protected static void ApplyFilter(SQLiteCommand command, StringBuilder q, IDictionary<object, object> filter, string searchText, params IDb[] searchTables) {
            int idx = 0;
            if (filter != null && filter.Count > 0) {
                q.Append(" WHERE 1=1 ");
                foreach (object key in filter.Keys) {
                    object o = filter[key];
                    // Ids read with GetField<long> come as long?; they filter like plain longs.
                    if (o is IList<long?>) {
                        // A null element makes .Value throw an InvalidOperationException.
                        o = new List<long?>((IList<long?>)o).ConvertAll(v => v.Value);
                    }
                    q.Append("AND " + key.GetType().DeclaringType.Name + "." + key);
                    if (o is IList<long>) {
                        IList<long> v = (IList<long>)o;
                        if (v.Count > 0) {
                            // The sign of the first id picks IN or NOT IN, and every id is passed
                            // as its absolute value. Example: {-3, -5} gives "NOT IN(@param0,
                            // @param1)" bound to 3 and 5.
                            if (v[0] < 0) {
                                q.Append(" NOT");
                            }
                            q.Append(" IN(");
                            for (int i = 0; i < v.Count; i++) {
                                if (i > 0) {
                                    q.Append(", ");
                                }
                                AddParameter(command, q, ref idx, Math.Abs(v[i]));
                            }
                            q.Append(") ");
                        }
                    }
                    else if (o is ExtendedValue) {
                        ExtendedValue ev = (ExtendedValue)o;
                        // Only the Null kind is handled, with None giving IS NULL and Not giving
                        // IS NOT NULL; any other kind or operation throws.
                        if (ev.Type == ExtendedValueType.Null) {
                            switch (ev.Operation) {
                            case ExtendedValueOperation.None:
                                q.Append(" IS NULL ");
                                break;
                            case ExtendedValueOperation.Not:
                                q.Append(" IS NOT NULL ");
                                break;
                            default:
                                throw new InvalidOperationException();
                            }
                        }
                        else {
                            throw new InvalidOperationException();
                        }
                    }
                    else if (o == null) {
                        // A null value becomes IS NULL, because "= NULL" never matches in SQL.
                        q.Append(" IS NULL ");
                    }
                    else {
                        q.Append("=");
                        AddParameter(command, q, ref idx, o);
                        q.Append(" ");
                    }
                }
                // Each space-separated word adds one "AND (1=0 OR col LIKE ...)" group, so every
                // word must match at least one searchable column. Example: "blue moon" gives two
                // groups bound to "%blue%" and "%moon%". Repeated spaces give empty words, which
                // are skipped.
                if (!string.IsNullOrEmpty(searchText) && searchTables.Length > 0) {
                    string[] words = searchText.Split(' ');
                    foreach (string s in words) {
                        if (!string.IsNullOrEmpty(s)) {
                            q.Append("AND (1=0");
                            foreach (IDb d in searchTables) {
                                foreach (object field in d.Fields()) {
                                    if (d.IsSearchable(field)) {
                                        q.Append(" OR " + field.GetType().DeclaringType.Name + "." + field + " LIKE ");
                                        AddParameter(command, q, ref idx, "%" + s + "%");
                                    }
                                }
                            }
                            q.Append(") ");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the placeholder into the SQL and binds the value under the same name, then
        /// advances the counter shared through ref, so placeholders never repeat within one
        /// ApplyFilter call.
        /// </summary>
        private static void AddParameter(SQLiteCommand command, StringBuilder q, ref int index, object value) {
            q.Append("@param" + index);
            command.Parameters.AddWithValue("@param" + index, value);
            index++;
        }

        /// <summary>
        /// Each column is written as "table.col table_col", or only "table_col" when aliasOnly is
        /// set. With an empty table both parts are the bare column name. Unlike the generic
        /// overload, a trailing space is added.
        /// </summary>
        public static string Select(string table, bool aliasOnly, params object[] fields) {
            if (fields == null || fields.Length == 0) {
                return string.Empty;
            }
            StringBuilder q = new StringBuilder();
            if (string.IsNullOrEmpty(table)) {
                table = string.Empty;
            }
            for (int i = 0; i < fields.Length; i++) {
                if (i > 0) {
                    q.Append(", ");
                }
                if (!aliasOnly) {
                    if (table.Length > 0) {
                        q.Append(table + ".");
                    }
                    q.Append(fields[i] + " ");
                }
                if (table.Length > 0) {
                    q.Append(table + "_");
                }
                q.Append(fields[i]);
            }
            if (q.Length > 0) {
                q.Append(" ");
            }
            return q.ToString();
        }

        /// <summary>
        /// Example: alias "t" with Track.Field.Title gives "t.Title t_Title". An empty alias gives
        /// "Title Title", and null falls back to the table name.
        /// </summary>
        public static string Select<T>(string alias, bool aliasOnly, params T[] e) where T : struct {
            if (e == null || e.Length == 0) {
                return string.Empty;
            }
            StringBuilder q = new StringBuilder();
            if (alias == null) {
                alias = Table<T>();
            }
            for (int i = 0; i < e.Length; i++) {
                if (i > 0) {
                    q.Append(", ");
                }
                if (!aliasOnly) {
                    if (alias.Length > 0) {
                        q.Append(alias + ".");
                    }
                    q.Append(e[i] + " ");
                }
                if (alias.Length > 0) {
                    q.Append(alias + "_");
                }
                q.Append(e[i]);
            }
            return q.ToString();
        }

        public static string From<T>() where T : struct {
            return From<T>(null);
        }

        public static string From<T>(string alias) where T : struct {
            // Example: From<Track.Field>("t") gives " FROM Track t ".
            return " FROM " + Table<T>(alias) + " ";
        }

        public static string SelectAll<T>() where T : struct {
            return SelectAll<T>(null);
        }

        public static string SelectAll<T>(string alias) where T : struct {
            // Turns every name of enum T back into its value so the whole column set can be
            // selected.
            string[] names = Enum.GetNames(typeof(T));
            List<T> list = new List<T>(names.Length);
            foreach (string name in names) {
                list.Add((T)Enum.Parse(typeof(T), name));
            }
            return Select<T>(alias, false, list.ToArray());
        }

        public static string Table<T>() where T : struct {
            return Table<T>(null);
        }

        public static string Table<T>(string alias) where T : struct {
            string s = typeof(T).Name;
            // A nested enum named Field takes the name of its enclosing class, so Track.Field maps
            // to "Track"; enums with other names are used as they are.
            if (s.Equals("Field")) {
                s = typeof(T).DeclaringType.Name;
            }
            if (!string.IsNullOrEmpty(alias)) {
                // The alias follows the table after a space, as SQL expects in FROM and JOIN.
                s = s + " " + alias;
            }
            return s;
        }

        /// <summary>
        /// Each call returns a new list with fresh instances of all eight table types.
        /// </summary>
        public static IList<IDb> Tables() {
            IDb[] list = {
                new Album(), new Genre(), new Playlist(), new PlaylistItem(), new Setting(), new Track(), new Work(), new Disc()
            };
            return new List<IDb>(list);
        }

        /// <summary>
        /// Factory methods that each return a new instance of one table type.
        /// </summary>
        public static Album NewAlbum() {
            return new Album();
        }

        public static Genre NewGenre() {
            return new Genre();
        }

        public static Playlist NewPlaylist() {
            return new Playlist();
        }

        public static PlaylistItem NewPlaylistItem() {
            return new PlaylistItem();
        }

        public static Setting NewSetting() {
            return new Setting();
        }

        public static Track NewTrack() {
            return new Track();
        }

        public static Work NewWork() {
            return new Work();
        }

        public static Disc NewDisc() {
            return new Disc();
        }
    }
}
