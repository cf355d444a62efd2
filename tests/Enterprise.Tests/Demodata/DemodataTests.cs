/*
 * A loopback HTTP server serves byte arrays from a dictionary to the program's demo-data download,
 * and each test fills that dictionary before clicking the demo-data menu of a freshly shown main
 * form. A background thread answers each request with the entry named by the last segment of the
 * URL, or 404 when there is none. The tests then check the messages in Ui.Shown, the unpacked
 * photo, the connection string and the main grid. Dispose closes the server, which also ends the
 * serving thread, and clears the program's static state for the next test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using dorneTix;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.Demodata
{
    /// <summary>
    /// The demo data come from an HTTP server that the test runs on the loopback address, where
    /// the program's setting demodataUrl points.
    /// </summary>
    public class DemodataTests : IDisposable
    {
        readonly HttpListener server = new HttpListener();
        /// <summary>
        /// Keyed by file name only, so any request whose path ends in "DATASDF.SDF" gets the same
        /// bytes; written by the tests and read by the serving thread.
        /// </summary>
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        public DemodataTests()
        {
            Licence.Lift();
            Ui.Reset();
            // the program's setting demodataUrl (the test's config file) points to this machine
            server.Prefixes.Add(ConfigurationManager.AppSettings["demodataUrl"]);
            // The listener must be started before the serving thread calls GetContext on it.
            server.Start();
            // A background thread does not keep the test process alive when the tests end.
            new Thread(Serve) { IsBackground = true }.Start();

            Program.MainForm = new Form1();
            Program.MainForm.Show();
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext throw, which the catch in Serve
            // swallows to end the loop.
            server.Close();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            // Both are static, so they are cleared here so the next test starts with no main form
            // and no photo folder.
            Program.MainForm = null;
            Program.photoDir = null;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; one request is served at a time.
                    HttpListenerContext c = server.GetContext();
                    byte[] body;
                    // For a request to ".../DATASDF.SDF" the last segment is "DATASDF.SDF"; a name
                    // not in the dictionary gets status 404 and an empty body.
                    if (files.TryGetValue(c.Request.Url.Segments.Last(), out body))
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    else
                        c.Response.StatusCode = 404;
                    // Closing the response sends it to the client.
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }

        [Fact]
        public void DownloadsUnpacksAndOpensTheDemoData()
        {
            string sdf = TestDb.Create();
            using (var c = new SqlCeConnection(TestDb.ConnectionString(sdf)))
            {
                c.Open();
                // One tree with the town, ward, type and area rows it refers to, so the opened
                // grid is expected to show exactly one row.
                foreach (string sql in new[] { "INSERT INTO T_MESTO (MESTO_ID, MESTO) VALUES (1, 'Town')", "INSERT INTO T_KU (KU_ID, KU) VALUES (1, 'Ward')",
                    "INSERT INTO T_TYP (TYP_ID, POPIS) VALUES (1, 'Street')", "INSERT INTO T_PLOCHA (PLOCHA_ID, PLOCHA) VALUES (1, 'Park')",
                    "INSERT INTO T_STROM (ID, STROM_ID, CISLO, RFID, MESTO_ID, KU_ID, TYP_ID, PLOCHA_ID) VALUES (1, 101, 1, 'A1', 1, 1, 1, 1)" })
                    new SqlCeCommand(sql, c).ExecuteNonQuery();
            }
            files["DATASDF.SDF"] = File.ReadAllBytes(sdf);
            using (var zip = new Ionic.Zip.ZipFile())
            using (var ms = new MemoryStream())
            {
                zip.AddEntry("A1-1.jpg", new byte[] { 1, 2, 3 });
                // An entry whose name climbs one folder up; the test checks that no outside.txt
                // appears in the demodata folder.
                zip.AddEntry("../outside.txt", "not to be written outside the photo folder");
                zip.Save(ms);
                files["isiphotos.zip"] = ms.ToArray();
            }

            // The assertions follow straight after the click, so download, unpacking and opening
            // must all be done when PerformClick returns.
            Ui.MenuItem(Program.MainForm, "demoDataMenu").PerformClick();

            // A successful run shows no message.
            Assert.Empty(Ui.Shown);
            string dest = Path.Combine(dalviLio.General.WinFormsHelper.GetUserDataDir(), "demodata");
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Program.photoDir, "A1-1.jpg")));
            Assert.False(File.Exists(Path.Combine(dest, "outside.txt")));
            Assert.EndsWith("DATASDF.SDF", DbHandler.ConnString);
            Assert.Equal(1, Program.MainForm.GridData.Tables[0].Rows.Count);
        }

        [Fact]
        public void AFailedDownloadIsReportedAndTheMainWindowComesBack()
        {
            // Only the database is served, so the request for isiphotos.zip gets 404.
            files["DATASDF.SDF"] = new byte[] { 0 };   // the photo archive is missing on the server
            // Cleared so the assertion below proves the failed run left no connection string
            // behind.
            DbHandler.ConnString = null;

            Ui.MenuItem(Program.MainForm, "demoDataMenu").PerformClick();

            Assert.Contains("404", Ui.Shown.Single());
            Assert.Null(DbHandler.ConnString);
            Assert.Null(Program.MainForm.GridData);
            Assert.True(Program.MainForm.Enabled);

            // Both files are now served, but one zero byte is not a valid zip archive.
            files["isiphotos.zip"] = new byte[] { 0 };   // an archive that cannot be unpacked
            Ui.MenuItem(Program.MainForm, "demoDataMenu").PerformClick();

            // Last is used because Ui.Shown now holds the earlier 404 message as well.
            Assert.Contains("Zip", Ui.Shown.Last());
            Assert.Null(Program.MainForm.GridData);
            Assert.True(Program.MainForm.Enabled);

            server.Close();   // nothing listens at demodataUrl now
            Ui.MenuItem(Program.MainForm, "demoDataMenu").PerformClick();

            Assert.Contains("refused", Ui.Shown.Last());
            Assert.True(Program.MainForm.Enabled);
        }
    }
}
