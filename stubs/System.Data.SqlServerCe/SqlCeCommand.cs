// Replaces SqlCeCommand, SqlCeParameter and SqlCeParameterCollection of SQL Server Compact 3.5:
// the SQL CE text is turned into SQLite SQL and run through Mono.Data.Sqlite; only the
// parameters that the text names are bound, a null value as NULL.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex ParamName = new Regex(@"[@:$][\w]+");
        private SqlCeConnection connection;
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand() { CommandText = ""; }
        public SqlCeCommand(string commandText) { CommandText = commandText; }
        public SqlCeCommand(string commandText, SqlCeConnection connection) { CommandText = commandText; this.connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; }
        }

        public new SqlCeParameterCollection Parameters { get { return parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public new SqlCeTransaction Transaction { get; set; }
        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlCeTransaction)value; }
        }

        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, whereas SQL Server Compact compiles the command ahead
        /// of running it. Here a new SQLite command is built on every execution.
        /// </summary>
        public override void Prepare() { }
        public new SqlCeParameter CreateParameter() { return new SqlCeParameter(); }
        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        private SqliteCommand Build(string sql)
        {
            if (connection == null || connection.Inner == null)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is Closed.");
            SqliteCommand cmd = new SqliteCommand(sql, connection.Inner);
            if (Transaction != null)
                cmd.Transaction = Transaction.Inner;
            HashSet<string> used = new HashSet<string>(ParamName.Matches(sql).Cast<Match>().Select(m => m.Value.Substring(1)), StringComparer.OrdinalIgnoreCase);
            foreach (SqlCeParameter p in parameters)
            {
                string name = p.ParameterName ?? "";
                if (name.Length > 0 && "@:$".IndexOf(name[0]) >= 0)
                    name = name.Substring(1);
                if (!used.Contains(name))
                    continue;
                // SQL Server Compact keeps a parameter's own type. Here the value is changed to a
                // type SQLite stores: a bool becomes 1 or 0, a decimal becomes a double, and a
                // char becomes a string.
                object v = p.Value;
                if (v == null) v = DBNull.Value;
                else if (v is bool) v = (bool)v ? 1L : 0L;
                else if (v is decimal) v = (double)(decimal)v;
                else if (v is char) v = v.ToString();
                cmd.Parameters.Add(new SqliteParameter("@" + name, v));
            }
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            string sql = SqlCeDialect.Translate(CommandText);
            if (sql.Length == 0)
                return 0;
            using (SqliteCommand cmd = Build(sql))
                return Wrap(() => cmd.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            using (SqlCeDataReader r = ExecuteReader(CommandBehavior.Default))
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Build(SqlCeDialect.Translate(CommandText));
            try
            {
                SqliteDataReader r = Wrap(() => cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection));
                return new SqlCeDataReader(r, cmd, connection, behavior);
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private static T Wrap<T>(Func<T> run)
        {
            try
            {
                return run();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        private DbType? dbType;

        public SqlCeParameter() { }
        public SqlCeParameter(string name, object value) { ParameterName = name; Value = value; }

        public override DbType DbType
        {
            get { return dbType ?? (Value == null || Value is DBNull ? DbType.String : SqlCeTypes.DbTypeOf(Value.GetType())); }
            set { dbType = value; }
        }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { dbType = null; }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> list = new List<SqlCeParameter>();

        public override int Count { get { return list.Count; } }
        public override object SyncRoot { get { return list; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public SqlCeParameter Add(string name, object value)
        {
            SqlCeParameter p = new SqlCeParameter(name, value);
            list.Add(p);
            return p;
        }

        public SqlCeParameter AddWithValue(string name, object value) { return Add(name, value); }
        public override int Add(object value) { list.Add((SqlCeParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains(value as SqlCeParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        public override int IndexOf(object value) { return list.IndexOf(value as SqlCeParameter); }

        public override int IndexOf(string parameterName)
        {
            string n = (parameterName ?? "").TrimStart('@');
            return list.FindIndex(p => string.Equals((p.ParameterName ?? "").TrimStart('@'), n, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { list.Insert(index, (SqlCeParameter)value); }
        public override void Remove(object value) { list.Remove(value as SqlCeParameter); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { list.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        protected override DbParameter GetParameter(string parameterName) { return list[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { list[index] = (SqlCeParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { list[IndexOf(parameterName)] = (SqlCeParameter)value; }
    }
}
