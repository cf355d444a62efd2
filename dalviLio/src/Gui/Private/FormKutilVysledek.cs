/*
 * Sorts the given results by type into two grids, tables on top left and reports below, and leaves
 * the right panel for viewing a table. Selecting a table row shows its data in a table browser,
 * created on first use. Double-clicking a report opens it with FastReport. InitializeComponent
 * must run first, because everything after it uses the grids it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil;
using dalviLio.Gui.Controls;
using dalviLio.General;

namespace dalviLio.Gui.Private
{
    internal partial class FormKutilVysledek : Form
    {
        private TableBrowserControl tbc;
        
        /// <summary>
        /// These two lists are the grids' data sources; results of any other type fall to the
        /// default branch and are dropped.
        /// </summary>
        List<IKutilVysledek> tabulky = new List<IKutilVysledek>();
        List<IKutilVysledek> sestavy = new List<IKutilVysledek>();

        public FormKutilVysledek(Kutil kutil, List<IKutilVysledek> vysledky)
        {
            InitializeComponent();

            
            this.Text += " " + kutil.Nazev;

            foreach ( IKutilVysledek ev in vysledky ) {
                switch ( ev.Typ ) {
                    case Kutil.TypVysledku.Tabulka:
                        tabulky.Add(ev);
                        break;

                    case Kutil.TypVysledku.Sestava:
                        sestavy.Add(ev);
                        break;

                    default:
                        break;
                }
            }

            this.Gtables.Headers[0].Configurable = false;
            this.Greports.Headers[0].Configurable = false;
            this.Gtables.DataSource = tabulky;
            this.Greports.DataSource = sestavy;
            // Preselects the first table, or the first report when there are no tables.
            if (Gtables.Rows.Count > 0) {
                Gtables.Rows[0].Selected = true;
            } else if ( Greports.Rows.Count > 0 ) {
                Greports.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Counts only tables and reports, so two tables and one report give 3 even if vysledky
        /// held more items.
        /// </summary>
        public int ItemsCount { get { return tabulky.Count + sestavy.Count; } }

        private void Greports_CellEnter(object sender, Dapfor.Net.Ui.GridCellEventArgs e) {
            e.Cell.ShowTooltip(Properties.Resources.message51, TimeSpan.FromSeconds(4));
        }

        private void Gtables_SelectionChanged(object sender, Dapfor.Net.Ui.GridRowEventArgs e) {
            if ( e.Row.Selected ) {
                // The browser is created and docked into PANtable only once; later selections just
                // replace its Data.
                if ( tbc == null ) {
                    tbc = new TableBrowserControl();
                    tbc.PrintType = TableBrowser.PrintTypes.Auto;
                    tbc.Dock = DockStyle.Fill;
                    PANtable.Controls.Add(tbc);
                }

                IKutilVysledek kv = (IKutilVysledek)e.Row.DataObject;

                tbc.Data = (System.Data.DataTable)kv.Data;
            }
        }

        private void Greports_DoubleClick(object sender, EventArgs e) {
            // A report opens only when exactly one row is selected; FastReport is initialized with
            // "cs" before the report is shown.
            if ( this.Greports.Selection.Count == 1 ) {
                IKutilVysledek kv = (IKutilVysledek)this.Greports.Selection[0].DataObject;

                FastReportHelper.InitFR("cs");


                FastReport.Report report = (FastReport.Report)kv.Data;

                report.Show(true);
            }
        }
    }
}
