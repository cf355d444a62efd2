/*
 * Runs the lookup-table windows LookupTableViewer and LookupTableManager against a TestDb and the
 * XML configuration from TestDb.Config. Loading and saving finish only after further messages are
 * pumped, so each step waits with Ui.PumpUntil, often until the private PreventClosing flag drops.
 * Private controls and handlers are reached by name through TestDb.Get and TestDb.Call. Modal
 * dialogs are answered by callbacks registered with Ui.OnModal before the button that opens them,
 * and the Save dialog gets its path from Dialogs.Choose. The table C_DRUH holds two rows, AC and
 * QU, which most assertions count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using dalviLio.Gui;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLioGui
{
    public class LookupTableTests
    {
        [Fact]
        public void Viewer_lists_the_existing_tables_by_caption_mails_and_prints_the_shown_rows()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableViewer(db.Dal, TestDb.Config());
                MailMessage sent = null;
                string attachment = null;
                long size = 0;
                // The handler only records what reached it, so the test inspects the MailMessage
                // and its first attachment directly.
                form.SendMail += m =>
                {
                    sent = m;
                    attachment = m.Attachments[0].Name;
                    size = m.Attachments[0].ContentStream.Length;
                };
                // The default address becomes the recipient, as the assertion on sent.To shows
                // once the address dialog is confirmed unchanged.
                form.DefaultMail = "lesnik@example.org";
                form.AutoReportsEnabled = true;
                form.Show();
                Grid tables = TestDb.Get<Grid>(form, "Gciselniky");
                Grid data = TestDb.Get<Grid>(form, "Gtable");
                // Waits until the first listed table's two rows are shown. On timeout the failure
                // text carries every message seen so far.
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2), string.Join(" | ", Ui.Shown));

                // C_CHYBI is not in the database, so only C_DRUH is listed, by its caption.
                Assert.Equal(1, tables.Rows.Count);
                Assert.Equal("Druhy dřevin", TestDb.Get<string>(tables.Rows[0].DataObject, "Caption"));
                // The header's Name holds the caption from the configuration, while the indexer
                // goes by the column id KOD.
                Assert.Equal("Kód", data.Headers[0]["KOD"].Name);
                // The data grid has no column with the id POZN.
                Assert.DoesNotContain(data.Headers[0].Columns.Cast<Column>(), c => c.Id == "POZN");

                // Mail: the address dialog, then the rows exported as XLS reach the SendMail event.
                Ui.OnModal<MailForm>(f => TestDb.Call(f, "BTNok_Click"));
                // The mail dialog opens modally inside this handler, so its OnModal answer had to
                // be registered first.
                TestDb.Call(form, "BTNodeslat_Click");
                Assert.True(Ui.PumpUntil(() => sent != null), string.Join(" | ", Ui.Shown));
                Assert.Equal("lesnik@example.org", sent.To[0].Address);
                // The attachment name is fixed to ciselnik.xls, and a non-zero stream length shows
                // that rows were written into it.
                Assert.Equal("ciselnik.xls", attachment);
                Assert.True(size > 0);

                // Print: the built-in template titled with the table's caption, over the shown rows.
                TestDb.Call(form, "BTNTisk_Click");
                // Single also proves that the print handler opened exactly one preview window.
                var preview = Application.OpenForms.OfType<FastReport.Preview.PreviewForm>().Single();
                // The title is the ciselnik resource, a space and the table's caption.
                Assert.Contains(dalviLio.Properties.Resources.ciselnik + " Druhy dřevin", preview.Controls.OfType<Label>().Single().Text);
                // The preview's first tab shows exactly the two rows that the grid shows.
                Assert.Equal(2, preview.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<DataGridView>().Single().RowCount);
                preview.Close();
                // Neither mailing nor printing raised a message.
                Assert.Empty(Ui.Shown);
                form.Close();
            }
        }

        /// <summary>Saves the shown rows through the form's Save dialog as XLSX, then as XLS, and reads them back.</summary>
        static void Saves_the_shown_rows_to_xlsx_and_xls(Form form)
        {
            // A fresh directory named with a GUID, so files left by an earlier run cannot be read
            // back as this run's output.
            string dir = Path.Combine(Path.GetTempPath(), "dalviLioGui_xls_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Dialogs.Choose supplies the path the Save dialog returns; the extension decides
                // the format, XLSX here and XLS below.
                Dialogs.Choose(Path.Combine(dir, "druhy.xlsx"));
                TestDb.Call(form, "BTNUlozit_Click");
                using (var xlsx = new OfficeOpenXml.ExcelPackage(new FileInfo(Path.Combine(dir, "druhy.xlsx"))))
                {
                    // This collection counts sheets from 1, as cell rows and columns are counted
                    // from 1 below.
                    var sheet = xlsx.Workbook.Worksheets[1];
                    Assert.Equal(2, sheet.Dimension.End.Column);
                    // Row 1 holds the captions, not the column ids; rows 2 and 3 hold AC and QU,
                    // two columns wide.
                    Assert.Equal(new[] { "Kód Název", "AC Javor", "QU Dub" }, Enumerable.Range(1, sheet.Dimension.End.Row).Select(r => sheet.Cells[r, 1].Text + " " + sheet.Cells[r, 2].Text));
                }
                // The directory of the last save is stored in the settings under exportDir.
                Assert.Equal(dir, dalviLio.Common.Settings.GetValue("exportDir").ToString());

                Dialogs.Choose(Path.Combine(dir, "druhy.xls"));
                TestDb.Call(form, "BTNUlozit_Click");
                using (FileStream xls = File.OpenRead(Path.Combine(dir, "druhy.xls")))
                {
                    // NPOI counts rows from 0 and LastRowNum is the last index. Three rows give
                    // LastRowNum 2, hence Range(0, 3).
                    var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(xls).GetSheetAt(0);
                    Assert.Equal(new[] { "Kód Název", "AC Javor", "QU Dub" }, Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue + " " + sheet.GetRow(r).GetCell(1).StringCellValue));
                }
                Assert.Empty(Ui.Shown);
            }
            finally
            {
                // Dialogs.End undoes the Choose setup even when an assertion fails, before the
                // directory is removed with its files.
                Dialogs.End();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Viewer_saves_the_shown_rows_to_xlsx_and_xls()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableViewer(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gtable");
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2), string.Join(" | ", Ui.Shown));
                // Viewer and manager both have a BTNUlozit_Click handler, so one helper checks
                // both.
                Saves_the_shown_rows_to_xlsx_and_xls(form);
                form.Close();
            }
        }

        [Fact]
        public void Manager_saves_the_shown_rows_to_xlsx_and_xls()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                // The manager counts as loaded only once its grid is bound to a DataTable, not
                // merely when it shows two rows.
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable), string.Join(" | ", Ui.Shown));
                Saves_the_shown_rows_to_xlsx_and_xls(form);
                form.Close();
            }
        }

        [Fact]
        public void A_configuration_that_the_schema_rejects_closes_the_window_with_its_message()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                // valid: false gives a configuration that the schema check rejects; the window
                // shows one message and disposes itself.
                var form = new LookupTableManager(db.Dal, TestDb.Config(valid: false));
                form.Show();
                Assert.True(Ui.PumpUntil(() => form.IsDisposed), string.Join(" | ", Ui.Shown));
                Assert.Single(Ui.Shown);
                // Only the first five characters of message26 are compared with the start of the
                // shown text.
                Assert.StartsWith(dalviLio.Properties.Resources.message26.Substring(0, 5), Ui.Shown[0]);
            }
        }

        [Fact]
        public void Manager_saves_edits_on_demand_deletes_rows_and_saves_when_closing()
        {
            using (var db = new TestDb())
            {
                // Yes is the answer for every question this test raises, the delete confirmation
                // and the closing one.
                Ui.Reset(DialogResult.Yes);
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                // The flag check makes sure no load is still running before the first edit.
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable && !TestDb.Get<bool>(form, "PreventClosing")), string.Join(" | ", Ui.Shown));
                var table = (DataTable)data.DataSource;

                // The Save button follows the unsaved changes.
                ToolStripItem save = TestDb.Get<ToolStripItem>(form, "BTNuloz");
                // Save is disabled while nothing is changed; a single edit in the bound DataTable
                // enables it.
                Assert.False(save.Enabled);
                table.Select("KOD = 'AC'")[0]["NAZEV"] = "Javor mléč";
                Assert.True(save.Enabled);
                save.PerformClick();
                // Waits until the save has finished and the new name is in the database.
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && "Javor mléč".Equals(db.Scalar("SELECT NAZEV FROM C_DRUH WHERE KOD = @p0", "AC"))), string.Join(" | ", Ui.Shown));
                Assert.False(save.Enabled);

                // A selected row is deleted (confirmed) and the deletion saved at once.
                data.Rows.Cast<Row>().First(r => "AC".Equals(((DataRowView)r.DataObject)["KOD"])).Selected = true;
                TestDb.Call(form, "BTNsmazat_Click");
                // The deletion is written at once, without Save: one row remains.
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM C_DRUH")) == 1), string.Join(" | ", Ui.Shown));

                // An unsaved change is offered for saving on closing (answered Yes).
                table.Select("KOD = 'QU'")[0]["NAZEV"] = "Dub letní";
                // Ui.Shown was not reset in this test, so the two texts expected below are every
                // message raised across the deletion and the close.
                form.Close();
                Assert.True(Ui.PumpUntil(() => form.IsDisposed), string.Join(" | ", Ui.Shown));
                Assert.Equal(new[] { dalviLio.Properties.Resources.message6, dalviLio.Properties.Resources.message35 }, Ui.Shown);
                // The closing save wrote the change of QU.
                Assert.Equal("Dub letní", db.Scalar("SELECT NAZEV FROM C_DRUH WHERE KOD = @p0", "QU"));
            }
        }

        [Fact]
        public void Manager_refuses_to_save_a_new_row_with_an_empty_key_and_marks_it()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable && !TestDb.Get<bool>(form, "PreventClosing")), string.Join(" | ", Ui.Shown));

                // The new row's empty key cell opens for editing (a message loop of its own), where
                // Save is pressed as Ctrl+S would be.
                ToolStripItem save = TestDb.Get<ToolStripItem>(form, "BTNuloz");
                // Read inside the tick while the editor is open, since the Save click that follows
                // changes the state.
                bool enabled = false;
                // A WinForms Timer ticks on the UI thread, also inside the editor's nested loop,
                // which is where the click has to happen.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // The editor's TextBox is a child of the grid only while a cell is being
                    // edited; until then the tick waits.
                    if (!data.Controls.OfType<TextBox>().Any()) return;
                    timer.Dispose();
                    enabled = save.Enabled;
                    save.PerformClick();
                };
                timer.Start();
                // Setting NAZEV in the inserter row adds a row whose KOD stays empty; the timer's
                // Save click ends the editing that follows.
                TestDb.Get<Row>(data, "inserterRow")["NAZEV"].Value = "Buk";
                // Waits for the refusal message and for the refused save to finish.
                Assert.True(Ui.PumpUntil(() => Ui.Shown.Count > 0 && !TestDb.Get<bool>(form, "PreventClosing")));
                Assert.True(enabled);
                Assert.Equal(new[] { dalviLio.Properties.Resources.message42 }, Ui.Shown);
                // The refused row stays in the DataTable with its errors set, and the database
                // keeps its two rows.
                Assert.True(((DataTable)data.DataSource).Select("NAZEV = 'Buk'")[0].HasErrors);
                Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM C_DRUH")));
                form.Close();
            }
        }

        [Fact]
        public void Manager_tints_the_cells_of_a_row_under_a_dark_selection()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable && !TestDb.Get<bool>(form, "PreventClosing")), string.Join(" | ", Ui.Shown));

                // A selection highlight without red, as Windows' (0, 120, 215), on the focused row
                // (2, 121, 216): the key column is tinted in green and blue, the editable one in
                // red and blue, each stopping at 0.
                data.Selection.Color = Color.FromArgb(0, 120, 215);
                data.Rows[0].Selected = true;
                var painted = new List<Color>();
                // Records the background colour of each cell of the selected row as it is painted.
                data.PaintCell += (s, e) => { if (e.Cell.Row.Selected) painted.Add(e.Appearance.BackColor); };
                // DrawToBitmap paints the grid off screen, which raises PaintCell for each visible
                // cell.
                using (var bitmap = new Bitmap(data.Width, data.Height))
                    data.DrawToBitmap(bitmap, new Rectangle(Point.Empty, data.Size));
                // The key column KOD comes first. From (2,121,216) it loses 20 of green and blue,
                // giving (2,101,196); NAZEV loses its red 2 down to 0 and 20 of blue, giving
                // (0,121,196).
                Assert.Equal(new[] { Color.FromArgb(2, 101, 196), Color.FromArgb(0, 121, 196) }, painted.Distinct());
                form.Close();
            }
        }

        /// <summary>Clicks the export or import button of the manager's export/import dialog for the directory.</summary>
        static void Exchange(Form form, string dir, string button)
        {
            // The dialog opens modally inside the toolbar button's handler, so the callback is
            // registered first and closes the dialog itself.
            Ui.OnModal<dalviLio.Gui.Private.FormCiselnikExportImport>(f =>
            {
                TestDb.Get<TextBox>(f, "TBadresar").Text = dir;
                TestDb.Get<Button>(f, button).PerformClick();
                f.Close();
            });
            TestDb.Get<ToolStripItem>(form, "BTNexportImport").PerformClick();
        }

        [Fact]
        public void Manager_exports_the_tables_to_files_and_imports_them_back()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                // The directory is not created here; the export writes C_DRUH.ltb into it.
                string dir = Path.Combine(Path.GetTempPath(), "dalviLioGui_ltb_" + Guid.NewGuid().ToString("N"));
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable), string.Join(" | ", Ui.Shown));

                Exchange(form, dir, "BTNexport");
                // A new row left unsaved before the import is replaced by the file's rows too.
                TestDb.Get<Row>(data, "inserterRow")["KOD"].Value = "FA";
                Exchange(form, dir, "BTNimport");

                Assert.True(File.Exists(Path.Combine(dir, "C_DRUH.ltb")));
                // Export and import each report one message, both containing the text v pořádku.
                Assert.Equal(2, Ui.Shown.Count);
                Assert.All(Ui.Shown, s => Assert.Contains("v pořádku", s));
                Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM C_DRUH")));
                // Only AC and QU remain; keys are sorted so the grid's row order does not matter.
                Assert.Equal(new[] { "AC", "QU" }, data.Rows.Select(r => (string)((DataRowView)r.DataObject)["KOD"]).OrderBy(k => k));
                // After the import nothing is counted as unsaved.
                Assert.False(TestDb.Get<ToolStripItem>(form, "BTNuloz").Enabled);
                // AC keeps the name it had when exported.
                Assert.Equal("Javor", db.Scalar("SELECT NAZEV FROM C_DRUH WHERE KOD = @p0", "AC"));
                form.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Manager_reverts_an_empty_key_typed_into_the_new_row()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableManager(db.Dal, TestDb.Config());
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                Assert.True(Ui.PumpUntil(() => data.Rows.Count == 2 && data.DataSource is DataTable), string.Join(" | ", Ui.Shown));

                // KOD is the key and has a caption, so the check must go by the column's id.
                Row inserter = TestDb.Get<Row>(data, "inserterRow");
                // The event arguments are built by hand and the private handler is called with the
                // grid as sender, so no editor has to open.
                var key = new ValidateCellEventArgs(inserter["KOD"], "");
                TestDb.Call(form, "Gdata_ValidateCell", data, key);
                var other = new ValidateCellEventArgs(inserter["NAZEV"], "");
                TestDb.Call(form, "Gdata_ValidateCell", data, other);

                // Empty text is reverted for the key column only; NAZEV accepts it.
                Assert.Equal(ValidateCellAction.Revert, key.Action);
                Assert.Equal(ValidateCellAction.Accept, other.Action);
                form.Close();
            }
        }

        [Fact]
        public void Manager_offers_the_related_values_and_stamps_a_new_row()
        {
            using (var db = new TestDb())
            {
                // A table made for this test, with the stamp columns INS_DATE and INS_LOGIN and a
                // STAV column.
                db.Execute("CREATE TABLE C_ODRUDA (KOD NVARCHAR(10) NOT NULL, STAV INT, INS_DATE DATETIME, INS_LOGIN NVARCHAR(50), CONSTRAINT PK_C_ODRUDA PRIMARY KEY (KOD))");
                var config = new System.Xml.XmlDocument();
                // STAV's RELATION names C_STAV with its ID and POPIS columns; the manager builds a
                // ComboBoxEditor for it.
                config.LoadXml("<TABLES><TABLE NAME=\"C_ODRUDA\" CAPTION=\"Odrůdy\">" +
                    "<FIELD NAME=\"STAV\" CAPTION=\"Stav\"><RELATION VALUE_COL_NAME=\"ID\" DESC_COL_NAME=\"POPIS\" TABLE=\"C_STAV\" /></FIELD>" +
                    "</TABLE></TABLES>");
                Ui.Reset(DialogResult.OK);
                var form = new LookupTableManager(db.Dal, config);
                form.Show();
                Grid data = TestDb.Get<Grid>(form, "Gdata");
                Assert.True(Ui.PumpUntil(() => data.DataSource is DataTable && !TestDb.Get<bool>(form, "PreventClosing")), string.Join(" | ", Ui.Shown));

                Assert.IsType<dalviLio.General.DapforExtras.ComboBoxEditor>(data.Headers[0]["STAV"].Editor);
                var table = (DataTable)data.DataSource;
                DataRow row = table.NewRow();
                row["KOD"] = "PY";
                row["STAV"] = 1;
                table.Rows.Add(row);
                // INS_LOGIN is stamped with the user name as soon as the row is added to the
                // DataTable, before any save.
                Assert.Equal(Environment.UserName, row["INS_LOGIN"]);

                // Save is called directly; the wait ends once the row is in the database, and no
                // message is shown.
                TestDb.Call(form, "BTNuloz_Click");
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM C_ODRUDA")) == 1), string.Join(" | ", Ui.Shown));
                Assert.Equal(Environment.UserName, db.Scalar("SELECT INS_LOGIN FROM C_ODRUDA WHERE KOD = @p0", "PY"));
                Assert.Empty(Ui.Shown);
                form.Close();
            }
        }
    

        [Fact]
        public void Cell_editors_move_on_Tab_keep_a_required_value_and_the_column_width()
        {
            // A stand-alone Grid with its own form, testing the editors from DapforExtras and
            // DapforHelper without a database.
            var table = new DataTable();
            table.Columns.Add("KOD", typeof(string));
            table.Columns.Add("STAV", typeof(int));
            table.Columns.Add("PLATNOST", typeof(DateTime));
            table.Rows.Add("PY", 1, new DateTime(2020, 1, 2));
            // The first choice has a null value, the empty item; the second maps 1 to the text
            // dobrý.
            var items = new System.Collections.Generic.List<dalviLio.General.ListBoxItem> { new dalviLio.General.ListBoxItem("(žádný)", null), new dalviLio.General.ListBoxItem("dobrý", 1) };
            // StretchMode Last widens PLATNOST, the last column, beyond its set width of 160.
            var header = new Header { StretchMode = ColumnStretchMode.Last };
            header.Columns.Add(new Column("KOD"));
            header.Columns.Add(new Column("STAV") { Editor = new dalviLio.General.DapforExtras.ComboBoxEditor(items, false) });
            header.Columns.Add(new Column("PLATNOST") { Width = 160, Editor = dalviLio.General.DapforHelper.EditorByType(typeof(DateTime), false) });
            var grid = new Grid { Dock = DockStyle.Fill };
            grid.Headers.Add(header);
            PaintCellEventArgs painted = null;
            // Keeps the last paint arguments of the STAV cell to read the text it shows.
            grid.PaintCell += (s, e) => { if (e.Cell.Column.Id == "STAV") painted = e; };
            using (var form = new Form { Width = 700 })
            {
                form.Controls.Add(grid);
                form.Show();
                grid.DataSource = table;
                // The combo's list opens in a form of its own, so every open form is searched for
                // a ListBox.
                Func<Control> list = () => Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ListBox>()).FirstOrDefault();
                // edit starts a 100 ms timer that waits for find to return the editor control and
                // then acts on it. It then starts editing the cell and waits until acted is set
                // and the grid's editService is null again.
                Action<string, Func<Control>, Action<Control>> edit = (id, find, act) =>
                {
                    bool acted = false;
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) => { Control c = find(); if (c == null) return; timer.Dispose(); act(c); acted = true; };
                    timer.Start();
                    grid.Rows[0][id].Edit();
                    Assert.True(Ui.PumpUntil(() => acted && TestDb.Get<object>(grid, "editService") == null));
                };

                // An empty item among the choices does not stop the cell showing its item.
                grid.Refresh();
                Assert.True(Ui.PumpUntil(() => painted != null));
                Assert.Equal("dobrý", painted.Text);

                // Tab in the open list moves on to the next column.
                edit("STAV", list, c => { ((ListBox)c).SelectedIndex = 1; TestDb.Call(c, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Tab)); });
                // After Tab on STAV the grid's focus column is PLATNOST.
                Assert.Equal("PLATNOST", TestDb.Get<Column>(grid, "focusColumn").Id);

                // Closing the list without a choice keeps the value of a column that must not be empty.
                edit("STAV", list, c => TestDb.Call(c.FindForm(), "OnDeactivate", EventArgs.Empty));
                // Deactivating the list form without a choice leaves STAV at 1.
                Assert.Equal(1, table.Rows[0]["STAV"]);

                // The date editor gives the stretched last column back its own width.
                edit("PLATNOST", () => grid.Controls.OfType<DateTimePicker>().FirstOrDefault(), c => TestDb.Call(c, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Escape)));
                // After Escape the stretched column's width is back to its set 160.
                Assert.Equal(160, header["PLATNOST"].Width);
            }
        }
    }
}
