/*
 * Wraps one shared SQL Server Compact connection in static helpers that run queries, commands and
 * scalar lookups and report failures in a message box. Callers set ConnString and then call Test,
 * which creates the shared connection; until that succeeds, Query returns null. Every helper
 * except Query opens and closes the connection within the call. Failures give a default result
 * (null, 0, false or an empty DataSet) instead of throwing.
 */
using System;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data;

namespace dorneTix
{
    public static class DbHandler
    {
        private static String connString = null;
        /// <summary>
        /// Created by Test and shared by every helper below; it stays null until Test has a
        /// connection string.
        /// </summary>
        private static SqlCeConnection conn = null;

        public static String ConnString
        {
            get { return DbHandler.connString; }
            set { DbHandler.connString = value; }
        }

        public static bool Test()
        {
            bool ret = false;
            if (connString == null)
                return ret;

            // Each call replaces the shared connection with a new one built from the current
            // string.
            conn = new SqlCeConnection(connString);

            try
            {
                conn.Open();
                ret = true;
                conn.Close();
            }
            catch (Exception ex)
            {
                // Clearing both fields means later Query calls return null until a new string is
                // set and Test succeeds.
                ShowError(ex.Message);
                conn = null;
                connString = null;
                ret = false;
            }

            return ret;
        }

        public static SqlCeDataReader Query(SqlCeCommand cmd)
        {
            SqlCeDataReader ret = null;

            if (conn == null) return ret;
            try
            {
                // On success the connection stays open because the returned reader reads through
                // it; closing it is left to the caller.
                conn.Open();
                cmd.Connection = conn;
                ret = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                ShowError(ex.Message);
            }

            return ret;
        }

        public static DataSet RunQuery(string QueryString)
        {
            DataSet ret = new DataSet();

            try
            {
                SqlCeDataAdapter Adapter = new SqlCeDataAdapter(QueryString, conn);
                Adapter.Fill(ret);

                // Fill opens a closed connection and closes it again itself, so this Close matters
                // only if the connection was already open.
                conn.Close();
            }
            catch (Exception ex)
            {
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                ShowError(ex.Message);
            }

            return ret;
        }

        public static DataTable RunQueryDT(string QueryString)
        {
            DataSet ds = RunQuery(QueryString);
            // After a failed RunQuery the set holds no tables, so this index throws.
            return ds.Tables[0];
        }

        public static int RunNonQuery(string QueryString)
        {
            SqlCeCommand cmd = new SqlCeCommand(QueryString);
            // Stays 0 on failure; otherwise holds the affected row count.
            int ret = 0;

            try
            {
                conn.Open();
                cmd.Connection = conn;
                ret = cmd.ExecuteNonQuery();

                conn.Close();
            }
            catch (Exception ex)
            {
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                ShowError(ex.Message);
            }
            return ret;
        }

        public static object RunScalarQuery(string QueryString)
        {
            SqlCeCommand cmd = new SqlCeCommand(QueryString);
            // Stays null on failure; ExecuteScalar gives the first column of the first row.
            object ret = null;

            try
            {
                conn.Open();
                cmd.Connection = conn;
                ret = cmd.ExecuteScalar();

                conn.Close();
            }
            catch (Exception ex)
            {
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                ShowError(ex.Message);
            }
            return ret;
        }

        public static bool HasTable(string tableName)
        {
            // Probes for the table by running a query. Any exception counts as missing, and no
            // error is shown.
            SqlCeCommand cmd = new SqlCeCommand("SELECT top(1) * FROM " + tableName);

            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();

                conn.Close();
            }
            catch (Exception)
            {
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                return false;
            }
            return true;
        }

        public static SqlCeDataAdapter GetAdapter(string selectCommand)
        {
            // Stays null if building the adapter throws.
            SqlCeDataAdapter da = null;
            try
            {
                da = new SqlCeDataAdapter(selectCommand, conn);
                new SqlCeCommandBuilder(da);  //  STRANGE, BUT ESSENTIAL FOR SQLSERVERCE!!!
                                              //  Creates commands for UPDATE, INSERT and DELETE
                                              //  even if not explicitly indicated
            }
            catch (Exception)
            {
            }
            finally
            {
                // Nothing here opens the connection, so this closes one left open by an earlier
                // call such as Query.
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
            return da;
        }

        public static DataTable CheckPrimaryKey(DataTable table, string columnName)
        {
            if (table.Columns.Contains(columnName))
            {
                int maxValue = 0;
                try
                {
                    // With MAX 41, the first new row gets 42 and the next 43. If the query fails
                    // or the table is empty, the null or DBNull cast throws, and numbering starts
                    // at 0.
                    maxValue = (int)RunScalarQuery("SELECT MAX("+ columnName +") FROM "+ table.TableName);
                    maxValue++;
                }
                catch (Exception)
                {
                }

                foreach (DataRow dr in table.Select(columnName+" IS NULL"))
                {
                    // Only rows added in memory get a key; stored rows with a null key are left as
                    // they are.
                    if (dr.RowState == DataRowState.Added)
                        dr[columnName] = maxValue++;
                }

            }
            return table;
        }
        static private void ShowError(string message)
        {
            // The box is modal, so the calling method waits until the user closes it.
            System.Windows.Forms.MessageBox.Show(message, "DB ERROR",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }
}
