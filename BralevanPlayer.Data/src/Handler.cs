/*
 * Opens the player's SQLite database in the working folder, keeping two older copies of the file
 * and falling back on them when the current file cannot be read. Once the file is open, the class
 * reads the stored schema version from the setting table. It then creates a fresh schema or runs
 * the upgrade steps in order up to the current version, and rebuilds an empty database if the
 * version still does not match. Entity wrappers, setting reads and writes, and transactions all
 * share the one connection the constructor opens, so the constructor must finish before any other
 * member is used.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

using Bralevan.Player.Data.Define;

namespace Bralevan.Player.Data
{
    public class Handler
    {
        #region Members

        /// <summary>
        /// The single connection that every method and every entity wrapper shares; CloseAndPurge
        /// closes it.
        /// </summary>
        private readonly SQLiteConnection _conn = null;
        /// <summary>
        /// Schema version strings, stored in the setting table under the name 'version'; each
        /// upgrade step moves the database from one to the next.
        /// </summary>
        public const string SCHEMA_20080911 = "2008.09.11";
        public const string SCHEMA_20080917 = "2008.09.17";
        public const string SCHEMA_20081118 = "2008.11.18";
        public const string SCHEMA_20081218 = "2008.12.18";
        public const string SCHEMA_20090302 = "2009.03.02";
        /// <summary>
        /// Must equal the target of the last upgrade step, because the constructor rebuilds any
        /// database whose version still differs from it after upgrading.
        /// </summary>
        public const string SCHEMA_CURRENT = SCHEMA_20090302;

        public const string SETTING_USERID = "UserId";

        /// <summary>
        /// Stays 0 until UpdateUserId finds a stored integer.
        /// </summary>
        private int _userId = 0;

        #endregion

        public Handler()
        {
            // manage db file - linked to folder of the app specific data
            string folder = Filenames.WorkingFolder;
            string filename = folder + Filenames.dbFilename;
            string filenameTemp = folder + Filenames.dbFilenameTemp;
            string filenameBackup = folder + Filenames.dbFilenameBackup;

            // Rotates three generations before opening: the temp copy is discarded, the previous
            // backup becomes the temp copy, and the current file is copied to the backup. When db
            // itself is missing, it is restored from the backup, failing that from the temp copy,
            // and failing both it is created empty on open.
            if (File.Exists(filename))
            {
                if (File.Exists(filenameTemp))
                    File.Delete(filenameTemp);
                if (File.Exists(filenameBackup))
                    File.Move(filenameBackup, filenameTemp);

                File.Copy(filename, filenameBackup);
            }
            else if (File.Exists(filenameBackup))
                File.Copy(filenameBackup, filename);
            else if (File.Exists(filenameTemp))
                File.Copy(filenameTemp, filename);

            // create or open db
            bool haveDb = File.Exists(filename);
            // SQLite creates the file on open when it does not exist, which is how an empty
            // database comes about when no copy survives.
            _conn = new SQLiteConnection("Data Source=" + filename);
            try
            {
                _conn.Open();
                // Open reads nothing from the file; reading the version shows a corrupt one here.
                GetVersion();
            }
            catch
            {
                // if current file is corrupt, move the older generation in
                if (haveDb)
                {
                    // Only reached when a file existed before opening; a failure with no file
                    // rethrows instead. The file is held until closed, and cannot be deleted open.
                    _conn.Close();
                    File.Delete(filename);

                    // The backup was just copied from the corrupt file, so the temp copy is the
                    // last good one.
                    if (File.Exists(filenameTemp))
                    {
                        // The temp copy is moved rather than copied, so if it is also unreadable it
                        // is deleted below and the next open starts an empty file.
                        File.Move(filenameTemp, filename);

                        try
                        {
                            _conn.Open();
                            GetVersion();
                        }
                        catch
                        {
                            _conn.Close();
                            File.Delete(filename);
                        }
                    }
                    // If both the current file and the temp copy failed, this open creates a new
                    // empty file, which gets a fresh schema below.
                    if (_conn.State != ConnectionState.Open)
                        _conn.Open();
                }
                else
                    throw;
            }
            // Every failure path above either reopens the connection or throws, so this branch is
            // the normal one.
            if (_conn.State == ConnectionState.Open)
            {
                // update min db if required
                string version = GetVersion();
                // GetVersion gives null when the Setting table is absent or holds no version row;
                // both count as a new database.
                if (string.IsNullOrEmpty(version))
                    // first time to create
                    CreateSchema();
                else if (version == SCHEMA_20080911)
                {
                    // update steps from version to version
                    UpdateSchema_20080911to20080917();
                    UpdateSchema_20080917to20081118();
                    UpdateSchema_20081118to20081218();
                    UpdateSchema_20081218to20090302();
                }
                else if (version == SCHEMA_20080917)
                {
                    // Each older version runs every remaining step in order; for example,
                    // 2008.09.17 goes through three steps and ends at 2009.03.02. Each step
                    // expects the schema the previous one left.
                    UpdateSchema_20080917to20081118();
                    UpdateSchema_20081118to20081218();
                    UpdateSchema_20081218to20090302();
                }
                else if (version == SCHEMA_20081118)
                {
                    UpdateSchema_20081118to20081218();
                    UpdateSchema_20081218to20090302();
                }
                else if (version == SCHEMA_20081218)
                {
                    UpdateSchema_20081218to20090302();
                }

                // if unknown version or update fail, create empty again
                if (GetVersion() != SCHEMA_CURRENT)
                {
                    // Closing first releases the file so it can be deleted; reopening then creates
                    // an empty file that CreateSchema fills, and all stored data is lost.
                    _conn.Close();
                    File.Delete(filename);
                    _conn.Open();
                    CreateSchema();
                }
            }
            else
                throw new DataException();
        }

        #region Schema Updates

        /// <summary>
        /// Adds the disc table. The version row is written inside the same transaction, so it
        /// commits only together with the new table.
        /// </summary>
        private void UpdateSchema_20080911to20080917()
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                // disc table added
                command.CommandText = (new Disc()).Define();
                command.ExecuteNonQuery();

                UpdateVersion(SCHEMA_20080917);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Rebuilds the track table from a new definition while keeping its rows, drops
        /// genreinclusion and recreates the indices of all tables, all in one transaction.
        /// </summary>
        private void UpdateSchema_20080917to20081118()
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                // tip to modify text columns in sqlite - copy, destroy tabe, recreate, insert, destroy temp copy
                command.CommandText = "create temp table temp_table as select * from track; drop table track;";
                command.ExecuteNonQuery();

                // changes to text (varchar) columns
                command.CommandText = Db.NewTrack().Define(new List<object>(new object[] { Track.Field.StoreUrl }));
                command.ExecuteNonQuery();

                // 'insert … select *' copies by column position, so the recreated track table must
                // have the same number and order of columns as the temporary copy.
                command.CommandText = "insert into track select * from temp_table; drop table temp_table;";
                command.ExecuteNonQuery();

                // genreinclusion table dropped due to internal changes
                command.CommandText = "drop table genreinclusion;";
                command.ExecuteNonQuery();

                // index changes
                foreach (var table in Db.Tables())
                {
                    // Tables with no index definition are skipped, and a failing index statement
                    // is swallowed so the remaining indices and the version update still run.
                    var index = table.DefineIndices();
                    if (!string.IsNullOrEmpty(index))
                    {
                        command.CommandText = index;
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch { }
                    }
                }

                UpdateVersion(SCHEMA_20081118);
                transaction.Commit();
            }
        }

        private void UpdateSchema_20081118to20081218()
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                // Adding a column at the end leaves existing rows with a null StoreUrl and keeps
                // later positional copies in step.
                command.CommandText = "alter table track add column " + Db.NewTrack().Define(Track.Field.StoreUrl);
                command.ExecuteNonQuery();

                UpdateVersion(SCHEMA_20081218);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Rebuilds album, work and track from their current definitions, each by copying,
        /// dropping, recreating and reinserting by position, so each new definition must keep the
        /// old column count and order.
        /// </summary>
        private void UpdateSchema_20081218to20090302()
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                // tip to modify numeric columns in sqlite - copy, destroy tabe, recreate, insert, destroy temp copy
                command.CommandText = "create temp table temp_table as select * from album; drop table album;";
                command.ExecuteNonQuery();

                // changes to text (varchar) columns
                command.CommandText = new Album().Define();
                command.ExecuteNonQuery();

                command.CommandText = "insert into album select * from temp_table; drop table temp_table;";
                command.ExecuteNonQuery();


                // tip to modify numeric columns in sqlite - copy, destroy tabe, recreate, insert, destroy temp copy
                command.CommandText = "create temp table temp_table as select * from work; drop table work;";
                command.ExecuteNonQuery();

                // changes to text (varchar) columns
                command.CommandText = new Work().Define();
                command.ExecuteNonQuery();

                command.CommandText = "insert into work select * from temp_table; drop table temp_table;";
                command.ExecuteNonQuery();


                // tip to modify numeric columns in sqlite - copy, destroy tabe, recreate, insert, destroy temp copy
                command.CommandText = "create temp table temp_table as select * from track; drop table track;";
                command.ExecuteNonQuery();

                // changes to text (varchar) columns
                command.CommandText = new Track().Define();
                command.ExecuteNonQuery();

                command.CommandText = "insert into track select * from temp_table; drop table temp_table;";
                command.ExecuteNonQuery();


                // The version moves forward only if every rebuild above succeeded: an exception
                // skips Commit, and disposing the uncommitted transaction rolls it back.
                UpdateVersion(SCHEMA_20090302);
                transaction.Commit();
            }
        }

        #endregion

        /// <summary>
        /// Returns the stored value for name, or null when no row matches, because ExecuteScalar
        /// then returns null.
        /// </summary>
        public string GetSetting(string name)
        {
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                command.CommandText = "select value from setting where name=?";
                SQLiteParameter param_name = command.CreateParameter();
                param_name.Value = name;
                command.Parameters.Add(param_name);
                return (string)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Replaces any rows for name with one new row by deleting and then inserting. The
        /// parameters are cleared between the two statements because the insert binds two fresh
        /// ones.
        /// </summary>
        public void SaveSetting(string name, string value)
        {
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                command.CommandText = "delete from setting where name=?";
                SQLiteParameter param_name = command.CreateParameter();
                param_name.Value = name;
                command.Parameters.Add(param_name);
                command.ExecuteNonQuery();
                command.Parameters.Clear();

                command.CommandText = "insert into setting (name, value) values (?,?)";
                param_name = command.CreateParameter();
                param_name.Value = name;
                command.Parameters.Add(param_name);
                SQLiteParameter param_value = command.CreateParameter();
                param_value.Value = value;
                command.Parameters.Add(param_value);
                command.ExecuteNonQuery();
            }
        }

        public int UserId
        {
            get { return _userId; }
        }

        /// <summary>
        /// Leaves the current id unchanged when the setting is missing or not an integer, for
        /// example a stored '42x'.
        /// </summary>
        public void UpdateUserId()
        {
            string userId = this.GetSetting(SETTING_USERID);
            int value;
            if (!string.IsNullOrEmpty(userId) && int.TryParse(userId, out value))
                _userId = value;
        }

        #region Private Methods

        /// <summary>
        /// Called only inside the creation and upgrade transactions, so the version row commits
        /// together with the schema change it records.
        /// </summary>
        private void UpdateVersion(string version)
        {
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                // clear out old value
                command.CommandText = "delete from setting where name='version'";
                command.ExecuteNonQuery();

                command.CommandText = "insert into setting (name, value) values (?,?)";
                SQLiteParameter param_key = command.CreateParameter();
                param_key.Value = "version";
                command.Parameters.Add(param_key);
                SQLiteParameter param_value = command.CreateParameter();
                param_value.Value = version;
                command.Parameters.Add(param_value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops and recreates every table from Db.Tables, seeds the genre table with 17 names, and
        /// stamps the current version, all in one transaction.
        /// </summary>
        private void CreateSchema()
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            {
                foreach (IDb db in Db.Tables())
                {
                    using (SQLiteCommand command = _conn.CreateCommand())
                    {
                        command.CommandText = "drop table if exists " + db.Table();
                        command.ExecuteNonQuery();
                    }
                    using (SQLiteCommand command = _conn.CreateCommand())
                    {
                        command.CommandText = db.Define();
                        command.ExecuteNonQuery();
                    }
                }

                using (SQLiteCommand command = _conn.CreateCommand())
                {
                    // One parameter is bound once and reused for every insert; only its value
                    // changes per genre.
                    command.CommandText = "insert into genre (name) values (?)";
                    SQLiteParameter param = command.CreateParameter();
                    command.Parameters.Add(param);

                    string[] genres = new string[] {
                        "Symphony",
                        "Concerto",
                        "Orchestral",
                        "Light Music",
                        "Chamber Music",
                        "Instrumental",
                        "Choral",
                        "Vocal",
                        "Ballet",
                        "Opera",
                        "Operetta",
                        "Musical",
                        "Stage Work",
                        "Film Score",
                        "Collection",
                        "Lieder & Song",
                        "Other"
                    };
                    foreach (string genre in genres)
                    {
                        param.Value = genre;
                        command.ExecuteNonQuery();
                    }
                }

                UpdateVersion(SCHEMA_CURRENT);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns null when the Setting table is absent, and otherwise the stored version, which
        /// is null if no version row exists. The constructor also calls it just to force a read,
        /// which fails on a corrupt file.
        /// </summary>
        private string GetVersion()
        {
            using (SQLiteCommand command = _conn.CreateCommand())
            {
                command.CommandText = "select name from sqlite_master where name='Setting'";
                object value = command.ExecuteScalar();
                if (string.IsNullOrEmpty((string)value))
                    return null;

                command.CommandText = "select value from setting where name='version'";
                value = command.ExecuteScalar();
                return (string)value;
            }
        }

        /// <summary>
        /// Runs d inside a transaction on the shared connection: true commits, false rolls back,
        /// and an exception rolls back and is swallowed so the call returns false. Work done by d
        /// must use this handler's connection to take part in the transaction.
        /// </summary>
        public bool InTransaction(TransactionDelegate d)
        {
            using (SQLiteTransaction transaction = _conn.BeginTransaction())
            {
                try
                {
                    bool success = d();
                    if (success)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                    return success;
                }
                catch
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }

        public delegate bool TransactionDelegate();

        #endregion

        #region Entities

        /// <summary>
        /// Each entity property builds a new wrapper over the shared connection on every read.
        /// </summary>
        public Album Album
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Album(_conn); }
        }

        public Genre Genre
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Genre(_conn); }
        }

        public Playlist Playlist
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Playlist(_conn); }
        }

        public PlaylistItem PlaylistItem
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new PlaylistItem(_conn); }
        }

        public Setting Setting
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Setting(_conn); }
        }

        public Track Track
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Track(_conn); }
        }

        public Work Work
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Work(_conn); }
        }

        public Disc Disc
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Disc(_conn); }
        }

        #endregion

        /// <summary>
        /// Closes the connection first so the files are released, then deletes the whole working
        /// folder recursively, including the database, its backup and temp copies, and the album
        /// images; the connection stays closed afterwards.
        /// </summary>
        public void CloseAndPurge()
        {
            _conn.Close();

            Directory.Delete(Filenames.WorkingFolder, true);
        }
    }
}
