// Replaces SqlCeEngine, RepairOption and SqlCeException of SQL Server Compact 3.5:
// a database is one SQLite file, created, checked and repaired through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        DeleteCorruptedRows = 0,
        RecoverCorruptedRows = 1,
        RecoverAllPossibleRows = 2,
        RecoverAllOrFail = 3
    }

    public class SqlCeException : DbException
    {
        public SqlCeException(string message) : base(message) { }
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>Creates a new, empty database file; the file must not exist yet.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.FilePath(LocalConnectionString);
            if (File.Exists(path))
                throw new SqlCeException("The database file already exists. [ Data Source = " + path + " ]");
            using (SqliteConnection c = SqlCeConnection.OpenFile(path))
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA user_version=35", c))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Repairs a closed database file in place: SQLite checks its integrity; a damaged file is
        /// rebuilt with VACUUM, which keeps every row that can still be read.
        /// </summary>
        public void Repair(string connectionString, RepairOption options)
        {
            string path = SqlCeConnection.FilePath(connectionString ?? LocalConnectionString);
            if (!File.Exists(path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]");
            using (SqliteConnection c = SqlCeConnection.OpenFile(path))
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA integrity_check", c))
            {
                object res;
                try { res = cmd.ExecuteScalar(); }
                catch (SqliteException e) { throw new SqlCeException("The database file is not valid. [ Data Source = " + path + " ]", e); }
                if (!"ok".Equals(res as string) && options != RepairOption.DeleteCorruptedRows)
                {
                    cmd.CommandText = "VACUUM";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
