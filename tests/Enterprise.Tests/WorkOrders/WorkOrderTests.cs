using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using dorneTix;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.WorkOrders
{
    /// <summary>
    /// The work-order manager, opened from the main window on a database made by ConverterLib.
    /// Orders: WO-1 open (jobs 1: treatment 16, 2: treatment 17), WO-2 locked (job 1: treatment 15),
    /// WO-3 archived (job 1: treatment 12, done).
    /// </summary>
    public class WorkOrderTests : IDisposable
    {
        readonly string cs;
        readonly WOmanagerForm wo;
        readonly Grid woGrid, jobGrid;

        public WorkOrderTests()
        {
            Licence.Lift();
            Ui.Reset();
            string path = TestDb.Create();
            cs = TestDb.ConnectionString(path);
            Seed();

            Program.MainForm = new Form1();
            Program.MainForm.Show();
            Assert.True(Program.MainForm.OpenDatabase(path));
            Ui.MenuItem(Program.MainForm, "workOrdersMenu").PerformClick();
            wo = Application.OpenForms.OfType<WOmanagerForm>().Single();
            woGrid = Ui.Find<Grid>(wo, "woGrid");
            jobGrid = Ui.Find<Grid>(wo, "jobGrid");
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            Program.MainForm = null;
        }

        void Exec(string sql, params object[] values)
        {
            using (var c = new SqlCeConnection(cs))
            using (var cmd = new SqlCeCommand(sql, c))
            {
                c.Open();
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        DataTable Rows(string sql)
        {
            using (var c = new SqlCeConnection(cs))
            {
                var t = new DataTable();
                new SqlCeDataAdapter(sql, c).Fill(t);
                return t;
            }
        }

        void Seed()
        {
            Exec("INSERT INTO T_MESTO (MESTO_ID, MESTO) VALUES (1, 'Town')");
            Exec("INSERT INTO T_KU (KU_ID, KU) VALUES (1, 'Ward')");
            Exec("INSERT INTO T_TYP (TYP_ID, POPIS) VALUES (1, 'Street')");
            Exec("INSERT INTO T_PLOCHA (PLOCHA_ID, PLOCHA) VALUES (1, 'Park')");
            for (int i = 1; i <= 4; i++)
                Exec("INSERT INTO T_STROM (ID, STROM_ID, CISLO, RFID, TAXON, MESTO_ID, KU_ID, TYP_ID, PLOCHA_ID, GPS_A, GPS_B) VALUES (@p0, @p1, @p0, @p2, 'Tilia', 1, 1, 1, 1, @p3, '11.5')", i, 100 + i, "A" + i, "48." + i);
            Exec("INSERT INTO C_TECHNOL (ID, CODE, CAPTION, KC, SHORT_TEXT) VALUES (1, 'P1', 'Pruning', 50, 'prune')");
            Exec("INSERT INTO C_TECHNOL (ID, CODE, CAPTION, KC, SHORT_TEXT) VALUES (2, 'F1', 'Felling', 200, 'fell')");
            Exec("INSERT INTO C_CONTRACT (ID, CNCODE, NAME) VALUES (1, 'C1', 'Tree Care Ltd')");
            // treatment id, tree, work, material, done on, SMAZAT, note
            object[][] trt =
            {
                new object[] { 11, 101, "P1", 2.0, null, null, null },
                new object[] { 12, 102, "F1", 1.5, null, null, null },
                new object[] { 13, 103, "P1", 1.0, new DateTime(2020, 1, 1), null, null },
                new object[] { 14, 104, "P1", 1.0, null, "z", null },
                new object[] { 15, 101, "F1", 1.0, null, null, null },
                new object[] { 16, 102, "P1", 1.0, null, null, "Crown lift" },
                new object[] { 17, 103, "F1", 1.0, null, null, null },
            };
            foreach (object[] t in trt)
                Exec("INSERT INTO T_OSETRENI (OSETRENI_ID, STROM_ID, PLOCHA_ID, NALEHAVOST, TECHNOLOGIE, MATERIAL, VYRAZENO_OSETRENI, SMAZAT, OSETRENI_POZNAMKA) VALUES (@p0, @p1, 1, '1', @p2, @p3, @p4, @p5, @p6)", t);
            Exec("INSERT INTO T_WO_PRIKAZ (WO_ID, WORKSORDERNO, [DATE], CONTRACTOR, JOBCOST) VALUES (1, 'WO-1', @p0, 'Tree Care Ltd', 250)", new DateTime(2024, 3, 1));
            Exec("INSERT INTO T_WO_PRIKAZ (WO_ID, WORKSORDERNO, [DATE], CONTRACTOR, LOCKED) VALUES (2, 'WO-2', @p0, 'Tree Care Ltd', @p1)", new DateTime(2024, 2, 1), true);
            Exec("INSERT INTO T_WO_PRIKAZ (WO_ID, WORKSORDERNO, [DATE], CONTRACTOR, LOCKED, ARCHIVE) VALUES (3, 'WO-3', @p0, 'Tree Care Ltd', @p1, @p1)", new DateTime(2024, 1, 1), true);
            Exec("INSERT INTO T_WO_PRACE (WO_ID, JOBNO, OSETRENI_ID, STROM_ID, COST) VALUES (1, 1, 16, 102, 50)");
            Exec("INSERT INTO T_WO_PRACE (WO_ID, JOBNO, OSETRENI_ID, STROM_ID, COST) VALUES (1, 2, 17, 103, 200)");
            Exec("INSERT INTO T_WO_PRACE (WO_ID, JOBNO, OSETRENI_ID, STROM_ID, COST) VALUES (2, 1, 15, 101, 200)");
            Exec("INSERT INTO T_WO_PRACE (WO_ID, JOBNO, OSETRENI_ID, STROM_ID, COST, DONEDATED) VALUES (3, 1, 12, 102, 300, @p0)", new DateTime(2023, 5, 1));
        }

        Row Order(string number)
        {
            return woGrid.Rows.Cast<Row>().Single(r => number.Equals(r["WORKSORDERNO"].Value));
        }

        void Select(string number)
        {
            Order(number).Selected = true;
        }

        ToolStripItem Btn(string name)
        {
            return Ui.Button(wo, name.StartsWith("finished") || name.StartsWith("deleteTrt") || name == "mapBTN" ? "toolStrip2" : "toolStrip1", name);
        }

        [Fact]
        public void ListsOrdersMarkedByStateAndTheJobsOfTheSelectedOne()
        {
            Assert.Equal(3, woGrid.Rows.Count);
            Assert.Equal(System.Drawing.Color.Black, Order("WO-3").Appearance.BackColor);
            Assert.Equal(System.Drawing.Color.LightSalmon, Order("WO-2").Appearance.BackColor);

            // newest first, selected, its jobs with the comment and the work text
            Assert.True(Order("WO-1").Selected);
            Assert.Equal(2, jobGrid.Rows.Count);
            Row job = jobGrid.Rows.Cast<Row>().Single(r => "Crown lift".Equals(r["OSETRENI_POZNAMKA"].Value));
            Assert.Equal("Pruning", job["TECHNOLOGIE_W"].Value);
            Assert.True(jobGrid.AllowDrop && Btn("deleteTrtBTN").Enabled && !Btn("finishedTrtBTN").Enabled);

            Select("WO-2");
            Assert.Equal(1, jobGrid.Rows.Count);
            Assert.True(!jobGrid.AllowDrop && !Btn("deleteTrtBTN").Enabled && Btn("finishedTrtBTN").Enabled && Btn("editWOBTN").Enabled);

            Select("WO-3");
            Assert.True(!Btn("editWOBTN").Enabled && !Btn("archiveWOBTN").Enabled && !Btn("finishedTrtBTN").Enabled);
        }

        [Fact]
        public void NewAndEditedOrdersAreSavedByTheEditForm()
        {
            Ui.OnModal<WOeditForm>(f =>
            {
                Ui.Find<TextBox>(f, "woNumberTB").Text = "WO-4";
                Ui.Find<ComboBox>(f, "contractorCB").Text = "Tree Care Ltd";
                Ui.Find<TextBox>(f, "accountTB").Text = "ACC-9";
                Ui.Find<Button>(f, "okBTN").PerformClick();
            });
            Btn("newWOBTN").PerformClick();
            DataRow n = Rows("SELECT * FROM T_WO_PRIKAZ WHERE WO_ID=4").Rows[0];
            Assert.Equal("WO-4", n["WORKSORDERNO"]);
            Assert.Equal("ACC-9", n["ACCOUNT"]);
            Assert.Equal(DateTime.Today, n["DATE"]);
            Assert.Equal(4, woGrid.Rows.Count);

            // a locked order keeps what was printed; its invoice is still filled in
            Select("WO-2");
            bool locked = false;
            Ui.OnModal<WOeditForm>(f =>
            {
                locked = Ui.Find<TextBox>(f, "woNumberTB").ReadOnly && !Ui.Find<ComboBox>(f, "contractorCB").Enabled;
                Ui.Find<TextBox>(f, "invoiceNrTB").Text = "INV-7";
                Ui.Find<TextBox>(f, "invoiceAmountTB").Text = (123.5).ToString();
                Ui.Find<Button>(f, "okBTN").PerformClick();
            });
            Btn("editWOBTN").PerformClick();
            Assert.True(locked);
            DataRow e = Rows("SELECT * FROM T_WO_PRIKAZ WHERE WO_ID=2").Rows[0];
            Assert.Equal("INV-7", e["INVOICE_NUMBER"]);
            Assert.Equal(123.5, Convert.ToDouble(e["INVOICED_AMOUNT"]));
            Assert.Equal("WO-2", e["WORKSORDERNO"]);
            Assert.True(Order("WO-2").Selected);
        }

        [Fact]
        public void DeletingAnOrderDeletesItsJobs()
        {
            Btn("deleteWOBTN").PerformClick();
            Assert.Contains("WO-1", Ui.Shown.Single());
            Assert.Equal(0, Rows("SELECT * FROM T_WO_PRIKAZ WHERE WO_ID=1").Rows.Count);
            Assert.Equal(0, Rows("SELECT * FROM T_WO_PRACE WHERE WO_ID=1").Rows.Count);
            Assert.Equal(2, woGrid.Rows.Count);
        }

        [Fact]
        public void DroppedTreatmentsAreCheckedAndCosted()
        {
            // the main view shows all treatments; all of them are dragged onto the open order WO-1
            Ui.OnModal<FilterForm>(f => Ui.Find<Button>(f, "ApplyBTN").PerformClick());
            Ui.MenuItem(Program.MainForm, "filterMenu").PerformClick();
            Grid source = Ui.Find<Grid>(Program.MainForm, "grid");
            Assert.Equal(7, source.Rows.Count);
            Ui.Drag(source, jobGrid);

            Assert.True(Ui.PumpUntil(() => Ui.Shown.Count > 0));
            // refused: 13 done, 14 marked z, 15 in the open order WO-2, 16 and 17 already in WO-1
            Assert.Equal(Ui.Text("message35", 5), Ui.Shown.Single());
            DataTable jobs = Rows("SELECT JOBNO, OSETRENI_ID, COST FROM T_WO_PRACE WHERE WO_ID=1 ORDER BY JOBNO");
            Assert.Equal(new[] { 16, 17, 11, 12 }, jobs.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["OSETRENI_ID"])));
            Assert.Equal(3, Convert.ToInt32(jobs.Rows[2]["JOBNO"]));
            Assert.Equal(100.0, Convert.ToDouble(jobs.Rows[2]["COST"]));   // 2 * 50
            Assert.Equal(300.0, Convert.ToDouble(jobs.Rows[3]["COST"]));   // 1.5 * 200, only in the archived WO-3
            Assert.Equal(650.0, Rows("SELECT JOBCOST FROM T_WO_PRIKAZ WHERE WO_ID=1").Rows[0][0]);
            Assert.Equal(4, jobGrid.Rows.Count);
        }

        [Fact]
        public void DeletingJobsRecomputesTheCost()
        {
            jobGrid.Rows.Cast<Row>().Single(r => "Crown lift".Equals(r["OSETRENI_POZNAMKA"].Value)).Selected = true;
            Btn("deleteTrtBTN").PerformClick();
            Assert.Equal(new[] { 17 }, Rows("SELECT OSETRENI_ID FROM T_WO_PRACE WHERE WO_ID=1").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
            Assert.Equal(200.0, Rows("SELECT JOBCOST FROM T_WO_PRIKAZ WHERE WO_ID=1").Rows[0][0]);
            Assert.Equal(1, jobGrid.Rows.Count);
        }

        [Fact]
        public void MarkingJobsDoneClosesTheTreatmentsForTheContractor()
        {
            Select("WO-2");
            jobGrid.Rows[0].Selected = true;
            Btn("finishedTrtBTN").PerformClick();
            var calendar = Ui.Find<MonthCalendar>(wo, "doneDateCalendar");
            Assert.True(calendar.Visible);
            DateTime day = new DateTime(2024, 6, 15);
            typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(calendar, new object[] { new DateRangeEventArgs(day, day) });

            Assert.False(calendar.Visible);
            Assert.Equal(day, Rows("SELECT DONEDATED FROM T_WO_PRACE WHERE WO_ID=2").Rows[0][0]);
            DataRow t = Rows("SELECT * FROM T_OSETRENI WHERE OSETRENI_ID=15").Rows[0];
            Assert.Equal(day, t["VYRAZENO_OSETRENI"]);
            Assert.Equal("X", t["SMAZAT"]);
            Assert.Equal("Tree Care Ltd", t["REALIZOVAL"]);
        }

        [Fact]
        public void PrintingLocksTheOrderAndShowsItsReport()
        {
            string[] sources = null;
            int trees = -1;
            Ui.OnModal<FastReport.Preview.PreviewForm>(f =>
            {
                var pages = f.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>();
                sources = pages.Select(p => p.Text).ToArray();
                trees = ((DataTable)pages.First().Controls.OfType<DataGridView>().Single().DataSource).Rows.Count;
                f.Close();
            });
            Ui.BesideTheProgram(() => Btn("printWOBTN").PerformClick());

            Assert.Contains("WO-1", Ui.Shown.Single());
            Assert.Equal(true, Rows("SELECT LOCKED FROM T_WO_PRIKAZ WHERE WO_ID=1").Rows[0][0]);
            Assert.Equal(new[] { "T_STROM", "T_OSETRENI", "C_TECHNOL" }, sources);
            Assert.Equal(2, trees);
            Assert.Equal(System.Drawing.Color.LightSalmon, Order("WO-1").Appearance.BackColor);
        }

        [Fact]
        public void ArchivingLocksAndArchivesTheOrder()
        {
            Btn("archiveWOBTN").PerformClick();
            // the jobs are not done: the question says so
            Assert.Equal(Ui.Text("message40", "WO-1"), Ui.Shown.Single());
            DataRow r = Rows("SELECT LOCKED, ARCHIVE FROM T_WO_PRIKAZ WHERE WO_ID=1").Rows[0];
            Assert.Equal(true, r["LOCKED"]);
            Assert.Equal(true, r["ARCHIVE"]);
            Assert.Equal(System.Drawing.Color.Black, Order("WO-1").Appearance.BackColor);
            Assert.False(Btn("editWOBTN").Enabled);
        }

        [Fact]
        public void ShowsTheTreesOfTheOrderOnTheMap()
        {
            Btn("mapBTN").PerformClick();
            var map = Program.MapForm;
            try
            {
                var objects = (GMap.NET.WindowsForms.GMapOverlay)map.GetType().GetField("objects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map);
                Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
                // the tree numbers of trees 102 and 103, those of WO-1
                Assert.Equal(new[] { "2", "3" }, objects.Markers.Select(m => m.ToolTipText).OrderBy(t => t));
            }
            finally
            {
                map.Close();
            }
        }

        [Fact]
        public void WithoutTheLiftTheCheckRefusesTheProgram()
        {
            wo.Dispose();
            Licence.Restore();
            try
            {
                Ui.MenuItem(Program.MainForm, "workOrdersMenu").PerformClick();
            }
            finally
            {
                Licence.Lift();
            }
            // the main window reports the refusal of its own assembly and stays
            Assert.Contains("(dorneTix)", Ui.Shown.Single());
            Assert.Empty(Application.OpenForms.OfType<WOmanagerForm>());
        }
    }
}
