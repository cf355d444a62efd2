/*
 * Each instance builds a fresh SQL Server Compact file in the temp folder, runs the ARZ schema
 * statements into it, seeds it and only then opens a DAL on it, so the DAL always sees the
 * finished tables. Execute and Scalar each open and close their own connection and bind their
 * extra arguments by position as @p0, @p1 and so on. Dispose undoes the setup in order: open
 * forms, then the DAL, then the file. Get and Call use reflection up the class chain so tests can
 * read private fields and call private handlers of the forms under test.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using dalviLio.Data;
using Enterprise.Tests.Common;

namespace Enterprise.Tests.DalviLioGui
{
    /// <summary>
    /// A database file made for one test: the ARZ_* schema that dalviLio ships, the workspace
    /// "Stromy" and the lookup tables C_DRUH (two rows) and C_STAV (one row).
    /// </summary>
    internal sealed class TestDb : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every instance gets a file name
        /// of its own and no two tests share or overwrite a database.
        /// </summary>
        public readonly string File = Path.Combine(Path.GetTempPath(), "dalviLioGui_" + Guid.NewGuid().ToString("N") + ".sdf");
        public readonly string ConnectionString;
        public readonly DAL Dal;

        public TestDb()
        {
            Licence.Lift();
            ConnectionString = "Data Source=" + File;
            // CreateDatabase makes the file itself; the file must not exist yet, which the GUID
            // name ensures.
            new SqlCeEngine(ConnectionString).CreateDatabase();
            // Each schema statement goes through Execute on its own, since one command runs one
            // statement.
            foreach (string sql in Enterprise.Tests.DalviLio.ArzDb.Statements())
                Execute(sql);
            // The workspace row that tests later look up by its name "Stromy".
            Execute("INSERT INTO ARZ_PLACE (PLOCHA, POPIS) VALUES (@p0, @p1)", "Stromy", "Pasport");
            Execute("CREATE TABLE C_DRUH (KOD NVARCHAR(10) NOT NULL, NAZEV NVARCHAR(100), POZN NVARCHAR(100), CONSTRAINT PK_C_DRUH PRIMARY KEY (KOD))");
            Execute("INSERT INTO C_DRUH (KOD, NAZEV, POZN) VALUES (@p0, @p1, @p2)", "AC", "Javor", "x");
            Execute("INSERT INTO C_DRUH (KOD, NAZEV, POZN) VALUES (@p0, @p1, @p2)", "QU", "Dub", "y");
            Execute("CREATE TABLE C_STAV (ID INT NOT NULL, POPIS NVARCHAR(100), CONSTRAINT PK_C_STAV PRIMARY KEY (ID))");
            Execute("INSERT INTO C_STAV (ID, POPIS) VALUES (@p0, @p1)", 1, "dobrý");
            // The DAL is created last, after every table and row exists, with the SQL Server
            // Compact provider name.
            Dal = new DAL(ConnectionString, "System.Data.SqlServerCe");
        }

        /// <summary>The lookup-table configuration: C_DRUH with POZN hidden, and a table the database lacks.</summary>
        public static XmlDocument Config(bool valid = true)
        {
            var doc = new XmlDocument();
            // With valid false the C_DRUH element loses its CAPTION attribute; C_CHYBI always
            // names a table the database does not have.
            doc.LoadXml(
                "<TABLES>" +
                "<TABLE NAME=\"C_DRUH\" " + (valid ? "CAPTION=\"Druhy dřevin\"" : "") + ">" +
                "<FIELD NAME=\"KOD\" CAPTION=\"Kód\" />" +
                "<FIELD NAME=\"NAZEV\" CAPTION=\"Název\" />" +
                "<FIELD NAME=\"POZN\" HIDDEN=\"true\" />" +
                "</TABLE>" +
                "<TABLE NAME=\"C_CHYBI\" CAPTION=\"Chybí v databázi\" />" +
                "</TABLES>");
            return doc;
        }

        public object Scalar(string sql, params object[] values)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            using (var cmd = new SqlCeCommand(sql, conn))
            {
                conn.Open();
                // Parameter names follow argument order, values[i] becoming @p{i}, so the SQL must
                // use exactly @p0 up to @p(n-1).
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Same positional binding as Scalar, but for statements with no result; no connection is
        /// kept open between calls.
        /// </summary>
        public void Execute(string sql, params object[] values)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            using (var cmd = new SqlCeCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // The list is copied first because disposing a form removes it from
            // Application.OpenForms, which would change the collection during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Dal.Dispose();
            // A file that is still locked stays in the temp folder instead of failing the test.
            try { System.IO.File.Delete(File); } catch (IOException) { }
        }

        /// <summary>A field (private or not) of the object or its base classes.</summary>
        public static T Get<T>(object o, string name)
        {
            // Walks from the runtime type up to object, because a lookup on a derived type does
            // not return private fields declared in its base classes.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // At each level a field wins over a property of the same name; the cast to T
                // throws when the stored value is not a T.
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (p != null) return (T)p.GetValue(o);
            }
            // Reached only when no class in the chain declares a field or property with that name.
            throw new MissingMemberException(o.GetType().Name, name);
        }

        /// <summary>Calls a (private) event handler of the object with null arguments.</summary>
        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                // With no arguments given, an array of nulls as long as the parameter list is
                // passed, so a handler taking (sender, e) gets null for both; the method's return
                // value, or null for void, is returned.
                if (m != null) return m.Invoke(o, args.Length > 0 ? args : new object[m.GetParameters().Length]);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }
    }
}
