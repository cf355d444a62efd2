/*
 * Checks that dalviLio dialogs keep DialogResult away from OK until their input passes a check.
 * Ui.Reset clears the collected message texts in Ui.Shown and sets the answer given to them.
 * TestDb.Call runs the private click handlers by name, so no button has to be clicked on screen.
 */
using System;
using System.Data;
using System.Windows.Forms;
using dalviLio.Gui;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLioGui
{
    public class DialogTests
    {
        [Fact]
        public void DbSettings_tests_the_connection_before_ok()
        {
            using (var db = new TestDb())
            {
                Ui.Reset(DialogResult.OK);
                var dlg = new DbSettings();
                dlg.Provider = "System.Data.SqlServerCe";
                // The directory does not exist, so the connection test fails, one message is shown
                // and the dialog stays open.
                dlg.ConnectionString = "Data Source=/nonexistent/dir/x.sdf";
                TestDb.Call(dlg, "button1_Click");
                Assert.Single(Ui.Shown);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);

                // With the TestDb's working connection string the same handler closes with OK and
                // adds no second message.
                dlg.ConnectionString = db.ConnectionString;
                TestDb.Call(dlg, "button1_Click");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Single(Ui.Shown);
            }
        }

        [Fact]
        public void ChooseValueFromTable_returns_the_picked_value()
        {
            Licence.Lift();
            var table = new DataTable();
            table.Columns.Add("KOD", typeof(string));
            table.Rows.Add("AC");
            table.Rows.Add("QU");
            // MultipleEnabled lets both rows be selected. Hodnota then joins the picked KOD values
            // with a comma, giving AC,QU.
            var dlg = new ChooseValueFromTable(table) { AllowEmpty = false, MultipleEnabled = true };
            dlg.Show();
            var grid = TestDb.Get<Dapfor.Net.Ui.Grid>(dlg, "grid");
            grid.Rows[0].Selected = true;
            grid.Rows[1].Selected = true;
            TestDb.Call(dlg, "BTNVybrat_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal("AC,QU", dlg.Hodnota);
            dlg.Dispose();
        }

        [Fact]
        public void An_empty_value_is_refused_where_none_is_allowed()
        {
            Licence.Lift();
            Ui.Reset(DialogResult.OK);
            // An empty DataTable leaves nothing to pick, so with AllowEmpty false the choice is
            // refused. Ui.Shown records message25 from it and then message13 from the
            // TextBoxWindow's empty text, in call order.
            var choose = new ChooseValueFromTable(new DataTable()) { AllowEmpty = false };
            TestDb.Call(choose, "BTNVybrat_Click");
            var text = new TextBoxWindow { AllowEmpty = false };
            TestDb.Call(text, "BTNok_Click");

            Assert.Equal(new[] { dalviLio.Properties.Resources.message25, dalviLio.Properties.Resources.message13 }, Ui.Shown);
            Assert.NotEqual(DialogResult.OK, choose.DialogResult);
            Assert.NotEqual(DialogResult.OK, text.DialogResult);
            choose.Dispose();
            text.Dispose();
        }
    }
}
