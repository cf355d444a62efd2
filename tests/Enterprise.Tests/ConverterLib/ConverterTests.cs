/*
 * Runs the converter's three jobs against SQL Server Compact files and checks what
 * Converter.ToSDF, ToXML and UpdateDB leave behind. TestDb.Create builds databases from inline
 * XML. The private Query helper reads results back and Run writes by hand. Tests that lay out
 * their own files get a fresh GUID-named directory from NewDir. The cases cover a current database
 * kept intact, an old-layout database with side XML files, missing inputs, a value that does not
 * fit its column, and rows that arrive without an ID.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Enterprise.Tests.Common;
using Xunit;
using Converter = ConverterLib.Converter;

namespace Enterprise.Tests.ConverterLib
{
    /// <summary>ConverterLib's jobs ToSDF, ToXML and UpdateDB on data the tests write.</summary>
    public class ConverterTests
    {
        /// <summary>
        /// Stored as Base64 text in the group geometry row. The ToSDF test expects the decoded
        /// bytes in the database and the ToXML test expects this same text back, so it must stay
        /// valid Base64.
        /// </summary>
        const string Geometry = "AQIDBAU=";

        static string NewDir()
        {
            // The "N" format gives 32 hex digits without dashes. CreateDirectory also creates the
            // Enterprise.Tests parent when it is missing, so repeated runs each get their own
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), "Enterprise.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Fill opens and closes the connection itself, so no Open call is needed. Only the first
        /// result set is returned.
        /// </summary>
        static DataTable Query(string sdf, string sql)
        {
            using (var conn = new SqlCeConnection("Data Source=" + sdf))
            {
                var data = new DataSet();
                new SqlCeDataAdapter(sql, conn).Fill(data);
                return data.Tables[0];
            }
        }

        /// <summary>
        /// All statements share one open connection and run in the given order, so a CREATE TABLE
        /// can be followed by INSERTs into it. A failing statement throws and the rest are not run.
        /// </summary>
        static void Run(string sdf, params string[] sqls)
        {
            using (var conn = new SqlCeConnection("Data Source=" + sdf))
            {
                conn.Open();
                foreach (string sql in sqls)
                    new SqlCeCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>Trees (one GPS value with a decimal comma), lookup rows and a group geometry.</summary>
        static string TreesDb()
        {
            // GPS_A uses a decimal comma and GPS_B a point. The group geometry row shares STROM_ID
            // 10 with the tree, and the root's VERZE attribute is the version the tests expect
            // back.
            return TestDb.Create(
                "<TABLES VERZE=\"2.11\">" +
                "<T_STROM><ROW ID=\"1\" STROM_ID=\"10\" CISLO=\"1\" TAXON=\"Tilia cordata\" GPS_A=\"49,1951\" GPS_B=\"16.6068\" VYSKA=\"12.5\" /></T_STROM>" +
                "<C_NAL_ZAS><ROW ID=\"1\" CODE=\"111\" CAPTION=\"urgent\" /><ROW ID=\"2\" CODE=\"2\" CAPTION=\"later\" /></C_NAL_ZAS>" +
                "<G_STROM_SKUPINA><ROW ID=\"1\" STROM_ID=\"10\" OGIS_GEOMETRY=\"" + Geometry + "\" /></G_STROM_SKUPINA>" +
                "</TABLES>");
        }

        [Fact]
        public void ToSDF_FillsTheNewDatabaseAndWritesTheVersion()
        {
            string sdf = TreesDb();

            // Single fails on zero or several rows, so this also proves the tree was not
            // duplicated.
            DataRow tree = Query(sdf, "SELECT * FROM T_STROM").Rows.Cast<DataRow>().Single();
            // Assert.Equal compares boxed values here, so STROM_ID must come back as an int; a
            // short or long 10 would not be equal.
            Assert.Equal(10, tree["STROM_ID"]);
            // The comma in "49,1951" has been replaced by a point, and the column still holds
            // text.
            Assert.Equal("49.1951", tree["GPS_A"]);
            Assert.Equal(12.5, tree["VYSKA"]);
            Assert.Equal(2, Query(sdf, "SELECT * FROM C_NAL_ZAS").Rows.Count);
            // xUnit compares the byte arrays element by element, so the column holds exactly the
            // Base64-decoded bytes.
            Assert.Equal(Convert.FromBase64String(Geometry), Query(sdf, "SELECT OGIS_GEOMETRY FROM G_STROM_SKUPINA").Rows[0][0]);
            Assert.Equal("2.11", Query(sdf, "SELECT VERZE FROM NORVATEC_INTERNI").Rows[0][0]);
        }

        [Fact]
        public void ToXML_GivesTheRowsAndTheVersionBack()
        {
            string sdf = TreesDb();
            string xml = Path.Combine(Path.GetDirectoryName(sdf), "out.xml");

            Converter.ToXML(sdf, xml);

            XElement root = XDocument.Load(xml).Root;
            Assert.Equal("2.11", (string)root.Attribute("VERZE"));
            // The version is exported as the root attribute, not as a table element of its own.
            Assert.Null(root.Element("NORVATEC_INTERNI"));
            XElement tree = root.Element("T_STROM").Element("ROW");
            Assert.Equal("Tilia cordata", (string)tree.Attribute("TAXON"));
            Assert.Equal("49.1951", (string)tree.Attribute("GPS_A"));
            // RFID was never in the input, yet the attribute must be present: a missing one would
            // cast to null and fail here. So every column is written, with null as empty text.
            Assert.Equal("", (string)tree.Attribute("RFID"));
            Assert.Equal(2, root.Element("C_NAL_ZAS").Elements("ROW").Count());
            Assert.Equal(Geometry, (string)root.Element("G_STROM_SKUPINA").Element("ROW").Attribute("OGIS_GEOMETRY"));
        }

        [Fact]
        public void UpdateDB_OfACurrentFile_KeepsItsData()
        {
            string sdf = TreesDb();

            Converter.UpdateDB(sdf);

            Assert.Equal("Tilia cordata", Query(sdf, "SELECT TAXON FROM T_STROM WHERE ID=1").Rows[0][0]);
            Assert.Equal(2, Query(sdf, "SELECT * FROM C_NAL_ZAS").Rows.Count);
            Assert.Equal("2.11", Query(sdf, "SELECT VERZE FROM NORVATEC_INTERNI").Rows[0][0]);
            // Updating a file already in the current layout must leave no backup copy beside it.
            Assert.False(File.Exists(sdf + ".backup"));
        }

        [Fact]
        public void UpdateDB_OfAnOldLayoutFile_TakesInItsSideFiles()
        {
            string dir = NewDir();
            string sdf = Path.Combine(dir, "old.sdf");
            // An empty database with only an old T_STROM, which has a HLAS column and no version
            // table.
            new SqlCeEngine("Data Source=" + sdf).CreateDatabase();
            Run(sdf, "CREATE TABLE T_STROM (ID int NOT NULL PRIMARY KEY, CISLO int, TAXON nvarchar(100), HLAS nvarchar(100))",
                "INSERT INTO T_STROM (ID, CISLO, TAXON, HLAS) VALUES (1, 7, 'Quercus robur', 'Novak')");
            File.WriteAllText(Path.Combine(dir, "data.xml"),
                "<DATA><LOOKUPTABLE NAME=\"C_NAL_ZAS\"><ROW CODE=\"111\" CAPTION=\"urgent\" /></LOOKUPTABLE>" +
                "<LOOKUPTABLE NAME=\"C_UDF_T_3\"><ROW UDF_T=\"fence\" /></LOOKUPTABLE>" +
                "<LOOKUPTABLE NAME=\"LABELS\"><ROW CODE=\"A\" CAPTION=\"Label A\" /></LOOKUPTABLE></DATA>");
            File.WriteAllText(Path.Combine(dir, "tree_work.xml"),
                "<DATA><LOOKUPTABLE NAME=\"C_TECHNOL\"><ROW CODE=\"RZ\" CAPTION=\"Crown reduction\" KC=\"1500\" /></LOOKUPTABLE></DATA>");
            File.WriteAllText(Path.Combine(dir, "projects.xml"),
                "<PROJECTS><PROJECT MESTO_ID=\"4\"><NAZEV>Park</NAZEV></PROJECT></PROJECTS>");

            Converter.UpdateDB(sdf);

            DataRow tree = Query(sdf, "SELECT * FROM T_STROM").Rows[0];
            Assert.Equal("Quercus robur", tree["TAXON"]);
            // The HLAS value must have moved into the INSPECTOR column.
            Assert.Equal("Novak", tree["INSPECTOR"]);
            Assert.Equal("2.11", Query(sdf, "SELECT VERZE FROM NORVATEC_INTERNI").Rows[0][0]);
            Assert.Equal("urgent", Query(sdf, "SELECT CAPTION FROM C_NAL_ZAS WHERE CODE='111'").Rows[0][0]);
            DataRow udf = Query(sdf, "SELECT * FROM C_UDF_T").Rows[0];
            // The lookup named C_UDF_T_3 becomes a C_UDF_T row with NUMBER 3 stored as a short,
            // which the cast is needed to match, and its UDF_T value in TEXT.
            Assert.Equal((short)3, udf["NUMBER"]);
            Assert.Equal("fence", udf["TEXT"]);
            // LABELS from data.xml lands in S_LABELS, and PROJECTS from projects.xml in
            // S_PROJECTS, where the NAZEV child element becomes a column.
            Assert.Equal("Label A", Query(sdf, "SELECT CAPTION FROM S_LABELS WHERE CODE='A'").Rows[0][0]);
            // KC given as the text "1500" is stored as the double 1500.0.
            Assert.Equal(1500.0, Query(sdf, "SELECT KC FROM C_TECHNOL WHERE CODE='RZ'").Rows[0][0]);
            Assert.Equal("Park", Query(sdf, "SELECT NAZEV FROM S_PROJECTS WHERE MESTO_ID=4").Rows[0][0]);
        }

        [Fact]
        public void AMissingInputFile_Fails()
        {
            string dir = NewDir();
            string sdf = Path.Combine(dir, "none.sdf");

            // Assert.Throws needs the exact type Exception, not a subclass, and the message must
            // match word for word.
            Exception toSdf = Assert.Throws<Exception>(() => Converter.ToSDF(Path.Combine(dir, "none.xml"), sdf));
            Assert.Equal("ToSDF error: Input file does not exist", toSdf.Message);
            // ThrowsAny accepts any exception type. The next check also requires that the failed
            // export left no output file.
            Assert.ThrowsAny<Exception>(() => Converter.ToXML(sdf, Path.Combine(dir, "out.xml")));
            Assert.False(File.Exists(Path.Combine(dir, "out.xml")));
            Assert.Throws<FileNotFoundException>(() => Converter.UpdateDB(sdf));
        }

        [Fact]
        public void ToSDF_DropsAValueThatDoesNotFitItsColumn_AndKeepsTheRow()
        {
            // "tall" cannot go into the numeric VYSKA column. The row must still be stored, with
            // VYSKA null.
            string sdf = TestDb.Create("<TABLES><T_STROM><ROW ID=\"1\" CISLO=\"3\" TAXON=\"Pinus nigra\" VYSKA=\"tall\" /></T_STROM></TABLES>");

            DataRow tree = Query(sdf, "SELECT * FROM T_STROM").Rows.Cast<DataRow>().Single();
            Assert.Equal("Pinus nigra", tree["TAXON"]);
            Assert.Equal(DBNull.Value, tree["VYSKA"]);
        }

        [Fact]
        public void ToSDF_NumbersRowsWithoutAnID()
        {
            // Rows without an ID are numbered after the highest given ID, in document order. B
            // keeps 5, so A gets 6 and C gets 7, even though A comes before B.
            string sdf = TestDb.Create("<TABLES><C_TECHNOL><ROW CODE=\"A\" /><ROW ID=\"5\" CODE=\"B\" /><ROW CODE=\"C\" /></C_TECHNOL></TABLES>");

            DataTable rows = Query(sdf, "SELECT ID, CODE FROM C_TECHNOL ORDER BY CODE");
            Assert.Equal(new[] { 6, 5, 7 }, rows.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
        }
    }
}
