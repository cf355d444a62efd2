// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// headers, columns, rows, cells and the grid's collections and settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Dapfor.Net.Formats;

namespace Dapfor.Net.Ui
{
    /// <summary>A header: the columns of the grid.</summary>
    public class Header
    {
        internal Grid grid;
        internal readonly List<Column> order = new List<Column>();      // display order
        internal readonly List<Column> sorted = new List<Column>();     // sort priority
        internal readonly List<Column> grouped = new List<Column>();    // group levels

        public Header()
        {
            Columns = new ColumnCollection(this);
            CanResizeColumns = true;
            Configurable = true;
            StretchMode = ColumnStretchMode.None;
        }

        public ColumnCollection Columns { get; private set; }
        public Grid Grid { get { return grid; } }

        /// <summary>Column by position in the order of adding.</summary>
        public Column this[int index] { get { return Columns[index]; } }

        /// <summary>Column by id, or null.</summary>
        public Column this[string id]
        {
            get
            {
                foreach (Column c in Columns) if (c.Id == id) return c;
                return null;
            }
        }

        public bool CanResizeColumns { get; set; }
        public bool Configurable { get; set; }
        public bool GroupingEnabled { get; set; }
        public ColumnStretchMode StretchMode { get { return stretch; } set { stretch = value; Changed(false); } }
        private ColumnStretchMode stretch;

        public void Add(Column column) { Columns.Add(column); }
        public void Clear() { Columns.Clear(); }

        /// <summary>Visible columns in display order.</summary>
        public IList<Column> VisibleColumns
        {
            get { return order.FindAll(c => c.Visible); }
        }

        /// <summary>Fits the widths of the adjustable columns to captions and cell texts.</summary>
        public void AdjustColumns(bool captions, bool visibleRowsOnly)
        {
            foreach (Column c in order)
                if (c.Visible && c.Adjustable) c.Adjust(captions, visibleRowsOnly);
        }

        /// <summary>Removes the conditions of all column filters and raises FilterRemoved.</summary>
        public void FilterRemove()
        {
            foreach (Column c in Columns)
            {
                var f = c.Filter as Dapfor.Net.Filters.ColumnFilter;
                if (f != null) f.Clear();
            }
            if (grid != null) grid.FilterRefresh();
            var h = FilterRemoved;
            if (h != null) h(this, EventArgs.Empty);
        }

        public event EventHandler FilterRemoved;

        internal void Changed(bool rebuild)
        {
            if (grid == null) return;
            if (rebuild) grid.Rebuild(); else grid.LayoutChanged();
        }
    }

    public class ColumnCollection : IEnumerable<Column>
    {
        private readonly Header header;
        private readonly List<Column> list = new List<Column>();
        internal ColumnCollection(Header header) { this.header = header; }

        public int Count { get { return list.Count; } }
        public Column this[int index] { get { return list[index]; } }
        public Column this[string id] { get { return header[id]; } }

        public void Add(Column column)
        {
            if (column.header != null) column.header.Columns.Remove(column);
            column.header = header;
            list.Add(column);
            header.order.Add(column);
            if (column.sortDirection != SortDirection.None) header.sorted.Add(column);
            if (column.grouped) header.grouped.Add(column);
            header.Changed(column.sortDirection != SortDirection.None || column.grouped);
        }

        public bool Remove(Column column)
        {
            if (!list.Remove(column)) return false;
            header.order.Remove(column);
            bool re = header.sorted.Remove(column) | header.grouped.Remove(column);
            column.header = null;
            header.Changed(re);
            return true;
        }

        public void Clear()
        {
            foreach (Column c in list) c.header = null;
            list.Clear();
            header.order.Clear();
            bool re = header.sorted.Count + header.grouped.Count > 0;
            header.sorted.Clear();
            header.grouped.Clear();
            header.Changed(re);
        }

        public IEnumerator<Column> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Alignment of a column's captions and cells.</summary>
    public class ColumnAppearance
    {
        public ColumnAppearance() { CaptionTextAlignment = ContentAlignment.MiddleLeft; }
        /// <summary>Alignment of the cell texts; null aligns by the value's type.</summary>
        public ContentAlignment? CellTextAlignment { get; set; }
        public ContentAlignment CaptionTextAlignment { get; set; }
    }

    /// <summary>A column: Id is the data field (DataTable column or property), Name the caption.</summary>
    public class Column
    {
        internal Header header;
        private string name;
        private int width = 80;
        private bool visible = true;
        internal SortDirection sortDirection;
        internal bool grouped;
        private UITypeEditor filter;
        private IFormat format;

        public Column() : this(null, null) { }
        public Column(string id) : this(id, null) { }
        public Column(string id, string name)
        {
            Id = id;
            this.name = name;
            Appearance = new ColumnAppearance();
            Adjustable = true; Configurable = true; Groupable = true; Movable = true; Resizable = true; Sortable = true;
            SummaryColor = SystemColors.ControlText;
        }

        public string Id { get; set; }
        /// <summary>The caption; the id when none is set.</summary>
        public string Name { get { return name ?? Id; } set { name = value; Invalidate(); } }
        public Header Header { get { return header; } }
        public Grid Grid { get { return header == null ? null : header.grid; } }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(4, value); if (header != null) header.Changed(false); }
        }
        public bool Visible { get { return visible; } set { visible = value; if (header != null) header.Changed(false); } }
        public bool Editable { get; set; }
        public bool Adjustable { get; set; }
        public bool Configurable { get; set; }
        public bool Groupable { get; set; }
        public bool Movable { get; set; }
        public bool Resizable { get; set; }
        public bool Sortable { get; set; }
        public Color SummaryColor { get; set; }
        public ColumnAppearance Appearance { get; private set; }

        private string footerText;
        /// <summary>Text shown under the column in the footer row.</summary>
        public string FooterText { get { return footerText; } set { footerText = value; if (header != null) header.Changed(false); } }

        public IFormat Format { get { return format; } set { format = value; Invalidate(); } }

        /// <summary>In-place editor of the cells (null: a text box).</summary>
        public UITypeEditor Editor { get; set; }

        /// <summary>Header filter (a UITypeEditor implementing IFilter).</summary>
        public UITypeEditor Filter
        {
            get { return filter; }
            set
            {
                var oldF = filter as IFilter;
                if (oldF != null) oldF.FilterUpdated -= FilterUpdatedHandler;
                var oldC = filter as Dapfor.Net.Filters.ColumnFilter;
                if (oldC != null && oldC.Column == this) oldC.Column = null;
                filter = value;
                var cf = value as Dapfor.Net.Filters.ColumnFilter;
                if (cf != null) cf.Column = this;
                var f = value as IFilter;
                if (f != null) f.FilterUpdated += FilterUpdatedHandler;
                Invalidate();
            }
        }

        private void FilterUpdatedHandler(object sender, EventArgs e)
        {
            if (Grid != null) Grid.FilterRefresh();
        }

        internal bool FilterActive
        {
            get
            {
                var cf = filter as Dapfor.Net.Filters.ColumnFilter;
                return cf != null && cf.IsActive;
            }
        }

        /// <summary>Sort direction; setting one sorts the grid (added after the columns sorted already).</summary>
        public SortDirection SortDirection
        {
            get { return sortDirection; }
            set
            {
                sortDirection = value;
                if (header == null) return;
                header.sorted.Remove(this);
                if (value != SortDirection.None)
                {
                    if (header.grid != null && !header.grid.Sort.MultipleEnabled)
                    {
                        foreach (Column c in header.sorted) c.sortDirection = SortDirection.None;
                        header.sorted.Clear();
                    }
                    header.sorted.Add(this);
                }
                header.Changed(true);
            }
        }

        /// <summary>Whether rows are grouped by this column (in the order the columns were grouped).</summary>
        public bool Grouped
        {
            get { return grouped; }
            set
            {
                grouped = value;
                if (header == null) return;
                header.grouped.Remove(this);
                if (value) header.grouped.Add(this);
                header.Changed(true);
            }
        }

        /// <summary>Position among the header's columns as displayed.</summary>
        public int VisibleIndex
        {
            get { return header == null ? -1 : header.order.IndexOf(this); }
            set
            {
                if (header == null) return;
                header.order.Remove(this);
                header.order.Insert(Math.Max(0, Math.Min(value, header.order.Count)), this);
                header.Changed(false);
            }
        }

        public void Adjust(bool caption, bool visibleRowsOnly)
        {
            int w = MeasureOptimalCellWidth(visibleRowsOnly);
            if (caption) w = Math.Max(w, MeasureOptimalCaptionWidth());
            Width = Math.Max(20, w);
        }

        public int MeasureOptimalCaptionWidth()
        {
            Grid g = Grid;
            Font f = g != null ? g.Font : Control.DefaultFont;
            int extra = 8 + (filter != null ? Grid.FilterGlyph : 0) + (sortDirection != SortDirection.None ? 12 : 0);
            return TextRenderer.MeasureText(Name ?? "", f).Width + extra;
        }

        /// <summary>Widest cell text among all rows, or among the rows on screen.</summary>
        public int MeasureOptimalCellWidth(bool visibleRowsOnly)
        {
            Grid g = Grid;
            if (g == null) return 20;
            int w = 20;
            Font f = g.Font;
            int n = 0;
            using (var bmp = new Bitmap(1, 1))
            using (var gr = Graphics.FromImage(bmp))
            {
                var seen = new HashSet<string>();
                foreach (Row r in visibleRowsOnly ? g.RowsOnScreen() : (IEnumerable<Row>)g.Rows)
                {
                    if (r.IsGroup) continue;
                    Cell c = r[Id];
                    if (c == null) continue;
                    object v = c.Value;
                    string t = c.Text ?? "";
                    if (!seen.Add(t)) continue;
                    int cw = v is bool ? 20 : (int)Math.Ceiling(gr.MeasureString(t, f).Width) + 8;
                    if (cw > w) w = cw;
                    if (++n > 2000) break;
                }
            }
            return Math.Min(w, 600);
        }

        internal void Invalidate()
        {
            Grid g = Grid;
            if (g != null) g.InvalidateSafe();
        }

        public override string ToString() { return Name; }
    }

    /// <summary>A row: a data row, a group row or the new-row inserter.</summary>
    public class Row
    {
        internal Grid grid;
        internal object data;          // DataRowView or list item
        internal bool selected;
        internal Row parent;
        internal List<Row> children;   // group rows only
        internal Column groupColumn;
        internal object groupValue;
        internal bool expanded = true;
        internal bool inserter;
        internal int height = -1;
        internal int level;
        private Appearance appearance;

        internal Row(Grid grid, object data) { this.grid = grid; this.data = data; }

        public Grid Grid { get { return grid; } }

        /// <summary>The bound object: the DataRowView of a DataTable row or the list item.</summary>
        public object DataObject { get { return data; } }

        /// <summary>The grid's data source that holds the row.</summary>
        public object DataSource { get { return grid == null || data == null ? null : grid.DataSource; } }

        /// <summary>Index of the row in the bound DataTable or list; -1 for group rows.</summary>
        public int DataSourceIndex { get { return grid == null || data == null ? -1 : grid.IndexInSource(data); } }

        public bool IsGroup { get { return children != null; } }
        public bool IsDataInserter { get { return inserter; } }
        public Row Parent { get { return parent; } }
        public int Level { get { return level; } }
        public object Tag { get; set; }

        public IList<Row> Children { get { return children != null ? children.AsReadOnly() : new List<Row>().AsReadOnly(); } }

        /// <summary>Children that the filters let through.</summary>
        public IList<Row> VisibleChildren
        {
            get
            {
                var l = new List<Row>();
                if (children != null) foreach (Row r in children) if (grid == null || grid.IsVisible(r)) l.Add(r);
                return l.AsReadOnly();
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { if (expanded == value) return; expanded = value; if (grid != null) grid.ExpansionChanged(this); }
        }

        public bool Selected
        {
            get { return selected; }
            set { if (grid != null) grid.SetSelected(this, value); else selected = value; }
        }

        public int Height
        {
            get { return height > 0 ? height : (grid != null ? grid.DefaultRowHeight : 18); }
            set { height = value; if (grid != null) grid.LayoutChanged(); }
        }

        /// <summary>Colours of this row (empty colours take the grid's).</summary>
        public Appearance Appearance
        {
            get { if (appearance == null) appearance = new Appearance(); return appearance; }
        }
        internal Appearance AppearanceOrNull { get { return appearance; } }

        /// <summary>Text of a group row: caption, value and count.</summary>
        public string GroupText
        {
            get
            {
                if (groupColumn == null) return null;
                string v = groupColumn.Format != null ? groupColumn.Format.Format(groupValue) : Grid.ValueText(groupValue);
                return groupColumn.Name + ": " + v + " (" + CountLeafs() + ")";
            }
        }

        private int CountLeafs()
        {
            int n = 0;
            foreach (Row r in children) n += r.IsGroup ? r.CountLeafs() : 1;
            return n;
        }

        /// <summary>The cell of a column or data field, or null when the row has no such field.</summary>
        public Cell this[string id]
        {
            get
            {
                Column col = grid != null && grid.Headers.Count > 0 ? grid.Headers[0][id] : null;
                if (col == null && (grid == null || IsGroup || !grid.HasField(data, id))) return null;
                return new Cell(this, col, id);
            }
        }

        /// <summary>The cell in the column at a position of the header.</summary>
        public Cell this[int index]
        {
            get
            {
                Column col = grid.Headers[0][index];
                return new Cell(this, col, col.Id);
            }
        }

        internal object GetValue(string id)
        {
            if (IsGroup) return groupColumn != null && groupColumn.Id == id ? groupValue : null;
            if (inserter) return grid.InserterValue(id);
            return grid == null ? null : grid.GetFieldValue(data, id);
        }

        public void EnsureVisible()
        {
            if (grid != null) grid.EnsureVisible(this);
        }

        public void Invalidate()
        {
            if (grid != null) grid.InvalidateRow(this);
        }

        public override string ToString() { return IsGroup ? GroupText : Convert.ToString(data); }
    }

    /// <summary>A cell: a row and a column (or data field).</summary>
    public class Cell
    {
        private readonly string id;

        internal Cell(Row row, Column column, string id)
        {
            Row = row; Column = column; this.id = id;
        }

        public Row Row { get; private set; }
        public Column Column { get; private set; }
        public Grid Grid { get { return Row.Grid; } }

        public object Value
        {
            get { return Row.GetValue(id); }
            set { Row.grid.SetCellValue(this, value); }
        }

        internal string Id { get { return id; } }

        /// <summary>The value as shown (formatted by the column's Format).</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if (Column != null && Column.Format != null) return Column.Format.Format(v);
                return Grid.ValueText(v);
            }
        }

        /// <summary>Bounds of the cell on the grid (client coordinates), empty when off screen.</summary>
        public Rectangle VisibleBounds { get { return Grid == null ? Rectangle.Empty : Grid.CellBounds(Row, Column); } }

        /// <summary>Colours the cell is painted with.</summary>
        public Appearance Appearance { get { return Grid.EffectiveAppearance(Row); } }

        public Dapfor.Net.Columns.IDataField DataField
        {
            get { return Row.IsGroup || Grid == null ? null : new CellDataField(this); }
        }

        /// <summary>Starts in-place editing of the cell (after the current event).</summary>
        public void Edit()
        {
            if (Grid != null) Grid.EditLater(this, Dapfor.Net.Editors.StartEditReason.Programmatically);
        }

        public void Invalidate()
        {
            if (Grid != null) Grid.InvalidateSafe(VisibleBounds);
        }

        public void ShowTooltip(string text, TimeSpan duration)
        {
            if (Grid != null) Grid.ShowTooltip(this, text, duration);
        }

        public override string ToString() { return Text; }

        private class CellDataField : Dapfor.Net.Columns.IDataField
        {
            private readonly Cell cell;
            public CellDataField(Cell cell) { this.cell = cell; }
            public string Id { get { return cell.id; } }
            public Type FieldType { get { return cell.Grid.FieldType(cell.Row.data, cell.id); } }
            public bool IsReadOnly { get { return false; } }
            public object Value { get { return cell.Value; } set { cell.Value = value; } }
        }
    }

    public class HeaderCollection : IEnumerable<Header>
    {
        private readonly Grid grid;
        private readonly List<Header> list = new List<Header>();
        internal HeaderCollection(Grid grid) { this.grid = grid; }
        public int Count { get { return list.Count; } }
        public Header this[int index] { get { return list[index]; } }
        public void Add(Header header)
        {
            header.grid = grid;
            list.Add(header);
            grid.Rebuild();
        }
        public void Clear()
        {
            foreach (Header h in list) h.grid = null;
            list.Clear();
            grid.Rebuild();
        }
        public IEnumerator<Header> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>The rows the filters let through, in display order, group rows included.</summary>
    public class RowCollection : IEnumerable<Row>
    {
        private readonly Grid grid;
        internal RowCollection(Grid grid) { this.grid = grid; }
        public int Count { get { return grid.rows.Count; } }
        public Row this[int index] { get { return grid.rows[index]; } }
        /// <summary>Removes all rows (and the binding to the data source).</summary>
        public void Clear() { grid.ClearRows(); }
        public IEnumerator<Row> GetEnumerator() { return ((IEnumerable<Row>)grid.rows.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Selected rows, in the order they were selected, and the selection settings.</summary>
    public class SelectionCollection : IEnumerable<Row>
    {
        private readonly Grid grid;
        internal readonly List<Row> list = new List<Row>();
        internal SelectionCollection(Grid grid)
        {
            this.grid = grid;
            Enabled = true; MultipleEnabled = true; LassoSelectionEnabled = true;
            Color = Color.FromArgb(80, 51, 153, 255);
        }
        public int Count { get { return list.Count; } }
        public Row this[int index] { get { return list[index]; } }
        public Color Color { get; set; }
        /// <summary>Whether the user may select rows with the mouse and keys.</summary>
        public bool Enabled { get; set; }
        public bool MultipleEnabled { get; set; }
        public bool LassoSelectionEnabled { get; set; }
        /// <summary>Deselects every row (raising SelectionChanged for each).</summary>
        public void Clear()
        {
            foreach (Row r in list.ToArray()) grid.SetSelected(r, false);
        }
        public IEnumerator<Row> GetEnumerator() { return ((IEnumerable<Row>)list.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Look-up of rows by their data object.</summary>
    public class DataObjectCollection
    {
        private readonly Grid grid;
        internal DataObjectCollection(Grid grid) { this.grid = grid; }
        public Row FindFirstRow(object dataObject) { return grid.FindRow(dataObject); }
        public int Count { get { return grid.allRows.Count; } }
    }

    /// <summary>Rows by their index in the data source.</summary>
    public class DataSourceRowCollection
    {
        private readonly Grid grid;
        internal DataSourceRowCollection(Grid grid) { this.grid = grid; }
        public Row this[int index] { get { return grid.RowAtSourceIndex(index); } }
        public int Count { get { return grid.allRows.Count; } }
    }

    public class GridAppearance
    {
        private readonly Grid grid;
        internal GridAppearance(Grid grid)
        {
            this.grid = grid;
            EvenRows = new Appearance(Color.Empty, Color.Empty);
            OddRows = new Appearance(Color.Empty, Color.Empty);
            HorizontalLines = true; VerticalLines = true; HorizontalFullSizeLines = true;
            VerticalLinesColor = Color.Gainsboro;
            HorizontalLinesColor = Color.Gainsboro;
        }
        public Appearance EvenRows { get; set; }
        public Appearance OddRows { get; set; }
        public bool HorizontalLines { get; set; }
        public bool VerticalLines { get; set; }
        public bool HorizontalFullSizeLines { get; set; }
        public Color VerticalLinesColor { get; set; }
        public Color HorizontalLinesColor { get; set; }
    }

    public class DataConnectionSettings
    {
        internal DataConnectionSettings() { AllowNew = true; AllowEdit = true; AllowDelete = true; }
        /// <summary>Whether a new-row inserter is offered (DataTable and bindable lists).</summary>
        public bool AllowNew { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowDelete { get; set; }
    }

    public class DragAndDropSettings
    {
        internal DragAndDropSettings()
        {
            AllowedDragEffects = DragDropEffects.Copy | DragDropEffects.Move;
            AllowedDropEffects = DragDropEffects.Copy | DragDropEffects.Move;
            EnsureVisibleDroppingRow = true; ExpandTargetRowAfterDropping = true; LinkWithHierarchy = true;
        }
        /// <summary>Whether rows may be dragged out of the grid.</summary>
        public bool Enabled { get; set; }
        public DragDropEffects AllowedDragEffects { get; set; }
        public DragDropEffects AllowedDropEffects { get; set; }
        public bool EnsureVisibleDroppingRow { get; set; }
        public bool ExpandTargetRowAfterDropping { get; set; }
        public bool LinkWithHierarchy { get; set; }
    }

    public class EditInPlaceSettings
    {
        internal EditInPlaceSettings() { Enabled = true; AdjustAfterEdit = true; HotFrameColor = Color.Empty; }
        public bool Enabled { get; set; }
        public bool AdjustAfterEdit { get; set; }
        public Color HotFrameColor { get; set; }
    }

    public class FocusSettings
    {
        internal FocusSettings() { Mode = FocusMode.Row; Color = Color.FromArgb(10, 51, 153, 255); }
        public Color Color { get; set; }
        public FocusMode Mode { get; set; }
    }

    public class HierarchySettings
    {
        internal HierarchySettings() { ButtonBehaviour = ExpansionButtonBehaviour.DisplayIfChildrenPresent; ButtonWidth = 16; EnableHierarchicalLines = true; }
        public ExpansionButtonBehaviour ButtonBehaviour { get; set; }
        public bool EnableHierarchicalFields { get; set; }
        public bool EnableHierarchicalLines { get; set; }
        public int ButtonWidth { get; set; }
    }

    public class HighlightingSettings
    {
        internal HighlightingSettings() { Enabled = true; }
        public bool Enabled { get; set; }
    }

    public class RowSelectorSettings
    {
        internal RowSelectorSettings() { Width = 14; }
        public bool Visible { get; set; }
        public int Width { get; set; }
    }

    public class SortSettings
    {
        internal SortSettings() { MultipleEnabled = true; }
        public bool MultipleEnabled { get; set; }
    }

    public class TooltipSettings
    {
        public bool IsBalloon { get; set; }
    }

    /// <summary>Hit tests returning rows and columns.</summary>
    public class HitTestSettings
    {
        private readonly Grid grid;
        internal HitTestSettings(Grid grid) { this.grid = grid; }
        /// <summary>The row (data or group row) at a point, or null.</summary>
        public Row RowTest(Point point) { return grid.RowAt(point); }
        /// <summary>The column whose caption is at a point, or null.</summary>
        public Column ColumnTest(Point point) { return grid.HeaderColumnAt(point); }
        /// <summary>The cell at a point, or null.</summary>
        public Cell CellTest(Point point) { return grid.CellAt(point); }
    }
}
