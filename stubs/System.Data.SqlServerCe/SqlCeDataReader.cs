// Replaces SqlCeDataReader of SQL Server Compact 3.5: reads a Mono.Data.Sqlite result and gives
// the CLR types of the SQL CE column types, with the key information of the base tables.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;
        private readonly SqliteCommand innerCommand;
        private readonly SqlCeConnection connection;
        private readonly CommandBehavior behavior;
        private Type[] types;
        private bool closed;
        private bool peeked, peekedRow, started, onRow;

        internal SqlCeDataReader(SqliteDataReader inner, SqliteCommand innerCommand, SqlCeConnection connection, CommandBehavior behavior)
        {
            this.inner = inner;
            this.innerCommand = innerCommand;
            this.connection = connection;
            this.behavior = behavior;
            if (connection != null)
                connection.Readers.Add(this);
        }

        /// <summary>
        /// A column declared in its table takes the CLR type of its declaration. An expression or
        /// aggregate takes its type from the value in the first row, whereas SQL Server Compact
        /// types it from the expression itself. For example, a long 42 gives int and a long
        /// 5000000000 gives long. An ISO date text gives DateTime. With no row or a null value, the
        /// SQLite field type is used, with long read as int.
        /// </summary>
        private Type ColumnType(int i)
        {
            if (types == null || types.Length != inner.FieldCount)
                types = new Type[inner.FieldCount];
            if (types[i] == null)
            {
                Type t = SqlCeTypes.ClrType(inner.GetDataTypeName(i));
                if (t == null)
                {
                    // an expression or aggregate: the type of its value in the first row
                    object first = Peek() || onRow ? inner.GetValue(i) : null;
                    if (first is long)
                        t = (long)first >= int.MinValue && (long)first <= int.MaxValue ? typeof(int) : typeof(long);
                    else if (first is string)
                        t = SqlCeTypes.LooksLikeDate(first) ? typeof(DateTime) : typeof(string);
                    else if (first != null && !(first is DBNull))
                        t = first.GetType();
                    else
                    {
                        t = inner.GetFieldType(i);
                        if (t == typeof(long)) t = typeof(int);
                    }
                }
                types[i] = t;
            }
            return types[i];
        }

        /// <summary>Steps to the first row before Read (once), so that its values give the types.</summary>
        private bool Peek()
        {
            if (!peeked && !started && (behavior & CommandBehavior.SchemaOnly) == 0)
            {
                peeked = true;
                peekedRow = inner.Read();
            }
            return peeked && peekedRow;
        }

        private bool Declared(int i)
        {
            return SqlCeTypes.ClrType(inner.GetDataTypeName(i)) != null;
        }

        public override object GetValue(int i)
        {
            object raw = inner.GetValue(i);
            if (Declared(i))
                return SqlCeTypes.Convert(raw, ColumnType(i));
            Type t = ColumnType(i);
            if (t == typeof(DateTime) || (t == typeof(object) && SqlCeTypes.LooksLikeDate(raw)))
                return SqlCeTypes.Convert(raw, typeof(DateTime));
            if (t == typeof(double) && raw is long)
                return (double)(long)raw;
            if (t == typeof(long))
                return raw;
            return SqlCeTypes.Convert(raw, null);
        }

        public override Type GetFieldType(int i) { return ColumnType(i); }
        public override string GetDataTypeName(int i)
        {
            string t = SqlCeTypes.BaseName(inner.GetDataTypeName(i)).ToLowerInvariant();
            return t.Length > 0 ? t : ColumnType(i).Name;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int i) { return GetValue(i) is DBNull; }
        public override bool GetBoolean(int i) { return (bool)GetValue(i); }
        public override byte GetByte(int i) { return System.Convert.ToByte(GetValue(i)); }
        public override char GetChar(int i) { return GetString(i)[0]; }
        public override DateTime GetDateTime(int i) { return (DateTime)GetValue(i); }
        public override decimal GetDecimal(int i) { return System.Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return System.Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return System.Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public override short GetInt16(int i) { return System.Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return System.Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return System.Convert.ToInt64(GetValue(i)); }
        public override string GetString(int i) { return (string)GetValue(i); }

        public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            byte[] b = (byte[])GetValue(i);
            if (buffer == null) return b.Length;
            int n = (int)Math.Max(0, Math.Min(length, b.Length - fieldOffset));
            Array.Copy(b, fieldOffset, buffer, bufferoffset, n);
            return n;
        }

        public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            string s = GetString(i);
            if (buffer == null) return s.Length;
            int n = (int)Math.Max(0, Math.Min(length, s.Length - fieldoffset));
            s.CopyTo((int)fieldoffset, buffer, bufferoffset, n);
            return n;
        }

        public override string GetName(int i) { return inner.GetName(i); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override object this[int i] { get { return GetValue(i); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override int VisibleFieldCount { get { return inner.VisibleFieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override int Depth { get { return 0; } }
        public override bool Read()
        {
            if (peeked && !started)
            {
                started = true;
                return onRow = peekedRow;
            }
            started = true;
            return onRow = inner.Read();
        }

        public override bool NextResult()
        {
            types = null;
            peeked = started = onRow = false;
            return inner.NextResult();
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        /// <summary>SQLite's schema of the result, with the SQL CE column types.</summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = inner.GetSchemaTable();
            foreach (DataRow row in schema.Rows)
            {
                int i = System.Convert.ToInt32(row["ColumnOrdinal"]);
                if (i >= inner.FieldCount)
                    continue;
                Type t = ColumnType(i);
                row["DataType"] = t;
                row["ProviderType"] = (int)SqlCeTypes.DbTypeOf(t);
                row["IsLong"] = SqlCeTypes.IsLong(inner.GetDataTypeName(i));
                row["DataTypeName"] = GetDataTypeName(i);
                if (schema.Columns.Contains("ProviderSpecificDataType"))
                    row["ProviderSpecificDataType"] = t;
            }
            schema.AcceptChanges();
            return schema;
        }

        public override void Close()
        {
            if (closed)
                return;
            closed = true;
            if (connection != null)
                connection.Readers.Remove(this);
            inner.Close();
            innerCommand.Dispose();
            if ((behavior & CommandBehavior.CloseConnection) != 0 && connection != null)
                connection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
