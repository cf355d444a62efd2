/*
 * Saves Kutil items into a DalviLioGui test database, opens the MachineGun window on it and waits
 * for its background loading to finish. Toolbar handlers are called through reflection, and each
 * call is followed by a wait until the PreventClosing flag clears, because the category tree is
 * rebuilt afterwards. Dialogs the handlers open modally are filled in by callbacks registered with
 * Ui.OnModal before the click. Each test then checks the tree, the grid selection, the messages in
 * Ui.Shown and the ARZ_KUTIL rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using dalviLio.Gui;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Internal.Model;
using dalviLio.Internal.Model.Kutil.Akce;
using Enterprise.Tests.DalviLioGui;
using Ui = Enterprise.Tests.Common.Ui;
using Xunit;
using K = dalviLio.Internal.Model.Kutil.Kutil;

namespace Enterprise.Tests.Kutil
{
    /// <summary>The workflow window on a database with the ARZ_* schema (the DalviLioGui test database and helpers).</summary>
    public class MachineGunTests
    {
        /// <summary>A saved workflow of one table step (SELECT on the local database).</summary>
        internal static K Save(TestDb db, string nazev, string kategorie)
        {
            // Uses the "Stromy" workspace row that every TestDb seeds.
            var k = new K(Plocha.Find(db.Dal, "Stromy"), nazev) { Kategorie = kategorie };
            ((ShowTableAkce)k.VytvorAkci(K.TypAkce.ZobrazeniTabulky)).SQL = "SELECT 1 AS X";
            k.Save(db.Dal);
            return k;
        }

        internal static MachineGun Open(TestDb db)
        {
            var form = new MachineGun(db.Dal);
            form.Show();
            // Loading is done once at least one tab exists and PreventClosing is false.
            Assert.True(Ui.PumpUntil(() => TestDb.Get<TabControl>(form, "zalozky").TabPages.Count > 0 && !TestDb.Get<bool>(form, "PreventClosing")));
            // Loaded under the modal wait dialog, the window is usable: tool strip, tabs and panels are enabled.
            Assert.True(TestDb.Get<ToolStrip>(form, "toolStrip1").Enabled && TestDb.Get<TabControl>(form, "zalozky").Enabled && TestDb.Get<SplitContainer>(form, "splitContainer").Enabled);
            return form;
        }

        /// <summary>Calls a toolbar handler and waits until the tree is rebuilt.</summary>
        internal static void Click(MachineGun form, string handler)
        {
            // No arguments are given, so the handler gets null for sender and e.
            TestDb.Call(form, handler);
            Assert.True(Ui.PumpUntil(() => !TestDb.Get<bool>(form, "PreventClosing")));
        }

        static string[] Names(MachineGun form)
        {
            // The names of the rows the grid shows for the selected category node.
            return TestDb.Get<Grid>(form, "grid").Rows.Select(r => ((K)r.DataObject).Nazev).ToArray();
        }

        [Fact]
        public void Workflows_are_listed_by_category_and_only_mine_on_request()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                Save(db, "Můj", "Stromy/Výkazy");
                Save(db, "Cizí", "Stromy");
                // Gives "Cizí" another owner in KDO, so it no longer counts as one of the user's
                // own.
                db.Execute("UPDATE ARZ_KUTIL SET KDO = @p0 WHERE NAZEV = @p1", "kolega", "Cizí");
                MachineGun form = Open(db);
                var tree = TestDb.Get<TreeView>(form, "hierarchie");
                // The root category is selected at first; the "Stromy/Výkazy" category shows up as
                // its child node.
                Assert.Equal("Stromy", tree.SelectedNode.FullPath);
                Assert.Equal("Výkazy", tree.Nodes[0].Nodes[0].Text);
                // Only items of the selected node are listed, so the root shows "Cizí" and the
                // child shows "Můj".
                Assert.Equal(new[] { "Cizí" }, Names(form));
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal(new[] { "Můj" }, Names(form));

                Click(form, "BTNfiltrMoje_Click");
                // After the filter only the category of the user's own item remains.
                Assert.Equal(new[] { "Stromy/Výkazy" }, ((Plocha)TestDb.Get<TabControl>(form, "zalozky").SelectedTab.Tag).KategorieKutilu.Kategorie);
                // The tree is rebuilt by a worker that the click starts after PreventClosing is released.
                Assert.True(Ui.PumpUntil(() => Names(form).Length == 0));
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal(new[] { "Můj" }, Names(form));
                Assert.Empty(Ui.Shown);
            }
        }

        /// <summary>Selects the workflow's category and its row, as a click in the tree and the grid does.</summary>
        internal static void Select(MachineGun form, string kategorie, string nazev)
        {
            dalviLio.General.GUIHelper.SelectNodeByPath(TestDb.Get<TreeView>(form, "hierarchie"), kategorie);
            Grid grid = TestDb.Get<Grid>(form, "grid");
            // Cleared so that after this call Selection[0] is the one chosen row.
            grid.Selection.Clear();
            // First throws when no row has that name.
            grid.Rows.First(r => ((K)r.DataObject).Nazev == nazev).Selected = true;
        }

        internal static string Kinds(K k)
        {
            // For example "SQLmain ZobrazeniTabulky" for a table-building step followed by a table
            // display.
            return string.Join(" ", k.Akce.Select(a => a.Typ.ToString()));
        }

        static K Selected(MachineGun form)
        {
            return (K)TestDb.Get<Grid>(form, "grid").Selection[0].DataObject;
        }

        [Fact]
        public void A_new_workflow_gets_its_steps_by_kind_each_edited_and_validated_then_is_edited_again()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                Save(db, "Starý", "Stromy");
                MachineGun form = Open(db);
                // The callback is registered before the click that opens the dialog modally, and
                // it runs while the dialog is up.
                Ui.OnModal<dalviLio.Gui.Private.FormNovyKutil>(f =>
                {
                    // The category is taken from the node selected in the tree.
                    Assert.Equal("Stromy", TestDb.Get<TextBox>(f, "TBkategorie").Text);
                    TestDb.Get<TextBox>(f, "TBnazev").Text = "Druhy";
                    K k = TestDb.Get<K>(f, "Kutil");
                    // Index 1 yields an SQLmain step, as the saved kinds checked below show.
                    TestDb.Get<ComboBox>(f, "CBtyp").SelectedIndex = 1;
                    TestDb.Call(f, "BTNpridat_Click");
                    var main = (SQLmainCtrl)k.Akce[0].Control;
                    Assert.Same(main, TestDb.Get<Panel>(f, "panelAkce").Controls[0]);
                    // A DELETE is refused, since only SELECT is allowed, and the empty table name
                    // is flagged as well.
                    main.TBSelect.Text = "DELETE FROM C_DRUH";
                    Assert.False(k.Akce[0].Valid);
                    Assert.StartsWith("Povoleny jsou pouze SELECT", main.errorProvider.GetError(main.LBselect));
                    Assert.NotEmpty(main.errorProvider.GetError(main.TBNazevTabulky));
                    main.TBSelect.Text = "SELECT KOD, NAZEV FROM C_DRUH";
                    main.TBNazevTabulky.Text = "DRUHY";
                    // The step becomes valid only once both the SELECT and the table name are
                    // filled in.
                    Assert.True(k.Akce[0].Valid);
                    // Index 3 yields a ZobrazeniTabulky step.
                    TestDb.Get<ComboBox>(f, "CBtyp").SelectedIndex = 3;
                    TestDb.Call(f, "BTNpridat_Click");
                    ((ShowTableCtrl)k.Akce[1].Control).TBSelect.Text = "SELECT * FROM DRUHY";
                    TestDb.Call(f, "BTNok_Click");
                });
                Click(form, "BTNnovy_Click");
                // The newly saved item is selected in the grid.
                Assert.Equal("Druhy", Selected(form).Nazev);
                K saved = K.Get(db.Dal, Plocha.Find(db.Dal, "Stromy"), "Druhy");
                Assert.Equal("SQLmain ZobrazeniTabulky", Kinds(saved));
                Assert.Equal("SELECT KOD, NAZEV FROM C_DRUH", ((SQLmainAkce)saved.Akce[0]).SQL);
                Assert.Equal("DRUHY", ((SQLmainAkce)saved.Akce[0]).NazevTabulky);
                // A step left without a name gets the default name followed by " 1".
                Assert.Equal(dalviLio.Properties.Resources.bezNazvu + " 1", saved.Akce[1].Nazev);

                Ui.OnModal<dalviLio.Gui.Private.FormNovyKutil>(f =>
                {
                    // On edit the name is read-only, so only the category can change.
                    Assert.True(TestDb.Get<TextBox>(f, "TBnazev").ReadOnly);
                    TestDb.Get<TextBox>(f, "TBkategorie").Text = "Stromy/Druhy";
                    TestDb.Call(f, "BTNok_Click");
                });
                Click(form, "BTNoprava_Click");
                saved = K.Get(db.Dal, Plocha.Find(db.Dal, "Stromy"), "Druhy");
                Assert.Equal("Stromy/Druhy", saved.Kategorie);
                Assert.Equal("SQLmain ZobrazeniTabulky", Kinds(saved));
                Assert.Equal("Druhy", Selected(form).Nazev);
                Assert.Empty(Ui.Shown);
            }
        }

        [Fact]
        public void The_copy_that_Edit_works_on_and_its_original_each_keep_the_local_tables_when_the_other_is_disposed()
        {
            using (var db = new TestDb())
            {
                K k = Save(db, "Výkaz", "Stromy");
                // The table is made in the item's local database, which the clones must still see.
                k.DALlocal.QueryNoResult("CREATE TABLE DRUHY (KOD NVARCHAR(10))");
                var copy = (K)k.Clone();
                // Disposing the original must leave the copy's local table in place.
                k.Dispose();
                Assert.Equal("DRUHY", copy.DALlocal.GetAllTables().Rows[0][0]);
                var second = (K)copy.Clone();
                // The same holds when a clone of the copy is disposed.
                second.Dispose();
                Assert.Equal("DRUHY", copy.DALlocal.GetAllTables().Rows[0][0]);
                copy.Dispose();
            }
        }

        [Fact]
        public void A_workflow_is_found_moved_to_another_category_and_deleted()
        {
            using (var db = new TestDb())
            {
                // Yes answers the confirmation that deleting asks for.
                Ui.Reset(DialogResult.Yes);
                Save(db, "Výkaz druhů", "Stromy/Výkazy");
                Save(db, "Jiný", "Stromy");
                MachineGun form = Open(db);
                Ui.OnModal<dalviLio.Gui.Private.FormHledejDotaz>(f =>
                {
                    // The pattern matches "Výkaz druhů" regardless of case but not "Jiný".
                    TestDb.Get<TextBox>(f, "TBSearch").Text = "výkaz*";
                    Grid found = TestDb.Get<Grid>(f, "grid");
                    Assert.Equal("Výkaz druhů", ((K)found.Rows.Single().DataObject).Nazev);
                    found.Rows[0].Selected = true;
                    TestDb.Call(f, "BTNVybrat_Click");
                });
                Click(form, "BTNhledej_Click");
                Assert.Equal("Stromy/Výkazy", TestDb.Get<TreeView>(form, "hierarchie").SelectedNode.FullPath);
                Assert.Equal("Výkaz druhů", Selected(form).Nazev);

                Ui.OnModal<dalviLio.Gui.Private.FormZmenaKategorie>(f =>
                {
                    Assert.Equal("Stromy/Výkazy", TestDb.Get<TextBox>(f, "TBKategorie").Text);
                    TestDb.Get<TextBox>(f, "TBKategorie").Text = "Archiv/";
                    TestDb.Call(f, "BTNUlozit_Click");
                });
                Click(form, "BTNzmenaKategorie_Click");
                // The trailing slash of "Archiv/" is not kept in the stored category.
                Assert.Equal("Archiv", db.Scalar("SELECT KATEGORIE FROM ARZ_KUTIL WHERE NAZEV = @p0", "Výkaz druhů"));
                Assert.Equal("Archiv", TestDb.Get<TreeView>(form, "hierarchie").SelectedNode.FullPath);

                Click(form, "BTNsmaz_Click");
                // Deleting shows exactly one message, message43 formatted with the item's name.
                Assert.Equal(new[] { string.Format(dalviLio.Properties.Resources.message43, "Výkaz druhů") }, Ui.Shown);
                Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_KUTIL WHERE NAZEV = @p0", "Výkaz druhů")));
                Assert.Empty(Names(form));
            }
        }

        [Fact]
        public void Only_the_owner_deletes_or_moves_a_workflow_and_empty_choices_are_refused()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.Yes);
                Save(db, "Cizí", "Stromy");
                // Every item now belongs to another user, so neither deleting nor moving is
                // allowed.
                db.Execute("UPDATE ARZ_KUTIL SET KDO = @p0", "kolega");
                MachineGun form = Open(db);
                TestDb.Call(form, "BTNsmaz_Click");
                TestDb.Call(form, "BTNzmenaKategorie_Click");
                // Both handlers refuse with message44 and nothing is deleted.
                Assert.Equal(new[] { dalviLio.Properties.Resources.message44, dalviLio.Properties.Resources.message44 }, Ui.Shown);
                Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM ARZ_KUTIL")));

                Ui.Reset(DialogResult.OK);
                K k = K.Get(db.Dal, Plocha.Find(db.Dal, "Stromy"), "Cizí");
                // The dialog type is looked up by name in MachineGun's assembly and constructed
                // with the item.
                var zmena = (Form)Activator.CreateInstance(typeof(MachineGun).Assembly.GetType("dalviLio.Gui.Private.FormZmenaKategorie"), k);
                TestDb.Get<TextBox>(zmena, "TBKategorie").Text = "";
                // An empty category is refused with message17 and the item keeps "Stromy".
                TestDb.Call(zmena, "BTNUlozit_Click");
                var hledej = (Form)Activator.CreateInstance(typeof(MachineGun).Assembly.GetType("dalviLio.Gui.Private.FormHledejDotaz"), new System.Collections.Generic.List<dalviLio.Internal.Interfaces.IDotaz> { k });
                // Choosing with no row selected is refused with message16, and SelectedDotaz stays
                // null.
                TestDb.Call(hledej, "BTNVybrat_Click");
                Assert.Equal(new[] { dalviLio.Properties.Resources.message17, dalviLio.Properties.Resources.message16 }, Ui.Shown);
                Assert.Equal("Stromy", k.Kategorie);
                Assert.Null(TestDb.Get<object>(hledej, "SelectedDotaz"));
                zmena.Dispose();
                hledej.Dispose();
            }
        }
    }
}
