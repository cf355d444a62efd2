/*
 * Wraps one ADO.NET provider connection and runs text commands through it, opening the connection
 * for each call and closing it again, so it stays closed between calls. GetCommand builds every
 * command, formatting numbered placeholders in the text with provider-specific parameter names
 * taken from a dictionary. Converter uses it on SQL Server Compact files for table discovery,
 * clearing, scalar and non-query commands, and data adapters whose command builders write
 * DataTable rows back. CreateMSSQLCeDB creates a new empty database file and returns an instance
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections;

namespace ConverterLib
{
    class DAL:IDisposable
    {
        /// <summary>
        /// Chosen once in the constructor; every command, parameter, adapter and builder comes from
        /// it.
        /// </summary>
        private DbProviderFactory factory;
        private readonly string connectionString;
        private readonly string providerName;
        /// <summary>
        /// Kept closed between calls; each query method opens and closes it.
        /// </summary>
        private DbConnection connection;

        public DAL(string connectionString, string providerName)
        {
            this.connectionString = connectionString;
            this.providerName = providerName;
            // SQL Server Compact 3.5 gets its factory directly; any other name must be registered
            // with DbProviderFactories.
            if (providerName.Equals(@"System.Data.SqlServerCe.3.5"))
            {
                factory = new SqlCeProviderFactory();
            }
            else
            {
                factory = DbProviderFactories.GetFactory(providerName);
            }
            connection = factory.CreateConnection();
            connection.ConnectionString = this.connectionString;

            // Opening once checks the connection string and file up front, so a bad path fails in
            // the constructor rather than on the first query.
            connection.Open();
            connection.Close();
        }


        private DbParameter GetParameter(string parameterName, object value)
        {
            DbParameter param = factory.CreateParameter();
            // The parameter object always gets the full prefixed name, even for providers whose
            // command text uses '?'.
            param.ParameterName = ParameterFullname(parameterName);
            param.Value = value;
            return param;
        }


        private DbCommand GetCommand(string commandText, IDictionary parameters)
        {
            DbCommand cmd = factory.CreateCommand();
            if (parameters != null)
            {
                // Placeholders are collected in key enumeration order and string.Format puts the
                // i-th one at {i}; e.g. keys 0 and 1 turn VALUES ({0},{1}) into VALUES (@0,@1), so
                // the order of keys, not their text, picks the slot.
                string[] names = new string[parameters.Keys.Count];
                int i = 0;
                foreach (string key in parameters.Keys)
                {
                    names[i] = ParameterPlaceholder(key);
                    cmd.Parameters.Add(GetParameter(key, parameters[key]));
                    i++;
                }
                cmd.CommandText = string.Format(commandText, names);
            }
            else
            {
                // Without parameters the text is used as it stands, so braces in it are not read
                // as format items.
                cmd.CommandText = commandText;
            }

            return cmd;
        }


        private string ParameterPlaceholder(string paramName)
        {
            // ODBC and OLE DB bind by position, so their text gets '?'; the other providers get
            // their prefix plus the name.
            switch (providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                    return "@" + paramName;

                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    return "?";

                case "System.Data.OracleClient":
                    return ":" + paramName;

                default:
                    return "@" + paramName;
            }
        }


        private string ParameterFullname(string paramName)
        {
            switch (providerName)
            {
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                case "System.Data.SqlClient":
                case "System.Data.Odbc":
                case "System.Data.OleDb":
                    return "@" + paramName;

                case "System.Data.OracleClient":
                    return ":" + paramName;

                default:
                    return "@" + paramName;
            }
        }

        public DataTable Query(string commandText, IDictionary parameters)
        {
            DbCommand cmd = GetCommand(commandText, parameters);
            cmd.Connection = connection;
            connection.Open();
            DbDataReader reader;
            DataTable data;
            try
            {
                // CloseConnection makes closing the reader also close the connection.
                reader = cmd.ExecuteReader(CommandBehavior.KeyInfo | System.Data.CommandBehavior.CloseConnection);
                data = new DataTable();
                // Load builds the columns from the reader's schema, with key details from KeyInfo,
                // and reads every row into memory.
                data.Load(reader);
                reader.Close();
            }
            finally
            {
                // Also when the query or Load fails, so the next call can Open the connection again.
                connection.Close();
            }
            reader.Dispose();
            cmd.Dispose();
            return data;
        }

        public object QueryScalar(string commandText, IDictionary parameters)
        {
            DbCommand cmd = GetCommand(commandText, parameters);
            cmd.Connection = connection;
            connection.Open();
            object ret;
            try
            {
                // Returns the first column of the first row, or null when the command returns no
                // rows.
                ret = cmd.ExecuteScalar();
            }
            finally
            {
                connection.Close();
            }
            cmd.Dispose();
            return ret;
        }


        public int QueryNoResult(string commandText, IDictionary parameters)
        {
            DbCommand cmd = GetCommand(commandText, parameters);
            cmd.Connection = connection;
            connection.Open();
            int count;
            try
            {
                // The affected row count is returned to the caller.
                count = cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
            cmd.Dispose();
            return count;
        }

        public DataTable QuerySchema(string commandText, IDictionary parameters)
        {
            DbCommand cmd = GetCommand(commandText, parameters);
            cmd.Connection = connection;
            connection.Open();
            DbDataReader reader;
            DataTable schemaTable;
            try
            {
                reader = cmd.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);
                // Describes each result column instead of returning data rows.
                schemaTable = reader.GetSchemaTable();
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            reader.Dispose();
            cmd.Dispose();
            return schemaTable;
        }

        public int ClearTable(string tableName)
        {
            // Removes every row but keeps the table; the name is inserted unquoted.
            return QueryNoResult("DELETE FROM " + tableName, null);
        }

        /// <summary>
        /// Returns all table names from specified SQL CE database
        /// </summary>
        public DataTable GetAllTables()
        {
            // One row per table, with the name in column NAME, which callers read as column 0.
            string query = @"SELECT table_name as NAME FROM INFORMATION_SCHEMA.Tables";
            return Query(query, null);
        }

        public bool HasTable(string tableName)
        {
            try
            {
                // Probes with a one-row SELECT, bracket-quoting the name with any ] doubled; any
                // exception, not only a missing table, gives false.
                QueryNoResult("SELECT top(1) * FROM [" + tableName.Replace("]", "]]") + "]", null);
            }
            catch (Exception)
            {
                // Closed here too if still open, so that the next call can Open it again.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
                return false;
            }
            return true;
        }

        public DataTable GetEmptyTable(string tableName)
        {
            // WHERE 1=2 matches no row, giving the table's columns without data.
            return Query("SELECT * FROM " + tableName + " WHERE 1=2", null);
        }

        public DbDataAdapter GetAdapter(string selectCommand, IDictionary parameters)
        {
            DbDataAdapter adapter = factory.CreateDataAdapter();
            // Attaching the builder to the adapter lets Update generate INSERT, UPDATE and DELETE
            // commands from the SELECT; the connection stays closed, and Fill and Update open and
            // close it themselves.
            DbCommandBuilder builder = factory.CreateCommandBuilder();
            DbCommand cmd = GetCommand(selectCommand, parameters);
            cmd.Connection = connection;
            builder.DataAdapter = adapter;
            adapter.SelectCommand = cmd;
            return adapter;
        }


        public static DAL CreateMSSQLCeDB(string path){
            // Any existing file at path is deleted first, so the returned database is always
            // empty.
            if (System.IO.File.Exists(path)) {
                System.IO.File.Delete(path);
            }
            // The path is quoted inside the connection string, so paths with spaces are kept
            // intact.
            string conString = "Data Source=\"" + path + "\";";
            SqlCeEngine engine = new SqlCeEngine(conString);
            engine.CreateDatabase();
            engine.Dispose();
            return new DAL(conString, @"System.Data.SqlServerCe.3.5");
        }

        public void Dispose()
        {
            // A second call finds connection null and does nothing further.
            if (connection != null)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
                connection.Dispose();
            }
            connection = null;
            factory = null;
        }
    }
}
