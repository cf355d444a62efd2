/*
 * Drives the RelationTree window and its private dialogs against a TestDb that holds one Plocha,
 * Stromy, and the tables C_DRUH and C_STAV. Open shows the window and pumps messages until a tab
 * exists and PreventClosing is false. It then checks that the toolbar and the tabs are enabled.
 * Dialogs that a button opens modally are answered by Ui.OnModal callbacks registered before the
 * handler is called by name. Plocha and Tabulka records are also built directly through the model
 * to prepare states the window must refuse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dalviLio.Gui;
using dalviLio.Internal.Model;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLioGui
{
    public class RelationTreeTests
    {
        static RelationTree Open(TestDb db, out TabControl zalozky)
        {
            var form = new RelationTree(db.Dal);
            form.Show();
            TabControl tabs = TestDb.Get<TabControl>(form, "zalozky");
            // The failure text gives the tab count, the flag and the messages so far, telling
            // which condition was not met.
            Assert.True(Ui.PumpUntil(() => tabs.TabPages.Count > 0 && !TestDb.Get<bool>(form, "PreventClosing")), tabs.TabPages.Count + " " + TestDb.Get<bool>(form, "PreventClosing") + " " + string.Join(" | ", Ui.Shown));
            // Loaded under the modal wait dialog, the window is usable: its menus and tabs are enabled.
            Assert.True(TestDb.Get<ToolStrip>(form, "toolStrip1").Enabled && tabs.Enabled);
            zalozky = tabs;
            return form;
        }

        [Fact]
        public void A_workspace_is_created_edited_and_written_out_as_text()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                TabControl zalozky;
                RelationTree form = Open(db, out zalozky);

                // The name box is editable for a new Plocha; the callback fills both boxes and
                // confirms.
                Ui.OnModal<dalviLio.Gui.Private.FormNovaPlocha>(f =>
                {
                    TestDb.Get<TextBox>(f, "TBnazev").Text = "Park";
                    TestDb.Get<TextBox>(f, "TBpopis").Text = "Městský park";
                    TestDb.Call(f, "BTNok_Click");
                });
                TestDb.Call(form, "btnPlochaNova_Click");
                // One tab per Plocha: Stromy and the new Park, which becomes the selected tab.
                Assert.Equal(2, zalozky.TabPages.Count);
                Assert.Equal("Park", zalozky.SelectedTab.Text);
                Assert.Equal("Městský park", db.Scalar("SELECT POPIS FROM ARZ_PLACE WHERE PLOCHA = @p0", "Park"));

                Ui.OnModal<dalviLio.Gui.Private.FormNovaPlocha>(f =>
                {
                    // Editing an existing Plocha leaves its name read-only, so only the
                    // description changes.
                    Assert.True(TestDb.Get<TextBox>(f, "TBnazev").ReadOnly);
                    TestDb.Get<TextBox>(f, "TBpopis").Text = "Zámecký park";
                    TestDb.Call(f, "BTNok_Click");
                });
                TestDb.Call(form, "btnPlochaOprav_Click");
                Assert.Equal("Zámecký park", db.Scalar("SELECT POPIS FROM ARZ_PLACE WHERE PLOCHA = @p0", "Park"));

                TestDb.Call(form, "btnPlochaVystup_Click");
                Form text = null;
                // The output window is matched by its type name and waited for, since it opens
                // after the handler returns.
                Assert.True(Ui.PumpUntil(() => (text = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "TextWindow")) != null), string.Join(" | ", Ui.Shown));
                Assert.Contains("Park", text.Text);
                Assert.Contains("Relační strom", TestDb.Get<TextBox>(text, "TB").Text);
                Assert.Empty(Ui.Shown);
            }
        }

        [Fact]
        public void Refusals_a_workspace_with_tables_a_duplicate_workspace_and_a_duplicate_link()
        {
            using (var db = new TestDb())
            {
                // druh and stav are created through the model, stav as druh's child, so the window
                // opens with a Plocha that has tables.
                Plocha stromy = Plocha.Find(db.Dal, "Stromy");
                var druh = new Tabulka(stromy, "C_DRUH", "druh") { Popis = "druh" };
                druh.Save(db.Dal);
                druh.ObnovPolozky();
                var stav = new Tabulka(stromy, "C_STAV", "stav", druh) { Popis = "stav" };
                druh.Deti.Add(stav);
                stav.Save(db.Dal);
                stav.ObnovPolozky();

                // With Yes as the answer, only message3 being shown means the check for tables
                // comes before any confirmation.
                Ui.Reset(DialogResult.Yes);
                TabControl zalozky;
                RelationTree form = Open(db, out zalozky);

                // A workspace that still has tables is not deleted.
                TestDb.Call(form, "btnPlochaSmaz_Click");
                Assert.Equal(new[] { dalviLio.Properties.Resources.message3 }, Ui.Shown);
                Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_PLACE WHERE PLOCHA = @p0", "Stromy")));

                // A second workspace of the same name is refused.
                Ui.Reset(DialogResult.OK);
                Ui.OnModal<dalviLio.Gui.Private.FormNovaPlocha>(f =>
                {
                    TestDb.Get<TextBox>(f, "TBnazev").Text = "Stromy";
                    TestDb.Call(f, "BTNok_Click");
                    // The refused dialog stays open, so the callback closes it.
                    f.Close();
                });
                TestDb.Call(form, "btnPlochaNova_Click");
                Assert.Single(Ui.Shown);
                // Still one tab: the duplicate Plocha was not added.
                Assert.Equal(1, zalozky.TabPages.Count);

                // The same link twice is refused.
                Ui.Reset(DialogResult.OK);
                // The dialog type is found by name in the window's assembly and built directly
                // with stav and the DAL.
                Type t = typeof(RelationTree).Assembly.GetType("dalviLio.Gui.Private.FormNapojeniTabulky");
                var links = (Form)Activator.CreateInstance(t, stav, db.Dal);
                var tab = TestDb.Get<ComboBox>(links, "CBztabK");
                tab.SelectedIndex = 0;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is called by hand to fill the field list.
                TestDb.Call(links, "CBztabK_SelectionChangeCommitted");
                TestDb.Get<ComboBox>(links, "CBzpolK").SelectedIndex = 0;
                TestDb.Get<TextBox>(links, "TBkonstanta").Text = "1";
                TestDb.Call(links, "BTNnoveK_Click");
                TestDb.Call(links, "BTNnoveK_Click");
                // The second identical link is refused with message12.
                Assert.Equal(new[] { dalviLio.Properties.Resources.message12 }, Ui.Shown);
                // Napojeni keeps one link in the form alias.field=constant ended by a semicolon:
                // druh, KOD and 1.
                Assert.Equal("druh.KOD=1;", TestDb.Get<string>(links, "Napojeni"));
                links.Dispose();
            }
        }

        [Fact]
        public void The_attach_dialog_lists_each_table_once_and_closes_its_wait_dialog_when_the_list_fails()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                Plocha stromy = Plocha.Find(db.Dal, "Stromy");
                var form = new dalviLio.Gui.Private.FormPripojTabulku(db.Dal, stromy, null);
                ListView list = TestDb.Get<ListView>(form, "LVTabulky");
                form.Show();
                // Two tables listed and no visible wait dialog mean the first load has finished.
                Assert.True(Ui.PumpUntil(() => list.Items.Count == 2 && !Application.OpenForms.OfType<PleaseWait>().Any(w => w.Visible)), string.Join(" | ", Ui.Shown));

                // Both name filters ticked before the list is filled again: each table is listed once.
                TestDb.Get<CheckBox>(form, "CBc").Checked = true;
                TestDb.Get<CheckBox>(form, "CBt").Checked = true;
                Stopwatch sw = Stopwatch.StartNew();
                // Both refills are left to finish within one second, as there is no state to wait
                // on.
                Ui.PumpUntil(() => sw.ElapsedMilliseconds > 1000);
                Assert.Equal(new[] { "C_DRUH", "C_STAV" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                form.Dispose();

                // The database is gone: the list's query fails, its message is shown and the wait
                // dialog closes (one still open after 5 s is closed here and counted).
                db.Dal.Dispose();
                // The DAL is disposed and its database file deleted, so the next list query fails.
                File.Delete(db.File);
                bool stuck = false;
                // The rescue timer acts only after 5 s. stuck stays false when the form closes its
                // wait dialog by itself.
                var rescue = new Timer { Interval = 5000 };
                rescue.Tick += (s, e) =>
                {
                    rescue.Stop();
                    foreach (PleaseWait w in Application.OpenForms.OfType<PleaseWait>().Where(w => w.Visible).ToList())
                    {
                        stuck = true;
                        w.Close();
                    }
                };
                rescue.Start();
                form = new dalviLio.Gui.Private.FormPripojTabulku(db.Dal, stromy, null);
                form.Show();
                // Waits for exactly one message and no visible wait dialog.
                Assert.True(Ui.PumpUntil(() => Ui.Shown.Count == 1 && !Application.OpenForms.OfType<PleaseWait>().Any(w => w.Visible)));
                rescue.Dispose();
                Assert.False(stuck);
                form.Dispose();
            }
        }

        /// <summary>Attaches a table of the database under the selected node through the dialog.</summary>
        static void Attach(RelationTree form, string table, string alias)
        {
            Ui.OnModal<dalviLio.Gui.Private.FormPripojTabulku>(f =>
            {
                ListView list = TestDb.Get<ListView>(f, "LVTabulky");
                list.Items.Cast<ListViewItem>().First(i => i.Text == table).Selected = true;
                TestDb.Get<TextBox>(f, "TBAlias").Text = alias;
                TestDb.Call(f, "BtnVytvor_Click");
            }, f => TestDb.Get<ListView>(f, "LVTabulky").Items.Count > 0 && !Application.OpenForms.Cast<Form>().Any(w => w is PleaseWait));
            TestDb.Call(form, "btnTabulkaPripoj_Click");
            // Attaching ends in work that finishes later; PreventClosing drops when it is done.
            Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing")), string.Join(" | ", Ui.Shown));
        }

        [Fact]
        public void Tables_are_attached_linked_refreshed_described_and_detached_then_the_workspace_deleted()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.Yes);
                TabControl zalozky;
                RelationTree form = Open(db, out zalozky);
                TreeView tree = TestDb.Get<TreeView>(form, "treeView");
                Dapfor.Net.Ui.Grid polozky = TestDb.Get<Dapfor.Net.Ui.Grid>(form, "Gpolozky");

                Attach(form, "C_DRUH", "druh");
                // The attached table becomes the selected node, so the next Attach places C_STAV
                // under druh.
                Assert.Equal("druh", tree.SelectedNode.Text);
                Attach(form, "C_STAV", "stav");
                TreeNode stav = tree.Nodes[0].Nodes[0];
                Assert.Equal("stav", stav.Text);
                // One T row in ARZ_TREE for each attached table.
                Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_TREE WHERE TYP = @p0", "T")));

                // A link of the child table to a constant on its parent's key.
                tree.SelectedNode = stav;
                Ui.OnModal<dalviLio.Gui.Private.FormNapojeniTabulky>(f =>
                {
                    TestDb.Get<ComboBox>(f, "CBztabK").SelectedIndex = 0;
                    TestDb.Call(f, "CBztabK_SelectionChangeCommitted");
                    ComboBox pole = TestDb.Get<ComboBox>(f, "CBzpolK");
                    // KOD is chosen by its Jmeno rather than by position in the field list.
                    pole.SelectedItem = pole.Items.Cast<Polozka>().First(p => p.Jmeno == "KOD");
                    TestDb.Get<TextBox>(f, "TBkonstanta").Text = "1";
                    TestDb.Call(f, "BTNnoveK_Click");
                    TestDb.Call(f, "BTNUlozit_Click");
                });
                TestDb.Call(form, "btnTabulkaNapojeniTabulky_Click");
                // The link is stored in NAPOJENI in the form alias.field=constant; .
                Assert.Equal("druh.KOD=1;", db.Scalar("SELECT NAPOJENI FROM ARZ_TREE WHERE ALIAS = @p0 AND TYP = @p1", "stav", "T"));

                // Its column list refreshed from the database, and its description.
                TestDb.Call(form, "btnTabulkaObnovSeznamPolozek_Click");
                // The refreshed field list shows two rows in Gpolozky.
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && polozky.Rows.Count == 2));
                Ui.OnModal<TextBoxWindow>(f =>
                {
                    ((TextBoxWindow)f).TextInput = "Stav stromu";
                    TestDb.Call(f, "BTNok_Click");
                });
                TestDb.Call(form, "btnTabulkaVlastnostiTabulky_Click");
                Assert.Equal("Stav stromu", db.Scalar("SELECT POPIS FROM ARZ_TREE WHERE ALIAS = @p0 AND TYP = @p1", "stav", "T"));

                // Detached child first, then the parent; the empty workspace can go.
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 1));
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                TestDb.Call(form, "btnTabulkaOdpoj_Click");
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 0));
                tree.SelectedNode = tree.Nodes[0];
                TestDb.Call(form, "btnTabulkaOdpoj_Click");
                Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing") && tree.Nodes.Count == 0));
                // With no tables left, the Plocha is deleted after the Yes answer and no tab
                // remains.
                TestDb.Call(form, "btnPlochaSmaz_Click");
                Assert.Equal(0, zalozky.TabPages.Count);
                Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_PLACE")));
                Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_TREE WHERE TYP = @p0", "T")));
            }
        }
    }
}
