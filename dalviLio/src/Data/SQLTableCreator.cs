/*
 * Builds a CREATE TABLE statement from a DataTable's columns and primary key and runs it through
 * DAL, first dropping any table of the same name. Copy then also writes the table's rows.
 * QuoteName puts every name in square brackets, and SQLGetType picks each column's SQL type from
 * its .NET DataType, throwing for types it does not map. Copy fills an empty DataTable from the
 * new table to get its layout, imports the caller's rows marked as Added, and passes them to the
 * adapter's Update.
 */
using System;


using System.Data;

namespace dalviLio.Data
{
    public class SQLTableCreator
    {
        DAL dal;

        public SQLTableCreator(DAL dal)
        {
			dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name); 
			this.dal = dal;
        }

        public void Create(string tableName, DataTable table)
        {
            // The statement is built before anything is dropped, so a column with an unmapped type
            // throws while the existing table is still untouched.
            string cmd = PrepareCreateCmd(tableName, table);
            if (dal.HasTable(tableName))
            {
                dal.QueryNoResult("DROP TABLE " + QuoteName(tableName));
            }
            dal.QueryNoResult(cmd);
        }

        public void Copy(string tableName, DataTable table)
        {
            Create(tableName, table);
            if (table.Rows.Count > 0)
            {
                DataTable copyTable = new DataTable();
                // Selecting from the table that was just created and is still empty gives
                // copyTable its columns and no rows; the second argument is passed as null.
                var adapter = dal.GetAdapter("SELECT * FROM " + QuoteName(tableName), null);
                adapter.Fill(copyTable);
                foreach (DataRow row in table.Rows)
                {
                    // Rows must be in the Added state for the adapter to emit INSERTs; this
                    // changes the state of the caller's rows. A modified row keeps its current values.
                    if (row.RowState == DataRowState.Modified)
                        row.AcceptChanges();
                    if (row.RowState != DataRowState.Added)
                        row.SetAdded();
                    copyTable.ImportRow(row);
                }
                // Only copyTable goes to the adapter. The caller's table is not written directly,
                // although the state of its rows was changed above.
                adapter.Update(copyTable);
             }
        }

        private static string QuoteName(string name)
        {
            // Doubling "]" keeps the name inside one bracketed identifier, for example "a]b"
            // becomes "[a]]b]"; null becomes "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private string PrepareCreateCmd(string tableName, DataTable table)
        {
            string sql = "CREATE TABLE " + QuoteName(tableName) + " (\n";
            foreach (DataColumn column in table.Columns)
                sql += QuoteName(column.ColumnName) + " " + SQLGetType(column) + ",\n";

            // TrimEnd removes every trailing comma and newline, so "[A] INT,\n" becomes "[A] INT".
            // With no columns only "(" is left.
            sql = sql.TrimEnd(new char[] { ',', '\n' });
            // Primary key
            if (table.PrimaryKey.Length > 0)
            {
                // The constraint is named from the table, so a table named Orders gets
                // [PK_Orders]. Key columns keep the order of table.PrimaryKey.
                sql += ",\nCONSTRAINT " + QuoteName("PK_" + tableName) + " PRIMARY KEY (";
                foreach (DataColumn column in table.PrimaryKey)
                    sql += QuoteName(column.ColumnName) + ",";
                sql = sql.TrimEnd(new char[] { ',' });
                sql = sql + ")";
            }
            sql += "\n)";
            return sql;
        }

        private string SQLGetType(object type, int columnSize, int numericPrecision, int numericScale)
        {
            // Matching uses Type.ToString(), which is the full type name such as "System.Int32".
            switch (type.ToString())
            {
                case "System.Byte[]":
                    return "VARBINARY(MAX)";
                case "System.Boolean":   
                    return "BIT";
                case "System.DateTime":  
                    return "DATETIME";
                case "System.DateTimeOffset":  
                    return "DATETIMEOFFSET";
                case "System.Decimal":  
                    // The only caller passes -1 for both precision and scale, so DataTable columns
                    // always map to plain DECIMAL.
                    if (numericPrecision != -1 && numericScale != -1) 
                        return "DECIMAL(" + numericPrecision + "," + numericScale + ")"; 
                    else
                        return "DECIMAL";
                case "System.Double":  
                    return "FLOAT";
                case "System.Single":  
                    return "REAL";
                case "System.Int64":  
                    return "BIGINT";
                case "System.Int32":  
                    return "INT";
                case "System.Int16": 
                    return "SMALLINT";
                case "System.String":  
                    // DataColumn.MaxLength is -1 when no length is set, which gives NVARCHAR(MAX).
                    // A length of 50 gives NVARCHAR(50), and 9000 gives NVARCHAR(MAX).
                    return "NVARCHAR(" + (columnSize == -1 || columnSize > 8000 ? "MAX" : columnSize.ToString()) + ")";
                case "System.Byte":
                    return "TINYINT";
                case "System.Guid":
                    return "UNIQUEIDENTIFIER";
                default:
                    throw(new Exception(type.ToString() + " not implemented."));
            }

        }

        private string SQLGetType(DataColumn column)
        {
            return SQLGetType(column.DataType, column.MaxLength, -1, -1);
        }
    }
}
