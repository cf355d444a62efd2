/*
 * Exercises the table browser on a fixed three-row table of species and dates, hosted in a plain
 * window. It checks the row count, a date filter, saving the shown rows to xlsx and xls, mailing
 * them, and printing with the built-in or a designed layout. Browser builds the control and its
 * host, and each test disposes of the host in finally. In the export test, Ok answers the file
 * dialogs through the static fields chosen and shownIn, so the test sets chosen before each save
 * and reads shownIn afterwards.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using Dapfor.Net.Filters;
using Dapfor.Net.Ui;
using dalviLio.Gui;
using dalviLio.Gui.Controls;
using Licence = Enterprise.Tests.Common.Licence;
using Enterprise.Tests.DalviLioGui;
using Ui = Enterprise.Tests.Common.Ui;
using Xunit;

namespace Enterprise.Tests.Kutil
{
    /// <summary>The table browser of a workflow's table result, hosted in a window as the results window hosts it.</summary>
    public class TableBrowserTests
    {
        /// <summary>
        /// These fields are static because Ok is handed over as a plain method with no instance.
        /// </summary>
        static string chosen, shownIn;

        /// <summary>A file dialog (answered so only during a test) shows in shownIn and answers OK with the file chosen.</summary>
        static DialogResult Ok(CommonDialog dialog)
        {
            // The starting folder is recorded so the test can check that the second save opens
            // where the first one saved.
            shownIn = ((FileDialog)dialog).InitialDirectory;
            ((FileDialog)dialog).FileName = chosen;
            return DialogResult.OK;
        }

        static TableBrowserControl Browser(out Form host)
        {
            Licence.Lift();
            var data = new DataTable();
            data.Columns.Add("DRUH", typeof(string));
            data.Columns.Add("DATUM", typeof(DateTime));
            data.Rows.Add("Javor", new DateTime(2020, 1, 1));
            data.Rows.Add("Dub", new DateTime(2021, 5, 1));
            data.Rows.Add("Lípa", new DateTime(2022, 3, 1));
            // Popis becomes the title shown in the print preview, and CanSendMail enables the mail
            // button used below.
            var tbc = new TableBrowserControl { Dock = DockStyle.Fill, Popis = "Stromy", CanSendMail = true };
            // DRUH's caption, not its column name, becomes the first header cell in both exported
            // files.
            tbc.Sloupce.Add("DRUH", "Druh dřeviny");
            tbc.Data = data;
            host = new Form();
            host.Controls.Add(tbc);
            host.Show();
            return tbc;
        }

        static string Count(TableBrowserControl tbc)
        {
            return TestDb.Get<ToolStripLabel>(tbc, "TSLPocetVetCislo").Text;
        }

        static Form Opened(string typ)
        {
            Form f = null;
            // The most recently opened visible window with that type name is taken. The assignment
            // inside the condition hands it out once the wait succeeds.
            Assert.True(Ui.PumpUntil(() => (f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.GetType().Name == typ)) != null));
            return f;
        }

        [Fact]
        public void Filters_count_the_rows_and_the_shown_rows_are_saved_to_xlsx_and_xls_and_mailed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "kutil-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Form host;
            TableBrowserControl tbc = Browser(out host);
            Enterprise.Tests.Common.Dialogs.Answer(Ok);
            try
            {
                Ui.Reset(DialogResult.OK);
                // Worked example: the From bound drops the earliest row, Javor, and keeps Dub and
                // Lípa, so the count falls from 3 to 2. OnFilterUpdated is called directly so the
                // grid applies the changed filter.
                Assert.Equal("3", Count(tbc));
                var filter = (DateFilter)TestDb.Get<Grid>(tbc, "grid").Headers[0]["DATUM"].Filter;
                filter.From = new DateTime(2021, 1, 1);
                TestDb.Call(filter, "OnFilterUpdated");
                Assert.Equal("2", Count(tbc));

                chosen = Path.Combine(dir, "stromy.xlsx");
                TestDb.Call(tbc, "BTNUlozit_Click");
                using (var xlsx = new OfficeOpenXml.ExcelPackage(new FileInfo(chosen)))
                {
                    var sheet = xlsx.Workbook.Worksheets[1];
                    // Three sheet rows are the caption header plus the two rows left by the
                    // filter, so only shown rows are exported.
                    Assert.Equal(3, sheet.Dimension.End.Row);
                    Assert.Equal("Druh dřeviny", sheet.Cells[1, 1].Text);
                }
                // The folder of the last save is kept as exportDir, and the next save dialog
                // starts there, as shownIn confirms.
                Assert.Equal(dir, dalviLio.Common.Settings.GetValue("exportDir").ToString());
                chosen = Path.Combine(dir, "stromy.xls");
                TestDb.Call(tbc, "BTNUlozit_Click");
                Assert.Equal(dir, shownIn);
                using (FileStream xls = File.OpenRead(chosen))
                {
                    var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(xls).GetSheetAt(0);
                    // LastRowNum is zero-based in NPOI, so 2 again means the header plus two rows.
                    Assert.Equal(2, sheet.LastRowNum);
                    Assert.Equal("Druh dřeviny", sheet.GetRow(0).GetCell(0).StringCellValue);
                }

                string to = null, attachment = null;
                // The handler records the recipient and the attachment. The attachment is named
                // export.xls whatever file was saved before, and the typed address is also kept as
                // DefaultMail.
                tbc.SendMail += mail => { to = mail.To.ToString(); attachment = mail.Attachments.Single().Name; };
                Ui.OnModal<MailForm>(f =>
                {
                    TestDb.Get<TextBox>(f, "TBmail").Text = "zahradnik@example.cz";
                    TestDb.Call(f, "BTNok_Click");
                });
                TestDb.Call(tbc, "BTNodeslat_Click");
                Assert.Equal("zahradnik@example.cz", to);
                Assert.Equal("export.xls", attachment);
                Assert.Equal("zahradnik@example.cz", tbc.DefaultMail);
                Assert.Empty(Ui.Shown);
            }
            finally
            {
                Enterprise.Tests.Common.Dialogs.End();
                host.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Printing_uses_the_built_in_template_or_the_layout_edited_in_the_designer()
        {
            Form host;
            TableBrowserControl tbc = Browser(out host);
            try
            {
                Ui.Reset(DialogResult.Yes);
                // With the default print type the built-in template is used: the preview title
                // carries Popis, and the grid shows all three rows because no filter is set here.
                TestDb.Call(tbc, "BTNTisk_Click");
                Form preview = Opened("PreviewForm");
                Assert.Contains("Stromy", preview.Controls.OfType<Label>().Single().Text);
                Assert.Equal(3, preview.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<DataGridView>().Single().Rows.Count);
                preview.Close();

                int changed = 0;
                tbc.SestavaChanged += (s, e) => changed++;
                // Manual printing first shows message21 and opens the designer. Saving a layout
                // there raises SestavaChanged and stores the layout text in Sestava.
                tbc.PrintType = TableBrowser.PrintTypes.Manual;
                TestDb.Call(tbc, "BTNTisk_Click");
                Assert.Equal(new[] { dalviLio.Properties.Resources.message21 }, Ui.Shown);
                var designer = (FastReport.Design.DesignerForm)Opened("DesignerForm");
                designer.Controls.OfType<TextBox>().Single().Text = "<Report><TextObject Name=\"Nadpis\" Text=\"Vlastní sestava\" /></Report>";
                Assert.True(designer.SaveLayout());
                designer.Close();
                Assert.NotEqual(0, changed);
                Assert.Contains("Vlastní sestava", tbc.Sestava);

                // Later prints and BTNOprava_Click use the stored layout instead of the built-in
                // template.
                TestDb.Call(tbc, "BTNTisk_Click");
                preview = Opened("PreviewForm");
                Assert.Equal("Vlastní sestava", preview.Controls.OfType<Label>().Single().Text);
                preview.Close();
                TestDb.Call(tbc, "BTNOprava_Click");
                designer = (FastReport.Design.DesignerForm)Opened("DesignerForm");
                Assert.Contains("Vlastní sestava", designer.Controls.OfType<TextBox>().Single().Text);
                designer.Close();
                // Only message21 was shown across the whole test.
                Assert.Single(Ui.Shown);
            }
            finally
            {
                host.Dispose();
            }
        }
    }
}
