/*
 * Builds a seeded database once with ConverterLib, gives every test a private copy of it and opens
 * that copy in a new main window. The tests then drive the window and the forms it opens, often
 * through private fields read by reflection, and check the grid, the lookup tables and the rows
 * saved in the database. The Seed XML has one element per table with one ROW per record, and the
 * expected IDs in the tests follow from those rows. Scalar reads from whatever database DbHandler
 * currently points to, so it sees what the program saved.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dorneTix;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DorneTix
{
    /// <summary>
    /// The main window and the windows it opens, on a database made with ConverterLib's schema.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        // Trees 11 (single), 12 (a group) and 13 (deleted); treatments 1 and 3 due, 2 done, 3 in
        // a work order.
        const string Seed = "<TABLES>"
            + "<T_MESTO><ROW MESTO_ID=\"1\" MESTO=\"Town\"/></T_MESTO><T_KU><ROW KU_ID=\"1\" KU=\"North\"/></T_KU>"
            + "<T_TYP><ROW TYP_ID=\"1\" POPIS=\"Street\"/></T_TYP><T_PLOCHA><ROW PLOCHA_ID=\"1\" PLOCHA=\"Park\"/></T_PLOCHA>"
            + "<T_STROM><ROW ID=\"1\" STROM_ID=\"11\" CISLO=\"1\" RFID=\"A1\" TAXON=\"Tilia\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/>"
            + "<ROW ID=\"2\" STROM_ID=\"12\" CISLO=\"2\" RFID=\"A2\" TAXON=\"Acer\" SKUPINA=\"X\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/>"
            + "<ROW ID=\"3\" STROM_ID=\"13\" CISLO=\"3\" RFID=\"A3\" SMAZAT=\"X\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/></T_STROM>"
            + "<T_OSETRENI><ROW OSETRENI_ID=\"1\" STROM_ID=\"11\" PLOCHA_ID=\"1\" NALEHAVOST=\"1\" TECHNOLOGIE=\"A\"/>"
            + "<ROW OSETRENI_ID=\"2\" STROM_ID=\"11\" PLOCHA_ID=\"1\" NALEHAVOST=\"2\" TECHNOLOGIE=\"B\" VYRAZENO_OSETRENI=\"2020-01-02\"/>"
            + "<ROW OSETRENI_ID=\"3\" STROM_ID=\"12\" PLOCHA_ID=\"1\" NALEHAVOST=\"2\" TECHNOLOGIE=\"A\"/></T_OSETRENI>"
            + "<T_WO_PRACE><ROW WO_ID=\"1\" JOBNO=\"1\" OSETRENI_ID=\"3\" STROM_ID=\"12\"/></T_WO_PRACE>"
            + "<T_STROM_FOTKA><ROW ID=\"1\" STROM_ID=\"11\" POPIS=\"Crown\" ZDROJ=\"C:\\photos\\A1-crown.png\"/></T_STROM_FOTKA>"
            + "<C_NAL_ZAS><ROW ID=\"1\" CODE=\"1\" CAPTION=\"Low\"/><ROW ID=\"2\" CODE=\"2\" CAPTION=\"High\"/></C_NAL_ZAS>"
            + "<C_TECHNOL><ROW ID=\"1\" CODE=\"A\" CAPTION=\"Pruning\" SHORT_TEXT=\"Prune\"/><ROW ID=\"2\" CODE=\"B\" CAPTION=\"Felling\"/></C_TECHNOL>"
            + "<C_TAXONY><ROW ID=\"1\" TAXON=\"Tilia\" TAXON_LOCAL=\"Lime\"/></C_TAXONY>"
            + "<S_LABELS><ROW ID=\"1\" CODE=\"2\" CAPTION=\"Good\"/><ROW ID=\"2\" CODE=\"3\" CAPTION=\"Fair\"/></S_LABELS>"
            + "</TABLES>";

        /// <summary>
        /// Static, so it survives across the separate test-class instances xUnit creates for each
        /// test, and the seeded file is made only once per run.
        /// </summary>
        static string seeded;
        /// <summary>
        /// The copy sits in a GUID-named subfolder beside the seeded file, so test folders such as
        /// "photos" never collide.
        /// </summary>
        readonly string sdf;
        readonly Form1 main;

        public MainWindowTests()
        {
            Ui.Reset(DialogResult.OK);
            // The photo folder is static program state and is cleared so no earlier test's folder
            // leaks in.
            Program.photoDir = null;
            // ConverterLib makes the database once; each test works on its own copy.
            if (seeded == null) seeded = TestDb.Create(Seed);
            // For example <folder of the seeded file>/<32 hex digits>/test.sdf.
            sdf = Path.Combine(Path.GetDirectoryName(seeded), Guid.NewGuid().ToString("N"), "test.sdf");
            Directory.CreateDirectory(Path.GetDirectoryName(sdf));
            File.Copy(seeded, sdf);
            main = new Form1();
            Program.MainForm = main;
            // OpenDatabase returns true on success and false for a file it cannot open, as the
            // missing-file test shows.
            Assert.True(main.OpenDatabase(sdf));
        }

        public void Dispose()
        {
            main.Dispose();
        }

        /// <summary>
        /// Looks only at non-public fields declared on the object's own runtime type; a public or
        /// inherited field gives null and the call throws.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Depth-first: each child is followed by all of its descendants before the next child.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Opens a new connection to the database the main window opened, for each query.
        /// </summary>
        static object Scalar(string sql)
        {
            using (var conn = new SqlCeConnection(DbHandler.ConnString))
            using (var cmd = new SqlCeCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void OpeningADatabaseShowsItsTreesAndCodeLists()
        {
            Assert.Equal(TestDb.ConnectionString(sdf), DbHandler.ConnString);
            var ids = main.GridData.Tables[0].Rows.Cast<DataRow>().Select(r => r["STROM_ID"].ToString()).ToArray();
            // Tree 13 is left out because SMAZAT is "X"; the group tree 12 is still listed, and
            // the order is 11 then 12.
            Assert.Equal(new[] { "11", "12" }, ids);
            Assert.Equal(2, main.getLookupTable("C_NAL_ZAS").Tables[0].Rows.Count);
            // Code "A" maps to the CAPTION "Pruning" in C_TECHNOL.
            Assert.Equal("Pruning", main.getTreeWorkDesc("A"));
        }

        [Fact]
        public void FilterChoicesSelectTheTreatments()
        {
            var f = new FilterForm();
            Func<string> run = () =>
            {
                main.ApplyFilter(f);
                // IDs are sorted as strings, which matches numeric order for the single-digit IDs
                // here.
                return string.Join(",", main.GridData.Tables[0].Rows.Cast<DataRow>().Select(r => r["OSETRENI_ID"].ToString()).OrderBy(x => x));
            };
            var prio = Field<CheckedListBox>(f, "CBLpriority");
            var work = Field<CheckedListBox>(f, "CBLtreework");
            // Finds the item by its displayed text; a text not in the list gives index -1 and
            // SetItemChecked throws.
            Action<CheckedListBox, string, bool> check = (l, text, on) => l.SetItemChecked(l.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == text), on);

            // With nothing chosen all three treatments match.
            Assert.Equal("1,2,3", run());
            check(prio, "High", true);
            // "High" is code 2, and treatments 2 and 3 have NALEHAVOST 2.
            Assert.Equal("2,3", run());
            check(work, "Prune", true);
            // "Prune" is the SHORT_TEXT of code A; with the default combination both choices must
            // hold, and only treatment 3 is both priority 2 and work A.
            Assert.Equal("3", run());
            Field<RadioButton>(f, "RBor").Checked = true;
            // With RBor either choice is enough: 1 has work A, 2 has priority 2 and 3 has both.
            Assert.Equal("1,2,3", run());
            // TECHNOLOGIE_W carries the caption for the treatment's code, here "Pruning" for A.
            Assert.Equal("Pruning", main.GridData.Tables[0].Select("OSETRENI_ID=1")[0]["TECHNOLOGIE_W"]);
            f.Clear();
            Field<CheckBox>(f, "notWOCHB").Checked = true;
            // Treatment 3 is in T_WO_PRACE, so only 1 and 2 are outside a work order.
            Assert.Equal("1,2", run());
            Field<CheckBox>(f, "notWOCHB").Checked = false;
            Field<RadioButton>(f, "RBdue").Checked = true;
            // Treatments 1 and 3 have no VYRAZENO_OSETRENI date, so they are due; treatment 2 has
            // one and counts as done.
            Assert.Equal("1,3", run());
            Field<RadioButton>(f, "RBdone").Checked = true;
            Assert.Equal("2", run());
            f.Dispose();
        }

        [Fact]
        public void DoubleClickOnAGroupRowOpensNoDetail()
        {
            // The grid must be shown to have a size, which the hit test below needs.
            main.Show();
            var grid = Ui.Find<Dapfor.Net.Ui.Grid>(main, "grid");
            // Both listed trees are in "Town", so grouping by MESTO makes the first row a group
            // row.
            grid.Headers[0]["MESTO"].Grouped = true;
            Dapfor.Net.Ui.Row town = grid.Rows[0];
            Assert.True(town.IsGroup);
            // The handler finds the row under the mouse pointer.
            int y = Enumerable.Range(0, grid.Height).First(i => grid.HitTests.RowTest(new Point(10, i)) == town);
            Cursor.Position = grid.PointToScreen(new Point(10, y));
            var filterGrid = Field<FilterGrid>(main, "filterGrid");
            // Called directly with the grid as sender, after the cursor was placed on the group
            // row.
            filterGrid.GetType().GetMethod("grid_DoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(filterGrid, new object[] { grid, EventArgs.Empty });
            Assert.Empty(Application.OpenForms.OfType<TreeDetail>());
        }

        [Fact]
        public void DetailShowsATreeOrAGroup()
        {
            // The second argument is empty for a single tree; tree 12 is passed with "X", its
            // SKUPINA value.
            using (var t = new TreeDetail("11", ""))
            {
                t.Show();
                var tree = Field<Tree>(t, "tree");
                Assert.True(tree.Visible);
                Assert.Equal("A1", tree.Data["RFID"]);
                // "Lime" is the TAXON_LOCAL that C_TAXONY gives for tree 11's taxon "Tilia".
                Assert.Contains(All(tree).OfType<TextBox>(), b => b.Text == "Lime");
            }
            using (var g = new TreeDetail("12", "X"))
            {
                g.Show();
                Assert.True(Field<Group>(g, "group").Visible);
                Assert.False(Field<Tree>(g, "tree").Visible);
            }
        }

        [Fact]
        public void PhotoBrowserShowsStoredAndFolderPhotos()
        {
            string dir = Path.Combine(Path.GetDirectoryName(sdf), "photos");
            Directory.CreateDirectory(dir);
            // Sizes 4x3 and 3x4 let the image width tell which of the two photos is shown.
            using (var b = new Bitmap(4, 3)) b.Save(Path.Combine(dir, "A1-crown.png"));
            using (var b = new Bitmap(3, 4)) b.Save(Path.Combine(dir, "A1-stem.png"));
            Program.photoDir = dir;

            // Shows photos for tree 11, whose RFID is "A1".
            main.ShowPhotos("11", "A1");
            var pb = Program.photoBrowser;
            // The stored photo is taken from the photo folder.
            Assert.Equal("1/2", Field<Label>(pb, "photoCountLabel").Text);
            Assert.Equal("Crown", Field<Label>(pb, "descriptionLabel").Text);
            Assert.Equal(Path.Combine(dir, "A1-crown.png"), Field<Label>(pb, "statusLabel").Text.Replace('\\', '/'));
            Assert.Equal(4, Field<ZoomPicBox>(pb, "pictureBox1").Image.Width);
            // Moving right shows the second photo, the 3-pixel-wide one.
            Field<Button>(pb, "buttonR").PerformClick();
            Assert.Equal("2/2", Field<Label>(pb, "photoCountLabel").Text);
            Assert.Equal(3, Field<ZoomPicBox>(pb, "pictureBox1").Image.Width);
            pb.Close();
            // Closing the browser sets the static reference back to null.
            Assert.Null(Program.photoBrowser);
        }

        /// <summary>
        /// Picks the list with this caption, then types the texts into the cells of the row; the
        /// last edit stays open, as when the user clicks elsewhere next.
        /// </summary>
        static void Type(ListBox list, DataGridView grid, string caption, int row, params string[] texts)
        {
            // FindStringExact returns -1 for an unknown caption, which clears the selection; a
            // null caption keeps the current list.
            if (caption != null) list.SelectedIndex = list.FindStringExact(caption);
            for (int i = 0; i < texts.Length; i++)
            {
                // Column i of the given row receives texts[i].
                grid.CurrentCell = grid[i, row];
                // BeginEdit(true) selects the cell's text, so setting the editor's text replaces
                // it.
                grid.BeginEdit(true);
                // No EndEdit follows, so the last cell is still in edit when the caller moves on.
                grid.EditingControl.Text = texts[i];
            }
        }

        [Fact]
        public void EditedCodeListsReachTheDatabase()
        {
            var w = new LookuptablesSettings(main);
            w.Show();
            var list = Field<ListBox>(w, "listBox1");
            var grid = Field<DataGridView>(w, "dataGridView1");
            // a change in the first row, the current cell never moved off it, saved by picking
            // another list (and at the end by closing the window); then a new row in the empty
            // list, and in Priority a new row, a changed one and a deleted one
            Type(list, grid, dorneTix.Properties.Resources.tree_species, 0, "Tilia", "Linden");
            // Picking another list is what commits the open Tilia edit, as the assertion on the
            // next line checks.
            Type(list, grid, dorneTix.Properties.Resources.surface_sealing, 0, "S1", "Sealed");
            Assert.Equal("Linden", Scalar("SELECT TAXON_LOCAL FROM C_TAXONY"));
            // In Priority rows 0 and 1 hold the seeded codes 1 and 2, so row 2 is a new row.
            Type(list, grid, dorneTix.Properties.Resources.priority, 2, "3", "Urgent");
            Type(list, grid, null, 3, "4", "Later");
            grid.CurrentCell = grid[1, 1];
            // Row 1 is code 2 "High", the row the Delete key removes.
            grid.Rows[1].Selected = true;
            // the Delete key, as the grid gets it from the keyboard
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
            // Row 0, code 1, is renamed to "Lowest".
            Type(list, grid, null, 0, "1", "Lowest");
            Type(list, grid, dorneTix.Properties.Resources.tree_species, 0, "Tilia", "Small-leaved lime");
            // Closing the window saves the last, still open tree-species edit.
            w.Close();

            Assert.Equal("Small-leaved lime", Scalar("SELECT TAXON_LOCAL FROM C_TAXONY"));
            Assert.Equal("1: S1 Sealed", Scalar("SELECT COUNT(*) || ': ' || GROUP_CONCAT(CODE || ' ' || CAPTION) FROM C_ASFALT"));
            // Code 2 was deleted, code 1 renamed, and codes 3 and 4 added, so three rows remain.
            Assert.Equal("3: 1 Lowest,3 Urgent,4 Later", Scalar("SELECT COUNT(*) || ': ' || GROUP_CONCAT(CODE || ' ' || CAPTION) FROM (SELECT * FROM C_NAL_ZAS ORDER BY CODE)"));
            // The main window's own copy of the lookup table shows the same three rows.
            Assert.Equal(3, main.getLookupTable("C_NAL_ZAS").Tables[0].Rows.Count);
            Assert.True(Ui.MenuItem(main, "lookupTablesMenu").Enabled);
        }

        [Fact]
        public void WithoutAConnectionDbHandlerReportsAndAnswersEmpty()
        {
            // After a failed open the three DbHandler calls answer with an empty DataSet, 0 and
            // null instead of throwing.
            Assert.False(main.OpenDatabase(sdf + ".missing"));
            Assert.Empty(DbHandler.RunQuery("SELECT * FROM T_STROM").Tables);
            Assert.Equal(0, DbHandler.RunNonQuery("DELETE FROM T_STROM"));
            Assert.Null(DbHandler.RunScalarQuery("SELECT COUNT(*) FROM T_STROM"));
            // Four messages in all for the failed open and the three calls.
            Assert.Equal(4, Ui.Shown.Count);
        }

        [Fact]
        public void GlossaryEntryHasItsMarkersFilled()
        {
            Ui.BesideTheProgram(() =>
            {
                Glosary.Show("HODNOCENO", "Inspected");
                Glosary.Show("NAL_ZAS", "Priority");
            });
            // The entry for HODNOCENO is expected to hold the S_LABELS captions Good and Fair
            // followed by 4 and 5.
            Assert.Contains(Ui.Shown, s => s.Contains("Inspected") && s.Contains("Good, Fair, 4, 5"));
            // The NAL_ZAS entry lists each C_NAL_ZAS code with its caption.
            Assert.Contains(Ui.Shown, s => s.Contains("1:   Low") && s.Contains("2:   High"));
        }
    }
}
