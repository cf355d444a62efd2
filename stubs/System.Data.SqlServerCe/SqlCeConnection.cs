// Replaces SqlCeConnection and SqlCeTransaction of SQL Server Compact 3.5: a connection to one
// SQLite file through Mono.Data.Sqlite, no pooling, so a closed file can be copied or deleted.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString = "";
        internal SqliteConnection Inner;
        // readers still open are closed with the connection, so that the file is let go
        internal readonly List<SqlCeDataReader> Readers = new List<SqlCeDataReader>();

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (Inner != null)
                    throw new InvalidOperationException("The connection is open.");
                connectionString = value ?? "";
            }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return FilePath(connectionString); } }
        public override string ServerVersion { get { return "3.5.8080.0"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public override void Open()
        {
            if (Inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string path = FilePath(connectionString);
            if (path.Length == 0 || !File.Exists(path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]");
            try
            {
                Inner = OpenFile(path);
            }
            catch (SqliteException e)
            {
                throw new SqlCeException("The database file cannot be opened. [ Data Source = " + path + " ]", e);
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (Inner == null)
                return;
            foreach (SqlCeDataReader r in Readers.ToArray())
                r.Close();
            Inner.Close();
            Inner.Dispose();
            Inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            // The isolation level is only recorded on the wrapper and reported back. The SQLite
            // transaction is begun the same way for every level, whereas SQL Server Compact runs
            // the transaction at the level asked for.
            return new SqlCeTransaction(this, Inner.BeginTransaction(), isolationLevel);
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>Opens the SQLite file itself (created if missing).</summary>
        internal static SqliteConnection OpenFile(string path)
        {
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = path;
            b.Version = 3;
            b.Pooling = false;
            SqliteConnection c = new SqliteConnection(b.ToString());
            c.Open();
            return c;
        }

        /// <summary>
        /// The file named by "Data Source" (forms: "Data Source = x", "Data Source=\"x\";");
        /// backslashes become slashes and the name is matched case-insensitively on disk, the way
        /// the Windows paths of the callers mean it.
        /// </summary>
        internal static string FilePath(string connectionString)
        {
            string path = "";
            foreach (KeyValuePair<string, string> kv in Parse(connectionString ?? ""))
            {
                string key = kv.Key.Replace(" ", "").ToLowerInvariant();
                if (key == "datasource" || key == "file")
                    path = kv.Value;
            }
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            if (path.Length > 0 && !File.Exists(path))
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                string name = Path.GetFileName(path);
                if (Directory.Exists(dir))
                {
                    string found = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
                    if (found != null)
                        path = found;
                }
            }
            return path;
        }

        private static IEnumerable<KeyValuePair<string, string>> Parse(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                int eq = s.IndexOf('=', i);
                if (eq < 0)
                    yield break;
                string key = s.Substring(i, eq - i).Trim(' ', '\t', ';');
                i = eq + 1;
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                string value;
                if (i < s.Length && (s[i] == '"' || s[i] == '\''))
                {
                    char q = s[i];
                    int end = s.IndexOf(q, i + 1);
                    if (end < 0) end = s.Length;
                    value = s.Substring(i + 1, end - i - 1);
                    i = end + 1;
                    int semi = s.IndexOf(';', Math.Min(i, s.Length));
                    i = semi < 0 ? s.Length : semi + 1;
                }
                else
                {
                    int semi = s.IndexOf(';', i);
                    if (semi < 0) semi = s.Length;
                    value = s.Substring(i, semi - i).Trim();
                    i = semi + 1;
                }
                yield return new KeyValuePair<string, string>(key, value);
            }
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;
        private readonly IsolationLevel level;
        internal SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel level)
        {
            this.connection = connection;
            Inner = inner;
            this.level = level == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : level;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return level; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }
}
