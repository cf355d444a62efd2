using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using dalviLio.Data;
using dalviLio.Gui;

namespace dalviLio.Example
{
    /// <summary>
    /// Does a caller's part: creates a database file with the ARZ_* tables and one lookup table,
    /// describes the lookup table in a configuration XML, then opens the lookup-table manager and
    /// the relation tree on that database.
    /// </summary>
    static class Program
    {
        const string Config =
            "<TABLES>" +
            "<TABLE NAME=\"C_DRUH\" CAPTION=\"Druhy dřevin\">" +
            "<FIELD NAME=\"KOD\" CAPTION=\"Kód\" />" +
            "<FIELD NAME=\"NAZEV\" CAPTION=\"Název\" />" +
            "</TABLE>" +
            "</TABLES>";

        [STAThread]
        static int Main(string[] args)
        {
            string file = Path.GetFullPath(args.Length > 0 ? args[0] : "dalviLio.Example.sdf");
            string connectionString = "Data Source=" + file;
            CreateDatabase(file, connectionString);

            XmlDocument config = new XmlDocument();
            config.LoadXml(Config);

            Application.EnableVisualStyles();
            try
            {
                DAL dal = new DAL(connectionString, "System.Data.SqlServerCe");
                // The relation tree is closed with the manager, before the example returns.
                using (RelationTree tree = new RelationTree(dal))
                {
                    tree.Show();
                    Application.Run(new LookupTableManager(dal, config));
                }
            }
            catch (InvalidOperationException ex)
            {
                // The library's windows refuse callers that are not licensed.
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// A new database file: the ARZ_* schema that the library ships, one workspace and the
        /// lookup table C_DRUH with two rows.
        /// </summary>
        static void CreateDatabase(string file, string connectionString)
        {
            if (File.Exists(file))
                File.Delete(file);
            new SqlCeEngine(connectionString).CreateDatabase();
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "ARZ.sql"));
            using (SqlCeConnection conn = new SqlCeConnection(connectionString))
            {
                conn.Open();
                foreach (string statement in schema.Split(';'))
                {
                    string sql = string.Join("\n", Array.FindAll(statement.Split('\n'), l => !l.TrimStart().StartsWith("--"))).Trim();
                    if (sql.Length > 0)
                        Execute(conn, sql);
                }
                Execute(conn, "INSERT INTO ARZ_PLACE (PLOCHA, POPIS) VALUES (@p0, @p1)", "Stromy", "Pasport stromů");
                Execute(conn, "CREATE TABLE C_DRUH (KOD NVARCHAR(10) NOT NULL, NAZEV NVARCHAR(100), CONSTRAINT PK_C_DRUH PRIMARY KEY (KOD))");
                Execute(conn, "INSERT INTO C_DRUH (KOD, NAZEV) VALUES (@p0, @p1)", "AC", "Javor");
                Execute(conn, "INSERT INTO C_DRUH (KOD, NAZEV) VALUES (@p0, @p1)", "QU", "Dub");
            }
        }

        static void Execute(SqlCeConnection conn, string sql, params object[] values)
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
