/*
 * Shows a DataTable in a grid dialog so the user can pick a value, which then appears in the
 * Hodnota text box. The constructor builds one grid column per table column and binds the table.
 * In single mode, clicking a cell copies that cell's text, or the ValueColumnId cell of the same
 * row, and records the value's runtime type in ValueType. In multiple mode, each selection change
 * rebuilds the text from every selected row, joined with MultipleValuesSeparator. OK, or a
 * double-click in single mode, closes the dialog with DialogResult.OK. When AllowEmpty is false
 * and the text is empty, OK shows a warning instead. The caller then reads Hodnota, which also
 * holds any text typed by hand when AllowEdit is true.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using dalviLio.General;
using dalviLio.Internal;
using dalviLio.Properties;

namespace dalviLio.Gui
{
    public partial class ChooseValueFromTable : Form
    {
        private DataTable table;
        private bool _multipleEnabled;
        /// <summary>
        /// Default separator for multiple values. Example: rows "A" and "B" give "A,B".
        /// </summary>
        private string _multipleValuesSeparator = ",";

        /// <summary>
        /// Vytvoří instanci třídy <see cref="ChooseValueFromTable"/> se zadanou tabulkou hodnot k výběru
        /// </summary>
        /// <param name="table">Tabulka hodnot</param>
        public ChooseValueFromTable(DataTable table)
        {
            // Runs with the name of the assembly that called this constructor, before any control
            // is created.
            Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            InitializeComponent();

            //defaultně povol, aby uživatel nechal hodnotu prázdnou
            AllowEmpty = true;

            this.table = table;
            // Column building and data binding happen between BeginInit and EndInit.
            grid.BeginInit();
            // Removes any designer-defined columns, so the grid's columns match the table exactly.
            grid.Headers[0].Clear();
            Column c;
            foreach (DataColumn dc in table.Columns)
            {
                c = new Column(dc.ColumnName);
                c.Name = dc.ColumnName;
                // The filter for each column is chosen from the DataColumn's DataType.
                c.Filter = dc.DataType.FilterByType();
                grid.Headers[0].Add(c);
            }
            grid.DataSource = this.table;
            grid.EndInit();

            // Column sizing runs after EndInit, when the data is already bound.
            grid.Headers[0].AdjustColumns(true, true);
        }

        /// <summary>
        /// Titulek okna
        /// </summary>
        public string WindowText
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }
        /// <summary>
        /// Povolit uživateli vybrat prázdnou hodnotu
        /// </summary>
        public bool AllowEmpty
        {
            // Checked only by the OK handler. The constructor sets it to true.
            get;
            set;
        }
        /// <summary>
        /// Povolit uživateli editovat přímo hodnotu
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                return TBHodnota.Enabled;
            }
            set
            {
                TBHodnota.Enabled = value;
            }
        }
        /// <summary>
        /// Vráceni hodnota vybraná nebo zapsaná uživatelem
        /// </summary>
        public string Hodnota
        {
            get
            {
                return TBHodnota.Text;
            }
            set
            {
                TBHodnota.Text = value;
            }
        }
        /// <summary>
        /// Jméno sloupce, ze kterého se zapisuje do vráceni hodnota.
        /// Pokud je null, hodnota se vrací z prvního sloupce
        /// </summary>
        public string ValueColumnId
        {
            // When null or empty, single mode takes the clicked cell itself and multiple mode
            // takes the first column. In single mode, a row with no such column also falls back to
            // the clicked cell.
            get;
            set;
        }
        /// <summary>
        /// Typ sloupce, ze kterého se zapisuje do vráceni hodnota.
        /// </summary>
        public Type ValueType
        {
            // Updated only by cell clicks in single mode, from the clicked value's runtime type.
            // Multiple selection leaves it unchanged.
            get;
            set;
        }
        /// <summary>
        /// Povolí výběr více hodnot najednou, pokud je nastaveno jako true, hodnota v ValueColumnId, nebo v prvním
        /// sloupci bude reprezentována jako string s hodnotama oddělenýma čárkou (nebo tím co je v MultipleValuesSeparator) 
        /// </summary>
        public bool MultipleEnabled
        {
            get
            {
                return _multipleEnabled;
            }
            set
            {
                // Turning multiple mode on enables selection, including lasso selection, replaces
                // cell-click handling with selection tracking, and disables cell focus. Turning it
                // off reverses all of these.
                _multipleEnabled = value;
                grid.Selection.MultipleEnabled = value;
                grid.Selection.Enabled = value;
                grid.Selection.LassoSelectionEnabled = value;
                if (value)
                {
                    grid.CellClicked -= grid_CellClicked;
                    grid.SelectionChanged += grid_SelectionChanged;
                    grid.FocusSettings.Mode = FocusMode.Disabled;
                }
                else
                {
                    grid.CellClicked += grid_CellClicked;
                    grid.SelectionChanged -= grid_SelectionChanged;
                    grid.FocusSettings.Mode = FocusMode.Cell;
                }
            }
        }
        /// <summary>
        /// Oddělovač více hodnot, uložených ve atributu Value
        /// </summary>
        public string MultipleValuesSeparator
        {
            get
            {
                return _multipleValuesSeparator;
            }
            set
            {
                _multipleValuesSeparator = value;
            }
        }

        private void BTNZrusit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void BTNVybrat_Click(object sender, EventArgs e)
        {
            // An empty value is refused only when AllowEmpty is false. The dialog then stays open
            // after the warning.
            if (!AllowEmpty && TBHodnota.Text.Length < 1)
            {
                MessageBox.Show(Resources.message25, Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void grid_CellClicked(object sender, GridCellEventArgs e)
        {
            if (!String.IsNullOrEmpty(ValueColumnId))
            {
                // If looking up the ValueColumnId cell throws, the clicked cell's own text and
                // type are used instead.
                try
                {
                    TBHodnota.Text = e.Cell.Row[ValueColumnId].Text;
                    ValueType = e.Cell.Row[ValueColumnId].Value.GetType();
                }
                catch (Exception)
                {
                    TBHodnota.Text = e.Cell.Text;
                    ValueType = e.Cell.Value.GetType();
                }
            }
            else
            {
                TBHodnota.Text = e.Cell.Text;
                ValueType = e.Cell.Value.GetType();
            }
        }

        private void grid_SelectionChanged(object sender, GridRowEventArgs e)
        {
            // Setting null leaves the TextBox with an empty string, so the Length check below
            // works on the first row.
            TBHodnota.Text = null;
            if (MultipleEnabled)
            {
                string valCol;
                // ValueColumnId is used only when header 0 actually has that column. Otherwise the
                // first column's id is used.
                if (!String.IsNullOrEmpty(ValueColumnId) && grid.Headers[0][ValueColumnId] != null)
                {
                    valCol = ValueColumnId;
                }
                else
                {
                    valCol = grid.Headers[0][0].Id;
                }
                // Rebuilds the whole text from the current selection, putting the separator only
                // between values.
                foreach (Row row in grid.Selection)
                {
                    if (TBHodnota.Text.Length > 0)
                        TBHodnota.Text += MultipleValuesSeparator;
                    TBHodnota.Text += row[valCol].Text;
                }
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a double-click on a cell counts. In single mode, the click before it has
            // already filled the text box, and the dialog then closes through the same path as OK,
            // including the empty-value check.
            if (grid.HitTest(e.Location) == HitTestInfo.Cell)
            {
                if (!MultipleEnabled)
                {
                    BTNVybrat_Click(null, null);
                }
            }
        }
    }
}
