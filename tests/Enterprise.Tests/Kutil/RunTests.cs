/*
 * Runs saved workflows through the main window's own F5 handling and checks the parameter dialog,
 * the effects of the steps and the results window. Run starts a 100 ms timer before it sends the
 * key. On each tick the timer finds windows that opened during the key call, tags them as claimed,
 * posts the test's callbacks to them and closes them. SaveQuery and SaveArzenal build a saved
 * query and a workflow through the editor window, and the tests then open them with
 * MachineGunTests.Open. Exceptions raised inside the windows are held until the key call returns,
 * so a failed assertion there still fails the test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using dalviLio.Gui;
using dalviLio.Gui.Controls;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model;
using dalviLio.Internal.Model.Kutil.Akce;
using Enterprise.Tests.DalviLioGui;
using Ui = Enterprise.Tests.Common.Ui;
using Xunit;
using K = dalviLio.Internal.Model.Kutil.Kutil;
using R = dalviLio.Properties.Resources;

namespace Enterprise.Tests.Kutil
{
    /// <summary>Running workflows from the window (F5): parameters, steps in order, results window.</summary>
    public class RunTests
    {
        /// <summary>Whether the last Run opened a report preview.</summary>
        internal static bool Previewed;

        /// <summary>
        /// Presses F5 on the selected workflow; the parameter dialog (when asked) and the results
        /// window are handed to the callbacks, then closed. Returns whether the results window came.
        /// </summary>
        internal static bool Run(MachineGun form, Action<Form> results, Action<Form> parametry = null)
        {
            // shown becomes Run's result once a results window has been claimed. preview records
            // that a report preview appeared and was closed.
            bool shown = false, preview = false;
            // ticks rises by one each time a visible, unclaimed window other than the two dialogs
            // or a preview is seen. So a single such window, seen every 100 ms, passes 300 after
            // about 30 seconds.
            int ticks = 0;
            Exception error = null;
            // The callbacks run posted from the message loop, not inside Tick: Mono fires no Tick
            // while one is running, so a window opened by a callback would never be closed.
            Action<Form, Action<Form>> handle = (f, callback) => f.BeginInvoke((MethodInvoker)(() =>
            {
                // The window is closed in finally even when the callback throws. If no parametry
                // callback was passed and a parameter dialog comes, calling the null delegate
                // throws, and that exception becomes the run's error.
                try { callback(f); } catch (Exception ex) { error = error ?? ex; } finally { f.Close(); }
            }));
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the list first, because closing a window removes it from OpenForms
                // while the loop runs. A non-null Tag marks a window that is already claimed, so
                // its callback is not posted again while its close is still pending.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x != form && x.Tag == null).ToList())
                {
                    string typ = f.GetType().Name;
                    if (typ == "FormParametryDotazu" || typ == "FormKutilVysledek")
                    {
                        // Tag is set before the callback is posted, because the callback runs
                        // later and the next tick would otherwise claim the same window again.
                        f.Tag = typ;
                        shown |= typ == "FormKutilVysledek";
                        handle(f, typ == "FormKutilVysledek" ? results : parametry);
                    }
                    else if (typ == "PreviewForm" && (preview = true) || ++ticks > 300)
                        f.Close(); // nothing may stay open: a test must not hang
                }
            };
            timer.Start();
            try
            {
                // The message is built on the main form's own handle with F5 and passed to
                // ProcessCmdKey as a real key press would be. The timer must already be running,
                // because the windows appear during this call.
                TestDb.Call(form, "ProcessCmdKey", Message.Create(form.Handle, 0x100, (IntPtr)Keys.F5, IntPtr.Zero), Keys.F5);
            }
            finally
            {
                timer.Dispose();
            }
            // The callback's exception is wrapped, not rethrown, so its stack and assertion
            // message stay in InnerException.
            if (error != null)
                throw new Exception("in a window of the run", error);
            // More than 300 counted sightings means some unexpected window had to be closed by
            // force.
            Assert.True(ticks <= 300, "a window stayed open");
            Previewed = preview;
            return shown;
        }

        /// <summary>Results of the window: the table results and the report results.</summary>
        internal static List<IKutilVysledek> Vysledky(Form f, string grid)
        {
            // Each row's DataObject is cast in grid order. A row holding any other object makes
            // the cast throw.
            return TestDb.Get<Grid>(f, grid).Rows.Select(r => (IKutilVysledek)r.DataObject).ToList();
        }

        /// <summary>The saved query "Druh" on C_DRUH (alias d) with the parameter kod.</summary>
        internal static void SaveQuery(TestDb db)
        {
            Plocha stromy = Plocha.Find(db.Dal, "Stromy");
            new Tabulka(stromy, "C_DRUH", "d").Save(db.Dal);
            // Plocha is looked up again after the table is saved, and the query is built on this
            // fresh instance.
            stromy = Plocha.Find(db.Dal, "Stromy");
            var dotaz = new Dotaz(stromy, "Druh") { Kategorie = "Číselníky" };
            dotaz.PolozkyDotazu = new List<PolozkaDotazu> { new PolozkaDotazu("Položka|NeRadit|d|KOD|KOD"), new PolozkaDotazu("Položka|NeRadit|d|NAZEV|NAZEV") };
            // %%kod%% marks the parameter. CheckParams runs after Podminky is set and before Save,
            // so it sees the final condition text.
            dotaz.Podminky = "d.KOD = %%kod%%";
            dotaz.CheckParams();
            dotaz.Save(db.Dal);
        }

        /// <summary>A workflow made in its editor: the saved query (found from its step) into DRUHY, a table of it and the built-in report.</summary>
        internal static void SaveArzenal(TestDb db)
        {
            SaveQuery(db);
            var editor = new dalviLio.Gui.Private.FormNovyKutil(db.Dal, Plocha.Find(db.Dal, "Stromy")) { Kategorie = "Stromy" };
            editor.Show();
            TestDb.Get<TextBox>(editor, "TBnazev").Text = "Druh podle kódu";
            AKutilAkce arzenal = Pridej(editor, 0);
            var ac = (ArzenalCtrl)arzenal.Control;
            ac.TBNazevTabulky.Text = "DRUHY";
            // The modal handler is registered before BTNfind_Click opens the search dialog. It
            // selects the first row, the only saved query, and confirms it.
            Ui.OnModal<dalviLio.Gui.Private.FormHledejDotaz>(f =>
            {
                TestDb.Get<Grid>(f, "grid").Rows[0].Selected = true;
                TestDb.Call(f, "BTNVybrat_Click");
            });
            TestDb.Call(arzenal, "BTNfind_Click");
            Assert.Equal("Druh", ac.TBdotaz.Text);
            ((ShowTableCtrl)Pridej(editor, 3).Control).TBSelect.Text = "SELECT * FROM DRUHY";
            var report = (ReportCtrl)Pridej(editor, 4).Control;
            report.TBNazev.Text = "Tisk druhů";
            report.TBSelect.Text = "SELECT NAZEV FROM DRUHY";
            TestDb.Call(editor, "BTNok_Click");
            Assert.Equal(DialogResult.OK, editor.DialogResult);
            editor.Dispose();
        }

        [Fact]
        public void F5_asks_the_query_parameters_runs_the_steps_in_order_and_shows_the_results()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                SaveArzenal(db);
                MachineGun form = MachineGunTests.Open(db);
                // Worked example: the parameter callback types QU, so the condition becomes d.KOD
                // = QU and one C_DRUH row, Dub, comes out. Both the table and the report therefore
                // hold a single row, and the count label reads 1.
                Assert.True(Run(form, f =>
                {
                    Assert.EndsWith("Druh podle kódu", f.Text);
                    IKutilVysledek tabulka = Assert.Single(Vysledky(f, "Gtables"));
                    Assert.Equal(K.TypVysledku.Tabulka, tabulka.Typ);
                    var browser = TestDb.Get<Panel>(f, "PANtable").Controls.OfType<TableBrowserControl>().Single();
                    Assert.Equal("Dub", browser.Data.Rows.Cast<DataRow>().Single()["NAZEV"]);
                    Assert.Equal("1", TestDb.Get<ToolStripLabel>(browser, "TSLPocetVetCislo").Text);

                    IKutilVysledek sestava = Assert.Single(Vysledky(f, "Greports"));
                    Assert.Equal("Tisk druhů", sestava.Nazev);
                    var report = (FastReport.Report)sestava.Data;
                    Assert.Equal("Tisk druhů", ((FastReport.TextObject)report.FindObject("Text1")).Text);
                    Assert.Equal("Dub", report.GetDataSource("Data").Table.Rows[0]["NAZEV"]);
                    // Double-clicking the report row opens a preview. Run's timer closes it and
                    // sets Previewed, which is checked after the run.
                    TestDb.Get<Grid>(f, "Greports").Rows[0].Selected = true;
                    TestDb.Call(f, "Greports_DoubleClick", null, EventArgs.Empty);
                }, f =>
                {
                    TestDb.Get<Panel>(f, "panel").Controls.OfType<TextBox>().Single().Text = "QU";
                    TestDb.Call(f, "BTNok_Click");
                }));
                Assert.True(Previewed);
                Assert.Empty(Ui.Shown);
            }
        }

        /// <summary>Adds a step of the kind chosen in the editor's list (0 Arzenal ... 6 insert into another table).</summary>
        static AKutilAkce Pridej(Form editor, int typ)
        {
            // The step kind follows the index in CBtyp. These tests use 0 Arzenal, 1 SQLmain, 2
            // SQLlocal, 3 table display, 4 report, 5 pivot and 6 table insert. The new step is
            // read as the last entry of the editor's Akce.
            TestDb.Get<ComboBox>(editor, "CBtyp").SelectedIndex = typ;
            TestDb.Call(editor, "BTNpridat_Click");
            return TestDb.Get<K>(editor, "Kutil").Akce.Last();
        }

        /// <summary>Pumps until the pivot step has taken in a change (its schema refresh runs in the background).</summary>
        static void Settle(KontTabAkce kont)
        {
            // Waits until the step's private refreshing flag clears. The assertion fails the test
            // if it never clears, so a half-refreshed step is never edited.
            Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(kont, "refreshing")));
        }

        [Fact]
        public void Every_step_kind_runs_on_the_local_database_and_the_workflow_is_read_back_with_its_steps()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                // Worked data: AC 2020 100, AC 2021 50 and QU 2021 30.5. The main step copies them
                // to ZASAHY. The first local step selects the 2020 row into STARE, the update
                // turns it into 2022 with price 1, and the insert step appends it to ZASAHY, which
                // leaves four rows.
                db.Execute("CREATE TABLE ZASAH (DRUH NVARCHAR(10), ROK INT, CENA FLOAT)");
                foreach (object[] r in new[] { new object[] { "AC", 2020, 100.0 }, new object[] { "AC", 2021, 50.0 }, new object[] { "QU", 2021, 30.5 } })
                    db.Execute("INSERT INTO ZASAH (DRUH, ROK, CENA) VALUES (@p0, @p1, @p2)", r);
                // The workflow is built in its editor window; the steps are bound to their controls.
                var editor = new dalviLio.Gui.Private.FormNovyKutil(db.Dal, Plocha.Find(db.Dal, "Stromy")) { Kategorie = "Stromy" };
                editor.Show();
                TestDb.Get<TextBox>(editor, "TBnazev").Text = "Rozpočet";
                K k = editor.Kutil;
                var main = (SQLmainAkce)Pridej(editor, 1);
                main.SQL = "SELECT DRUH, ROK, CENA FROM ZASAH";
                main.NazevTabulky = "ZASAHY";
                var vyber = (SQLlocalAkce)Pridej(editor, 2);
                vyber.SQL = "SELECT * FROM ZASAHY WHERE ROK = 2020";
                vyber.NazevTabulky = "STARE";
                ((SQLlocalAkce)Pridej(editor, 2)).SQL = "UPDATE STARE SET ROK = 2022, CENA = 1";
                var vlozeni = (VlozeniTabulekAkce)Pridej(editor, 6);
                vlozeni.ZdrojovaTabulka = "STARE";
                vlozeni.CilovaTabulka = "ZASAHY";

                // The pivot step and the report are edited over a local table of the same shape.
                k.DALlocal.QueryNoResult("CREATE TABLE ZASAHY (DRUH NVARCHAR(10), ROK INT, CENA FLOAT)");
                var kont = (KontTabAkce)Pridej(editor, 5);
                var kc = (KontTabCtrl)kont.Control;
                kc.TBvystupniTabulka.Text = "PIVOT";
                kc.CBsource.Text = "ZASAHY";
                // Settle follows every pivot change so that the next choice is made against
                // refreshed lists: DRUH becomes the row item, CENA the computed item and ROK the
                // column.
                Settle(kont);
                kc.LBpolozky.SelectedIndex = kc.LBpolozky.FindStringExact("DRUH");
                TestDb.Call(kont, "BTNradekAdd_Click");
                Settle(kont);
                kc.CBpocetniPolozka.Text = "CENA";
                Settle(kont);
                kc.CBsloupec.Text = "ROK";
                Settle(kont);
                Assert.True(kont.Valid);
                ((ShowTableAkce)Pridej(editor, 3)).SQL = "SELECT * FROM PIVOT ORDER BY DRUH";
                var tisk = (ReportAkce)Pridej(editor, 4);
                var rc = (ReportCtrl)tisk.Control;
                rc.TBSelect.Text = "SELECT * FROM ZASAHY";
                // RBuser switches the report to a user layout. The designer handler is registered
                // before BTNuprav_Click opens the designer; it saves a layout with one text object
                // named Nadpis.
                rc.RBuser.Checked = true;
                Ui.OnModal<FastReport.Design.DesignerForm>(f =>
                {
                    Assert.Contains("Data", f.Controls.OfType<ToolStrip>().Single().Items[2].Text);
                    f.Controls.OfType<TextBox>().Single().Text = "<Report><TextObject Name=\"Nadpis\" Text=\"Zásahy\" /></Report>";
                    Assert.True(((FastReport.Design.DesignerForm)f).SaveLayout());
                    f.Close();
                });
                TestDb.Call(tisk, "BTNuprav_Click");
                TestDb.Call(editor, "BTNok_Click");
                Assert.Equal(DialogResult.OK, editor.DialogResult);

                K saved = K.Get(db.Dal, k.Plocha, "Rozpočet");
                Assert.Equal("SQLmain SQLlocal SQLlocal VlozeniTabulkyDoDruhe KontingencniTabulka ZobrazeniTabulky Tisk", MachineGunTests.Kinds(saved));
                Assert.Equal("STARE", ((VlozeniTabulekAkce)saved.Akce[3]).ZdrojovaTabulka);
                Assert.Equal("PIVOT", ((KontTabAkce)saved.Akce[4]).VystupTab);

                MachineGun form = MachineGunTests.Open(db);
                Assert.True(Run(form, f =>
                {
                    var pivot = (DataTable)Assert.Single(Vysledky(f, "Gtables")).Data;
                    // The columns are ROK_ plus each year found, then ROK_CELKEM. Rows are ordered
                    // by DRUH, so AC comes first: 100 + 50 + 1 = 151. QU has only 2021, so 30.5 is
                    // also its total.
                    Assert.Equal(new[] { "DRUH", "ROK_2020", "ROK_2021", "ROK_2022", "ROK_CELKEM" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                    Assert.Equal(new object[] { "AC", 100.0, 50.0, 1.0, 151.0 }, pivot.Rows[0].ItemArray);
                    Assert.Equal(30.5, Convert.ToDouble(pivot.Rows[1]["ROK_CELKEM"]));
                    var report = (FastReport.Report)Assert.Single(Vysledky(f, "Greports")).Data;
                    Assert.Equal("Zásahy", ((FastReport.TextObject)report.FindObject("Nadpis")).Text);
                    Assert.Equal(4, report.GetDataSource("Data").Table.Rows.Count);
                }));
                Assert.Empty(Ui.Shown);
            }
        }

        static void SaveMain(TestDb db, string nazev, string sql)
        {
            var k = new K(Plocha.Find(db.Dal, "Stromy"), nazev) { Kategorie = "Chyby" };
            var main = (SQLmainAkce)k.VytvorAkci(K.TypAkce.SQLmain);
            main.SQL = sql;
            main.NazevTabulky = "T";
            k.Save(db.Dal);
        }

        [Fact]
        public void A_run_stops_at_an_invalid_or_failing_step_and_says_when_nothing_came_out()
        {
            using (var db = new TestDb())
            {
                SaveMain(db, "Mazání", "DELETE FROM C_DRUH");
                SaveMain(db, "Chybná tabulka", "SELECT * FROM NENI");
                SaveMain(db, "Bez výsledku", "SELECT * FROM C_DRUH");
                MachineGun form = MachineGunTests.Open(db);
                // Each run resets before it selects by category and name, so Shown holds only that
                // run's messages. No run here may produce a results window.
                Func<string, List<string>> run = nazev =>
                {
                    Ui.Reset(DialogResult.OK);
                    MachineGunTests.Select(form, "Chyby", nazev);
                    Assert.False(Run(form, f => { }));
                    return Ui.Shown.ToList();
                };
                // The DELETE workflow ends with message50 alone, and C_DRUH still holds its 2 rows
                // afterwards.
                Assert.Equal(new[] { R.message50 }, run("Mazání"));
                Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM C_DRUH")));
                // A query on a missing table ends with one message that begins with nastala_chyba
                // and a line break.
                Assert.StartsWith(R.nastala_chyba + Environment.NewLine, Assert.Single(run("Chybná tabulka")));
                Assert.Equal(new[] { R.message52 }, run("Bez výsledku"));
            }
        }

        [Fact]
        public void A_query_parameter_left_empty_matches_nothing_and_cancelling_the_parameters_runs_nothing()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                SaveArzenal(db);
                MachineGun form = MachineGunTests.Open(db);
                Assert.True(Run(form, f =>
                {
                    // An empty kod matches no row, so the table result is empty and the count
                    // label reads 0.
                    Assert.Empty(((DataTable)Vysledky(f, "Gtables").Single().Data).Rows);
                    var browser = TestDb.Get<Panel>(f, "PANtable").Controls.OfType<TableBrowserControl>().Single();
                    Assert.Equal("0", TestDb.Get<ToolStripLabel>(browser, "TSLPocetVetCislo").Text);
                }, f =>
                {
                    TestDb.Get<Panel>(f, "panel").Controls.OfType<TextBox>().Single().Text = "";
                    TestDb.Call(f, "BTNok_Click");
                }));
                Assert.False(Run(form, f => { }, f => TestDb.Call(f, "BTNcancel_Click")));
                Assert.Empty(Ui.Shown);
            }
        }
    }
}
