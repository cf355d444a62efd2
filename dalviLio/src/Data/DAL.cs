using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using dalviLio.General;
using dalviLio.Internal;
using System.Data.SqlServerCe;
using System.Reflection;

namespace dalviLio.Data
{
    /// <summary>
    /// Wraps one ADO.NET provider that is chosen by its invariant name. Every query method locks
    /// lockConn, opens the stored connection if it is not open, runs the command, and closes the
    /// connection afterwards only when CloseConnection is true and no transaction is given.
    /// </summary>
    public class DAL : IDisposable, ICloneable
    {
        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;
        private readonly string _providerName;
        private DbConnection _connection;

        /// <summary>
        /// Logovací součást, do které se ukládají všechny prováděné dotazy. Pokud je null = nelogují se. Defaultní log.
        /// </summary>
        public Log DebugLog { get; set; }

        /// <summary>
        /// Zámek připojení
        /// </summary>
        private object lockConn = new object();

        #region Konstruktory a inicializace

        /// <summary>
        /// Konstruktor třídy DAL
        /// </summary>
        /// <param name="connectionString">Řetězec s parametry připojení</param>
        /// <param name="providerName">Název providera</param>
        public DAL(string connectionString, string providerName)
        {
            // Runs before any field is set, so when Security.Test throws, no factory or connection
            // gets created.
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            // This constructor keeps the connection open between queries. The query methods reopen
            // it only when they find it in a state other than Open.
            CloseConnection = false;

            _connectionString = connectionString;
            _providerName = providerName;
            _factory = DbProviderFactories.GetFactory(providerName);

            // Connection builds a new DbConnection on every read. This field holds the one
            // instance that the query methods share.
            _connection = Connection;
            _connection.Open();
        }


        /// <summary>
        /// Konstruktor třídy DAL, singleuser - bere si plnou režii na otevírání, čtení a zavírání připojení, nedoporučuje se pro velké množství dotazů. Ale pro MUTLIUSER je to nutnost!!
        /// </summary>
        /// <param name="connectionString"></param>
        public DAL(string connectionString)
        {
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            // Every query opens and closes the connection again, so instances with separate
            // connections do not hold a file open between calls.
            CloseConnection = true;

            _connectionString = connectionString;
            _providerName = "System.Data.SqlServerCe";
            _factory = new SqlCeProviderFactory();

            _connection = Connection;
            _connection.Open();
            // The Open call only checks that the connection string works. The connection is then
            // left closed until the first query.
            _connection.Close();
        }
        #endregion

        #region Query metody

        /// <summary>
        /// Builds a named parameter. A null value becomes DBNull.Value because the providers reject
        /// a null Value.
        /// </summary>
        private DbParameter GetParameter(string parameterName, object value)
        {
            var param = _factory.CreateParameter();
            param.ParameterName = ParameterFullname(parameterName);
            if (value == null)
                param.Value = DBNull.Value;
            else if (value.GetType() == typeof(DateTime) && IsOleDb)
            {
                param.DbType = DbType.DateTime;
                // On OleDb a DateTime is sent as the short-date text plus the long-time text of
                // the current culture, not as a DateTime object.
                param.Value = ((DateTime)value).ToShortDateString() + " " + ((DateTime)value).ToLongTimeString();
            }
            else
                param.Value = value;
            return param;
        }

        /// <summary>
        /// commandText is a composite format string. {0}, {1} and so on are replaced by
        /// placeholders in the order the keys enumerate, so that order has to match the order of
        /// the indexes in the SQL. A literal brace in the SQL must be written doubled, but only
        /// when parameters is not null.
        /// </summary>
        private DbCommand GetCommand(string commandText, Parameters parameters)
        {
            var command = _factory.CreateCommand();

            if (parameters != null)
            {
                var paramNames = new string[parameters.Collection.Keys.Count];
                var i = 0;
                foreach (string key in parameters.Collection.Keys)
                {
                    // OleDb and Odbc get a bare "?" here, so their placeholders bind by position
                    // and the parameters must be added in the same order as the indexes.
                    paramNames[i] = ParameterPlaceholder(key);
                    command.Parameters.Add(GetParameter(key, parameters.Collection[key]));
                    i++;
                }
                // string.Format throws a FormatException when the SQL uses an index at or above
                // the number of parameters.
                command.CommandText = string.Format(commandText, paramNames);
            }
            else
            {
                command.CommandText = commandText;
            }
            return command;
        }

        /// <summary>
        /// Metoda vraci vyhrazany znak pro parametr
        /// </summary>
        /// <param name="paramName">nazev parametru</param>
        /// <returns>'?' - OLEDB a ODBC, ':' - ORACLE, jinak '@'</returns>
        private string ParameterPlaceholder(string paramName)
        {
            switch (_providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                    return "@" + paramName;
                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    return "?";
                case "System.Data.OracleClient":
                case "Oracle.DataAccess.Client":
                    return ":" + paramName;
                default:
                    return "@" + paramName;
            }
        }

        /// <summary>
        /// Metoda vraci specializovany znak pro parametr
        /// </summary>
        /// <param name="paramName">nazev parametru</param>
        /// <returns>':' - ORACLE, jinak '@'</returns>
        private string ParameterFullname(string paramName)
        {

            switch (_providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    return "@" + paramName;
                case "System.Data.OracleClient":
                case "Oracle.DataAccess.Client":
                    return ":" + paramName;
                default:
                    return "@" + paramName;
            }
        }

        public DbTransaction BeginTransaction()
        {
            // With CloseConnection the connection is closed between queries, so it is opened here.
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
            return _connection.BeginTransaction();
        }

        public DataTable Query(string commandText)
        {
            return Query(commandText, null, null);
        }

        public DataTable Query(string commandText, DbTransaction transaction)
        {
            return Query(commandText, null, transaction);
        }

        public DataTable Query(string commandText, Parameters parameters)
        {
            return Query(commandText, parameters, null);
        }

        /// <summary>
        /// The transaction must belong to _connection. When CloseConnection is true, the connection
        /// is closed after each call that is given no transaction, so a call without it ends the
        /// transaction.
        /// </summary>
        public DataTable Query(string commandText, Parameters parameters, DbTransaction transaction)
        {
            DbDataReader reader = null;
            DataTable res;
            var command = GetCommand(commandText, parameters);
            command.Connection = _connection;

            if (transaction != null)
                command.Transaction = transaction;

            // The text written to the log is the formatted SQL with placeholders. Parameter values
            // are not logged.
            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            lock (lockConn)
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                try
                {
                    // KeyInfo adds primary-key information, so the loaded DataTable gets key
                    // constraints, and Load can fail when the result set breaks them.
                    reader = command.ExecuteReader(CommandBehavior.KeyInfo);

                    res = new DataTable();
                    res.Load(reader);
                }
                finally
                {
                    // Also when the command throws, so a failed query does not leave the connection
                    // open. A transaction keeps it open until a call without one.
                    if (CloseConnection && transaction == null && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }

            return res;
        }

        public object QueryScalar(string commandText)
        {
            return QueryScalar(commandText, null, null);
        }

        public object QueryScalar(string commandText, DbTransaction transaction)
        {
            return QueryScalar(commandText, null, transaction);
        }

        public object QueryScalar(string commandText, Parameters parameters)
        {
            return QueryScalar(commandText, parameters, null);
        }

        public object QueryScalar(string commandText, Parameters parameters, DbTransaction transaction)
        {
            object res;
            var command = GetCommand(commandText, parameters);
            command.Connection = _connection;

            if (transaction != null)
                command.Transaction = transaction;

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            lock (lockConn)
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                try
                {
                    // Returns null when there are no rows and DBNull when the first value is NULL.
                    // Callers that pass the result to Convert get 0 or an exception depending on which
                    // of the two it is.
                    res = command.ExecuteScalar();
                }
                finally
                {
                    if (CloseConnection && transaction == null && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }
            return res;
        }

        public int QueryNoResult(string commandText)
        {
            return QueryNoResult(commandText, null, null);
        }

        public int QueryNoResult(string commandText, DbTransaction transaction)
        {
            return QueryNoResult(commandText, null, transaction);
        }

        public int QueryNoResult(string commandText, Parameters parameters)
        {
            return QueryNoResult(commandText, parameters, null);
        }

        public int QueryNoResult(string commandText, Parameters parameters, DbTransaction transaction)
        {
            int res;
            var command = GetCommand(commandText, parameters);
            command.Connection = _connection;

            if (transaction != null)
                command.Transaction = transaction;

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            lock (lockConn)
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                try
                {
                    // Returns the number of affected rows as the provider reports it. For statements
                    // that are not DML this is commonly -1.
                    res = command.ExecuteNonQuery();
                }
                finally
                {
                    if (CloseConnection && transaction == null && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }
            return res;
        }

        public DataTable QueryProcedure(string procedureName)
        {
            return QueryProcedure(procedureName, null);
        }

        /// <summary>
        /// Unlike Query, this method takes no transaction, does not request KeyInfo, and passes
        /// procedureName through GetCommand, so braces in the name are treated as format items
        /// whenever parameters are given.
        /// </summary>
        public DataTable QueryProcedure(string procedureName, Parameters parameters)
        {
            DbDataReader reader = null;
            DataTable res;
            var command = GetCommand(procedureName, parameters);
            command.Connection = _connection;
            command.CommandType = CommandType.StoredProcedure;

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            lock (lockConn)
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                try
                {
                    reader = command.ExecuteReader();

                    res = new DataTable();
                    res.Load(reader);
                }
                finally
                {
                    if (CloseConnection && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }

            return res;
        }

        public DataTable GetSchema(string tableName)
        {
            DbDataReader reader = null;
            DataTable res;
            // WHERE 1=2 returns no rows but still gives column metadata. tableName is concatenated
            // into the SQL unquoted.
            var command = GetCommand("SELECT * FROM " + tableName + " WHERE 1=2", null);
            command.Connection = _connection;

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            lock (lockConn)
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                try
                {
                    reader = command.ExecuteReader(CommandBehavior.KeyInfo);
                    // The schema table has one row per column, not the columns of the table itself.
                    res = reader.GetSchemaTable();
                    // Closed here, as the connection may stay open for the next query.
                    reader.Close();
                }
                finally
                {
                    if (CloseConnection && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }

            return res;
        }

        public int ClearTable(string tableName)
        {
            return QueryNoResult("DELETE FROM " + tableName);
        }

        public DataTable GetAllTables()
        {
            string sql;

            //označení sql schematu v ostatních databazích
            if (IsOracle)
                sql = "SELECT TABLE_NAME as NAME FROM USER_TABLES ORDER BY NAME";
            else if (IsOleDb)
            {
                //OLEDb umožnuje brát bez databáze
                var restrictions = new string[4];
                // The fourth restriction of the OleDb "Tables" collection is TABLE_TYPE. The value
                // "Table" filters out views and system tables.
                restrictions[3] = "Table";
                DataTable res;

                lock (lockConn)
                {
                    if (_connection.State != ConnectionState.Open)
                        _connection.Open();

                    try
                    {
                        res = _connection.GetSchema("Tables", restrictions);
                    }
                    finally
                    {
                        if (CloseConnection && _connection.State == ConnectionState.Open)
                            _connection.Close();
                    }
                }

                // Renamed so callers can read NAME on every provider, the same as the SQL
                // branches.
                res.Columns["TABLE_NAME"].ColumnName = "NAME";
                return res;
            }
            else
                sql = "SELECT TABLE_NAME as NAME FROM INFORMATION_SCHEMA.Tables ORDER BY NAME";

            return Query(sql);
        }

        public DataTable GetAllViews()
        {
            // On SQL Server CE and OleDb this returns an empty table with no NAME column instead
            // of querying.
            if (IsMSSQLCE || IsOleDb)
                return new DataTable();

            string sql;
            if (IsOracle)
                sql = "SELECT VIEW_NAME as NAME FROM USER_VIEWS ORDER BY NAME";
            else
                sql = "SELECT TABLE_NAME as NAME FROM INFORMATION_SCHEMA.Views ORDER BY NAME";

            return Query(sql);
        }

        /// <summary>
        /// Returns false on any exception, not only when the table is missing. A bad connection
        /// also reads as "table does not exist".
        /// </summary>
        public bool HasTable(string tableName)
        {
            try
            {
                // The syntax for limiting to one row is different on each engine. QueryNoResult is
                // used because only the absence of an error counts.
                if (IsOracle)
                    QueryNoResult("SELECT * FROM " + tableName + " WHERE ROWNUM=1");
                else if (IsOleDb)
                    QueryNoResult("SELECT TOP 1 * FROM " + tableName);
                else
                    QueryNoResult("SELECT TOP(1) * FROM " + tableName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true for an empty array. It stops at the first missing table.
        /// </summary>
        public bool HasTables(string[] tables)
        {
            foreach (var item in tables)
            {
                if (!HasTable(item))
                    return false;
            }
            return true;
        }

        public DataTable GetEmptyTable(string tableName)
        {
            return Query("SELECT * FROM " + tableName + " WHERE 1=2");
        }

        public DbDataAdapter GetAdapter(string selectCommand)
        {
            return GetAdapter(selectCommand, null, null);
        }

        public DbDataAdapter GetAdapter(string selectCommand, Parameters parameters)
        {
            return GetAdapter(selectCommand, parameters, null);
        }

        /// <summary>
        /// With a transaction, the command runs on the transaction's own connection. Without one,
        /// it gets a new connection, not _connection, and the adapter opens and closes that
        /// connection itself.
        /// </summary>
        public DbDataAdapter GetAdapter(string selectCommand, Parameters parameters, DbTransaction transaction)
        {
            var adapter = _factory.CreateDataAdapter();
            // Linking the builder to the adapter lets Update generate INSERT, UPDATE and DELETE
            // commands from the select. This needs the select to return a primary key.
            var builder = _factory.CreateCommandBuilder();
            var command = GetCommand(selectCommand, parameters);

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);


            if (transaction != null)
            {
                command.Connection = transaction.Connection;
            }
            else
            {
                command.Connection = Connection;
            }

            // AddWithKey loads the key columns, which the command builder needs for UPDATE and
            // DELETE.
            adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            builder.DataAdapter = adapter;
            adapter.SelectCommand = command;

            if (transaction != null)
            {
                adapter.SelectCommand.Transaction = transaction;
            }

            return adapter;
        }

        public DbDataReader GetReader(string selectCommand)
        {
            return GetReader(selectCommand, null);
        }

        public DbDataReader GetReader(string selectCommand, Parameters parameters)
        {
            DbDataReader reader = null;
            var command = GetCommand(selectCommand, parameters);
            // Uses a new connection that is opened on the next line and not tied to _connection.
            // The reader owns it: the caller disposes of the reader, and that closes the connection.
            command.Connection = Connection;

            if (DebugLog != null)
                DebugLog.Write(command.CommandText);

            try
            {
                command.Connection.Open();
                reader = command.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);

                // This check looks at _connection, not at the reader's connection, so the
                // connection the reader uses stays open until the reader is closed.
                if (CloseConnection && _connection.State == ConnectionState.Open)
                    _connection.Close();
            }
            catch (Exception)
            {
                command.Connection.Close();
                throw;
            }

            return reader;
        }

        #endregion

        #region Helper Metody

        /// <summary>
        /// Zjistí počet položek v tabulce s danou hodnotou sloupce
        /// </summary>
        /// <param name="table">název tabulky na níž se dotazovat</param>
        /// <returns>počet nalezených záznamů</returns>
        public int Count(string table, string column, object value)
        {
            var parameter = new Parameters("value", value);
            // Only the value is a parameter. table and column are concatenated into the SQL as
            // written.
            return Convert.ToInt32(QueryScalar("SELECT count(*) FROM " + table + " WHERE " + column + " = {0}", parameter));
        }

        /// <summary>
        /// Vraci počet záznamů v tabulce
        /// </summary>
        /// <param name="table">tabulka</param>
        /// <returns>počet záznamů</returns>
        public int Count(string table)
        {
            try
            {
                // Any error, including a missing table, returns 0. The caller cannot tell an error
                // from an empty table.
                return Convert.ToInt32(QueryScalar("SELECT count(*) FROM " + table));
            }
            catch (Exception) { }
            return 0;
        }

        /// <summary>
        /// Vraci maxímální pole z tabulky
        /// </summary>
        /// <param name="table">tabulka</param>
        /// <param name="column">pole</param>
        /// <returns>maximum</returns>
        public long Max(string table, string column)
        {
            try
            {
                // MAX on an empty table gives DBNull and Convert.ToInt64 throws, so -1 is returned
                // both for an empty table and for an error.
                return Convert.ToInt64(QueryScalar("SELECT MAX(" + column + ") FROM " + table));
            }
            catch (Exception) { };
            return -1;
        }

        /// <summary>
        /// Vraci maxímální pole z tabulky
        /// </summary>
        /// <param name="table">tabulka</param>
        /// <param name="column">pole</param>
        /// <returns>maximum</returns>
        public long Max(string table, string column, string where)
        {
            try
            {
                // where is inserted as raw SQL with no parameters. An empty table, no matching
                // rows and any error all give -1.
                return Convert.ToInt64(QueryScalar("SELECT MAX(" + column + ") FROM " + table + " WHERE " + where));
            }
            catch (Exception) { };
            return -1;
        }

        #endregion

        #region Specials
        /// <summary>
        /// Prozatimni metoda.
        /// </summary>
        /// <param name="c">podminka IF-CASE</param>
        /// <param name="t">THEN</param>
        /// <param name="f">ELSE</param>
        /// <returns></returns>
        public string If(string c, string t, string f)
        {
            switch (_providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    // Builds an SQL text fragment. IIF is used for every provider except Oracle,
                    // which gets a CASE expression.
                    return "IIF(" + c + ", " + t + ", " + f + ")";
                case "System.Data.OracleClient":
                case "Oracle.DataAccess.Client":
                    return "(CASE WHEN " + c + " THEN " + t + " ELSE " + f + " END)";
                default:
                    return "IIF(" + c + ", " + t + ", " + f + ")";
            }
        }

        public string Now()
        {
            switch (_providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    return "NOW()";
                case "System.Data.OracleClient":
                case "Oracle.DataAccess.Client":
                    return "SYSDATE";
                default:
                    return "NOW()";
            }
        }
        #endregion

        /// <summary>
        /// Shortens identifier one character at a time until its UTF-8 size fits
        /// MaxIdentifierLength. For example, 31 ASCII characters on Oracle become 30. The limit
        /// counts bytes, so a multibyte character takes up more than one unit.
        /// </summary>
        public string IdentifierLengthCheck(string identifier)
        {
            while (Encoding.UTF8.GetByteCount(identifier) > MaxIdentifierLength)
                identifier = identifier.Remove(identifier.Length - 1);
            return identifier;
        }

        /// <summary>
        /// Určuje zdali je použita oracle databáze.
        /// </summary>
        public bool IsOracle
        {
            get
            {
                switch (_providerName)
                {
                    case "System.Data.OracleClient":
                    case "Oracle.DataAccess.Client":
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Určuje zdali je použita olddb databáze.
        /// </summary>
        public bool IsOleDb
        {
            get
            {
                switch (_providerName)
                {
                    case "System.Data.OleDb":
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Určuje zdali je použita mssqlce databáze.
        /// </summary>
        public bool IsMSSQLCE
        {
            get {
                switch (_providerName)
                {
                    case "System.Data.SqlServerCe":
                    case "System.Data.SqlServerCe.3.5":
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Vraci počáteční uvozovku pro název sloupce
        /// </summary>
        public string ColumnQuotesStart
        {
            get
            {
                if (IsOracle)
                    return "\"";
                else if (IsOleDb)
                    return "`";
                else
                    return "[";
            }
        }

        /// <summary>
        /// Vraci koncovou uvozovku pro název sloupce
        /// </summary>
        public string ColumnQuotesEnd
        {
            get
            {
                if (IsOracle)
                    return "\"";
                else if (IsOleDb)
                    return "`";
                else
                    return "]";
            }
        }

        /// <summary>
        /// Connection string připojení
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// Aktuální nově nastavené připojení
        /// </summary>
        public DbConnection Connection
        {
            // Every read returns a new, unopened connection. Callers that read this property own
            // that connection and must dispose of it.
            get
            {
                var c = _factory.CreateConnection();
                c.ConnectionString = _connectionString;
                return c;
            }
        }

        /// <summary>
        /// Použitý provider
        /// </summary>
        public string ProviderName
        {
            get { return _providerName; }
        }

        /// <summary>
        /// Metoda určuje, zdali se má po dotazu zavřít spojení
        /// </summary>
        public bool CloseConnection { get; set; }

        /// <summary>
        /// Vraci hodnotu User Id connection string
        /// </summary>
        public string GetUserId
        {
            get
            {
                // DbConnectionStringBuilder looks up keys without regard to case, so "User Id"
                // matches as well. Synonyms such as "UID" do not match.
                var cb = new DbConnectionStringBuilder();
                cb.ConnectionString = ConnectionString;
                if (cb.ContainsKey("USER ID"))
                    return cb["USER ID"].ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// Vraci hodnotu Password connection string
        /// </summary>
        public string GetPassword
        {
            get
            {
                var cb = new DbConnectionStringBuilder();
                cb.ConnectionString = ConnectionString;
                if (cb.ContainsKey("PASSWORD"))
                    return cb["PASSWORD"].ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// Vraci hodnotu Data Source connection string
        /// </summary>
        public string GetDataSource
        {
            get
            {
                var cb = new DbConnectionStringBuilder();
                cb.ConnectionString = ConnectionString;
                if (cb.ContainsKey("DATA SOURCE"))
                    return cb["DATA SOURCE"].ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// Vraci default velikost identiffikatoru
        /// </summary>
        public int MaxIdentifierLength
        {
            get
            {
                // Oracle identifiers are limited to 30 here. All other engines are treated as
                // allowing 128.
                if (IsOracle)
                    return 30;
                else
                    return 128;
            }
        }

        #region Helper static funkce 
        /// <summary>
        /// Vytvoří novou mssql ce databázy na daném místě
        /// </summary>
        /// <param name="path">Cesta k DB</param>
        /// <returns>připojení nové DB</returns>
        public static DAL CreateMSSQLCeDB(string path)
        {
            // Any existing file at path is deleted without warning, and the database is created
            // empty.
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);

            string conn = "Data Source=\"" + path + "\";";

            SqlCeEngine DBEngine = new SqlCeEngine(conn);
            DBEngine.CreateDatabase();
            DBEngine.Dispose();

            // Uses the constructor that closes the connection after each query.
            return new DAL(conn);
        }

        /// <summary>
        /// Kopíruje data ze DB do jiné, kde pouzije pretypování pro nasetování hodnot.
        /// </summary>
        /// <remarks>Implicitní vkládání dat do datatable od typu ze src datatable a serializace dat</remarks>
        /// <param name="src">DB ze které se kopíruje</param>
        /// <param name="srcSql">Query pro zdrojovou tabulku</param>
        /// <param name="dest">DB do které se vkládá</param>
        /// <param name="destSql">Query pro cílovou tabulku</param>
        /// <returns>Počet vložených řádků</returns>
        public static int CopyData(DAL src, string srcSql, DAL dest, string destSql)
        {
            // Both databases must be reachable. The whole source result is loaded into memory
            // first.
            DataTable srcDT = src.Query(srcSql);
            DbDataAdapter dataAdapter = dest.GetAdapter(destSql);

            // destSql only supplies the target schema and any rows it selects. New rows are added
            // beside those rows, and the adapter then inserts them.
            DataTable destDT = new DataTable();
            dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            dataAdapter.Fill(destDT);

            List<string> names = new List<string>();
            // Only columns whose names appear in both tables are copied. Target columns with no
            // match keep their default values.
            foreach (DataColumn item in srcDT.Columns)
                if (destDT.Columns.Contains(item.ColumnName))
                    names.Add(item.ColumnName);

            int newrows = 0;
            foreach (DataRow sitem in srcDT.Rows)
            {
                DataRow ditem = destDT.NewRow();
                foreach (string dc in names)
                {
                        // Each value is converted to the type of the target column with the
                        // Convert extension. A value that cannot be converted stops the copy
                        // before anything is written to the target.
                        ditem[dc] = sitem[dc].Convert(destDT.Columns[dc].DataType);
                }
                destDT.Rows.Add(ditem);
                newrows++;
            }
            // All inserts are sent in one Update call with no transaction. If a row fails, the
            // rows sent before it stay in the target.
            dataAdapter.Update(destDT);
            return newrows;
        }
        #endregion

        /// <summary>
        /// Disposes only the shared connection. Connections created through Connection or GetReader
        /// are not affected.
        /// </summary>
        public void Dispose()
        {
            _connection.Dispose();
        }

        public object Clone()
        {
            // The clone always uses the constructor that keeps the connection open, whichever
            // constructor created this instance.
            return new DAL(ConnectionString, ProviderName) { DebugLog = DebugLog };
        }
    }
}
