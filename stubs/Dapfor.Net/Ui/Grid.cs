// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// the grid control. A Windows Forms control that paints itself: a header with captions, sort
// and filter marks, rows bound to a DataTable or a list, group rows, a new-row inserter, a
// footer, selection, in-place editing, hit tests and drag and drop of rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using Dapfor.Net.Editors;

namespace Dapfor.Net.Ui
{
    public class Grid : Control, ISupportInitialize
    {
        internal const int FilterGlyph = 14;
        private const int LevelIndent = 16;

        // binding
        private object dataSource;
        private DataView view;
        private IList list;
        private Type itemType;
        private IBindingList bindingList;
        internal List<Row> allRows = new List<Row>();                   // data rows in source order
        private Dictionary<object, Row> map = new Dictionary<object, Row>(new RefComparer());
        internal List<Row> rows = new List<Row>();                      // filtered, sorted, grouped
        private List<Row> display = new List<Row>();                    // rows shown (groups expanded)
        private Row inserterRow;
        private readonly Dictionary<string, bool> collapsed = new Dictionary<string, bool>();
        private IFilter filter;
        private int initCount;

        // view state
        private readonly VScrollBar vbar = new VScrollBar();
        private readonly HScrollBar hbar = new HScrollBar();
        private int firstRow;
        private int xOffset;
        private Row focusRow;
        private Column focusColumn;
        private Row anchorRow;
        private ToolTip toolTip;
        private ContextMenuStrip headerMenu;

        // mouse state
        private Point downPoint;
        private Row downRow;
        private bool pendingSelect;
        private bool lasso;
        private Column resizeColumn;
        private int resizeStartX, resizeStartWidth;
        private Column pressedColumn;
        private Row dropTarget;

        // editing
        private GridEditorService editService;
        internal GridEditorService dropDownService;

        public Grid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Headers = new HeaderCollection(this);
            Rows = new RowCollection(this);
            Selection = new SelectionCollection(this);
            DataObjects = new DataObjectCollection(this);
            DataSourceRows = new DataSourceRowCollection(this);
            Appearance = new GridAppearance(this);
            DataConnection = new DataConnectionSettings();
            DragAndDrop = new DragAndDropSettings();
            EditInPlace = new EditInPlaceSettings();
            FocusSettings = new FocusSettings();
            FooterAppearance = new Appearance(SystemColors.ControlText, SystemColors.Control);
            Hierarchy = new HierarchySettings();
            Highlighting = new HighlightingSettings();
            HitTests = new HitTestSettings(this);
            RowSelector = new RowSelectorSettings();
            Sort = new SortSettings();
            Tooltips = new TooltipSettings();
            vbar.Dock = DockStyle.Right;
            hbar.Dock = DockStyle.Bottom;
            vbar.Visible = hbar.Visible = false;
            vbar.Scroll += (s, e) => { firstRow = Math.Max(0, e.NewValue); Invalidate(); };
            hbar.Scroll += (s, e) => { xOffset = Math.Max(0, e.NewValue); Invalidate(); };
            Controls.Add(vbar);
            Controls.Add(hbar);
        }

        protected override Size DefaultSize { get { return new Size(200, 150); } }

        #region public members

        public HeaderCollection Headers { get; private set; }
        public RowCollection Rows { get; private set; }
        public SelectionCollection Selection { get; private set; }
        public DataObjectCollection DataObjects { get; private set; }
        public DataSourceRowCollection DataSourceRows { get; private set; }
        public GridAppearance Appearance { get; private set; }
        public DataConnectionSettings DataConnection { get; private set; }
        public DragAndDropSettings DragAndDrop { get; private set; }
        public EditInPlaceSettings EditInPlace { get; private set; }
        public FocusSettings FocusSettings { get; private set; }
        public Appearance FooterAppearance { get; set; }
        public HierarchySettings Hierarchy { get; private set; }
        public HighlightingSettings Highlighting { get; private set; }
        public HitTestSettings HitTests { get; private set; }
        public RowSelectorSettings RowSelector { get; private set; }
        public SortSettings Sort { get; private set; }
        public TooltipSettings Tooltips { get; private set; }

        public event EventHandler<GridCellEventArgs> CellClicked;
        public event EventHandler<GridCellEventArgs> CellEnter;
        public event EventHandler<GridCellEditableEventArgs> CellEditor;
        public event EventHandler<GridCellEndEditEventArgs> CellEndEdit;
        public event EventHandler<ValidateCellEventArgs> ValidateCell;
        public event EventHandler<PaintCellEventArgs> PaintCell;
        public event EventHandler<PaintRowEventArgs> PaintRow;
        public event EventHandler<GridRowEventArgs> SelectionChanged;
        public event EventHandler<GridRowSelectionEventArgs> SelectionChanging;
        public event EventHandler<GridRowEventArgs> RowUpdated;
        public event EventHandler<GridRowEventArgs> RowAdded;
        public event EventHandler<GridRowEventArgs> RowRemoved;
        public event EventHandler<DragContentBeginEventArgs> DragBegin;
        public event EventHandler<DragContentEventArgs> DragOverContent;
        public event EventHandler<DragDropContentEventArgs> DragDropContent;

        /// <summary>A DataTable (or DataView), a list of objects, or null.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (IsHandleCreated && InvokeRequired) { Invoke((MethodInvoker)(() => DataSource = value)); return; }
                Bind(value);
            }
        }

        /// <summary>Grid-wide row filter (true from IsFiltered hides the row).</summary>
        public IFilter Filter
        {
            get { return filter; }
            set
            {
                if (filter != null) filter.FilterUpdated -= FilterUpdatedHandler;
                filter = value;
                if (filter != null) filter.FilterUpdated += FilterUpdatedHandler;
                Rebuild();
            }
        }

        private void FilterUpdatedHandler(object sender, EventArgs e) { FilterRefresh(); }

        /// <summary>Evaluates the filters again.</summary>
        public void FilterRefresh()
        {
            if (IsHandleCreated && InvokeRequired) { BeginInvoke((MethodInvoker)FilterRefresh); return; }
            Rebuild();
        }

        public void BeginInit() { initCount++; }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) Rebuild();
        }

        /// <summary>Ends the in-place editing (the edited value is kept).</summary>
        public void StopEdit()
        {
            if (editService != null) editService.CloseCellControl(StopEditReason.GridUpdate);
            if (dropDownService != null) dropDownService.CloseDropDown();
        }

        public HitTestInfo HitTest(Point point)
        {
            if (point.Y < HeaderHeight) return HeaderColumnAt(point) != null ? HitTestInfo.Header : HitTestInfo.None;
            if (FooterVisible && point.Y >= DataBottom) return HitTestInfo.Footer;
            bool ins;
            Row r = RowAtY(point.Y, out ins);
            if (r == null) return HitTestInfo.None;
            if (ins) return HitTestInfo.Inserter;
            if (!r.IsGroup && ColumnAtX(point.X) != null) return HitTestInfo.Cell;
            return HitTestInfo.Row;
        }

        #endregion

        #region binding and rows

        private void Bind(object source)
        {
            Unbind();
            dataSource = source;
            var table = source as DataTable;
            if (table == null && source is DataView) table = ((DataView)source).Table;
            if (table != null)
            {
                view = new DataView(table, "", "", DataViewRowState.CurrentRows);
                view.ListChanged += ListChangedHandler;
            }
            else if (source is IList)
            {
                list = (IList)source;
                itemType = ItemType(list);
                bindingList = list as IBindingList;
                if (bindingList != null) bindingList.ListChanged += ListChangedHandler;
            }
            else if (source is IEnumerable)
            {
                var l = new ArrayList();
                foreach (object o in (IEnumerable)source) l.Add(o);
                list = l;
                itemType = typeof(object);
            }
            if (source != null) CreateColumnsIfNone();
            Sync(false);
            Rebuild();
        }

        private void Unbind()
        {
            if (view != null) view.ListChanged -= ListChangedHandler;
            if (bindingList != null) bindingList.ListChanged -= ListChangedHandler;
            view = null; list = null; bindingList = null; itemType = null; dataSource = null;
        }

        internal void ClearRows()
        {
            if (editService != null) editService.CloseCellControl(StopEditReason.GridUpdate);
            Unbind();
            foreach (Row r in allRows) { r.selected = false; r.grid = null; }
            Selection.list.Clear();
            allRows = new List<Row>();
            map = new Dictionary<object, Row>(new RefComparer());
            focusRow = anchorRow = downRow = null;
            firstRow = 0;
            Rebuild();
        }

        private static Type ItemType(IList l)
        {
            foreach (Type i in l.GetType().GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) return i.GetGenericArguments()[0];
            return l.Count > 0 && l[0] != null ? l[0].GetType() : typeof(object);
        }

        private void CreateColumnsIfNone()
        {
            if (Headers.Count == 0) Headers.Add(new Header());
            Header h = Headers[0];
            if (h.Columns.Count > 0) return;
            if (view != null)
            {
                foreach (DataColumn c in view.Table.Columns) h.Add(new Column(c.ColumnName));
            }
            else if (itemType != null && itemType != typeof(object))
            {
                foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(itemType))
                    if (pd.IsBrowsable && pd.Attributes[typeof(Dapfor.Net.Data.HierarchicalFieldAttribute)] == null)
                        h.Add(new Column(pd.Name));
            }
        }

        private IEnumerable<object> SourceItems()
        {
            var res = new List<object>();
            if (view != null) foreach (DataRowView v in view) res.Add(v);
            else if (list != null) foreach (object o in list) res.Add(o);
            return res;
        }

        private static object Key(object data)
        {
            var v = data as DataRowView;
            return v != null ? v.Row : data;
        }

        /// <summary>Brings the rows in line with the data source (added / removed items).</summary>
        private void Sync(bool raise)
        {
            var newRows = new List<Row>();
            var newMap = new Dictionary<object, Row>(new RefComparer());
            var added = new List<Row>();
            foreach (object o in SourceItems())
            {
                object k = Key(o);
                if (k == null || newMap.ContainsKey(k)) continue;
                Row r;
                if (!map.TryGetValue(k, out r)) { r = new Row(this, o); added.Add(r); }
                else r.data = o;
                newRows.Add(r);
                newMap.Add(k, r);
            }
            var removed = new List<Row>();
            foreach (Row r in allRows) if (!newMap.ContainsKey(Key(r.data))) removed.Add(r);
            allRows = newRows;
            map = newMap;
            foreach (Row r in removed)
            {
                if (r.selected) { r.selected = false; Selection.list.Remove(r); if (raise) OnSelectionChanged(r); }
                if (focusRow == r) focusRow = null;
                if (raise) Raise(RowRemoved, new GridRowEventArgs(r));
                r.grid = null;
            }
            if (raise) foreach (Row r in added) Raise(RowAdded, new GridRowEventArgs(r));
        }

        private void ListChangedHandler(object sender, ListChangedEventArgs e)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                // changes made on another thread: one resynchronisation on the grid's thread
                if (e.ListChangedType == ListChangedType.ItemChanged) { InvalidateSafe(); return; }
                if (!syncPending)
                {
                    syncPending = true;
                    BeginInvoke((MethodInvoker)(() => { syncPending = false; Sync(true); Rebuild(); }));
                }
                return;
            }
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    if (!AppendAdded(e.NewIndex)) goto default;
                    break;
                case ListChangedType.ItemChanged:
                    if (e.NewIndex >= 0)
                    {
                        object o = view != null ? (e.NewIndex < view.Count ? view[e.NewIndex] : null) : (list != null && e.NewIndex < list.Count ? list[e.NewIndex] : null);
                        Row r;
                        if (o != null && map.TryGetValue(Key(o), out r)) { Raise(RowUpdated, new GridRowEventArgs(r)); InvalidateRow(r); }
                    }
                    break;
                case ListChangedType.ItemMoved:
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                    InvalidateSafe();
                    break;
                default:
                    Sync(true);
                    Rebuild();
                    break;
            }
        }

        private bool syncPending;

        /// <summary>Adds a new source item at the end when no sort or grouping decides its place.</summary>
        private bool AppendAdded(int index)
        {
            Header h = Headers.Count > 0 ? Headers[0] : null;
            if (h != null && (h.sorted.Count > 0 || h.grouped.Count > 0)) return false;
            object o = view != null ? (index >= 0 && index < view.Count ? view[index] : null)
                : (list != null && index >= 0 && index < list.Count ? list[index] : null);
            if (o == null) return false;
            object k = Key(o);
            if (map.ContainsKey(k)) return true;
            if (view != null ? index != view.Count - 1 : index != list.Count - 1) return false;
            var r = new Row(this, o);
            allRows.Add(r);
            map.Add(k, r);
            Raise(RowAdded, new GridRowEventArgs(r));
            if (!FilteredOut(r)) { rows.Add(r); display.Add(r); }
            LayoutChanged();
            return true;
        }

        internal bool HasField(object data, string id)
        {
            if (id == null || data == null) return false;
            var v = data as DataRowView;
            if (v != null) return v.Row.Table.Columns.Contains(id);
            return Property(data, id) != null;
        }

        private PropertyDescriptor Property(object data, string id)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(data)[id];
            if (pd != null || itemType == null) return pd;
            pd = TypeDescriptor.GetProperties(itemType)[id];
            if (pd != null) return pd;
            foreach (Type i in itemType.GetInterfaces())
            {
                pd = TypeDescriptor.GetProperties(i)[id];
                if (pd != null) return pd;
            }
            return null;
        }

        internal object GetFieldValue(object data, string id)
        {
            if (data == null || id == null) return null;
            var v = data as DataRowView;
            if (v != null)
            {
                DataRow r = v.Row;
                int c = r.Table.Columns.IndexOf(id);
                if (c < 0) return null;
                if (r.RowState == DataRowState.Deleted) return r[c, DataRowVersion.Original];
                if (r.RowState == DataRowState.Detached) return r.HasVersion(DataRowVersion.Proposed) ? r[c, DataRowVersion.Proposed] : null;
                return r[c];
            }
            PropertyDescriptor pd = Property(data, id);
            try { return pd == null ? null : pd.GetValue(data); }
            catch (Exception) { return null; }
        }

        internal Type FieldType(object data, string id)
        {
            if (inserterRow != null && data == null && view != null)
            {
                int c = view.Table.Columns.IndexOf(id);
                return c < 0 ? null : view.Table.Columns[c].DataType;
            }
            var v = data as DataRowView;
            if (v != null)
            {
                int c = v.Row.Table.Columns.IndexOf(id);
                return c < 0 ? null : v.Row.Table.Columns[c].DataType;
            }
            if (data == null) return null;
            PropertyDescriptor pd = Property(data, id);
            return pd == null ? null : pd.PropertyType;
        }

        private void SetFieldValue(object data, string id, object value)
        {
            var v = data as DataRowView;
            if (v != null)
            {
                v.Row[id] = value ?? DBNull.Value;
                return;
            }
            PropertyDescriptor pd = Property(data, id);
            if (pd == null) throw new ArgumentException("No field " + id);
            if (value == DBNull.Value) value = null;
            if (value != null && !pd.PropertyType.IsInstanceOfType(value))
            {
                Type t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                value = value is IConvertible && typeof(IConvertible).IsAssignableFrom(t) ? Convert.ChangeType(value, t, CultureInfo.CurrentCulture) : value;
            }
            pd.SetValue(data, value);
        }

        internal object InserterValue(string id) { return null; }

        internal int IndexInSource(object data)
        {
            var v = data as DataRowView;
            if (v != null) return v.Row.Table.Rows.IndexOf(v.Row);
            return list != null ? list.IndexOf(data) : -1;
        }

        internal Row RowAtSourceIndex(int index)
        {
            object k = null;
            if (view != null) { if (index >= 0 && index < view.Table.Rows.Count) k = view.Table.Rows[index]; }
            else if (list != null && index >= 0 && index < list.Count) k = list[index];
            Row r;
            return k != null && map.TryGetValue(k, out r) ? r : null;
        }

        internal Row FindRow(object dataObject)
        {
            if (dataObject == null) return null;
            Row r;
            if (map.TryGetValue(Key(dataObject), out r)) return r;
            foreach (Row x in allRows) if (Equals(x.data, dataObject)) return x;
            return null;
        }

        internal IEnumerable<Row> AllDataRows { get { return allRows.ToArray(); } }

        internal bool IsVisible(Row r) { return r.IsGroup || !FilteredOut(r); }

        private bool FilteredOut(Row r)
        {
            try
            {
                if (filter != null && filter.IsFiltered(r)) return true;
                if (Headers.Count > 0)
                    foreach (Column c in Headers[0].Columns)
                    {
                        var f = c.Filter as IFilter;
                        if (f != null && f.IsFiltered(r)) return true;
                    }
            }
            catch (Exception) { }
            return false;
        }

        internal static string ValueText(object v)
        {
            if (v == null || v == DBNull.Value) return string.Empty;
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        internal static int CompareValues(object a, object b)
        {
            bool na = a == null || a == DBNull.Value, nb = b == null || b == DBNull.Value;
            if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        /// <summary>Filters, sorts and groups the rows again.</summary>
        internal void Rebuild()
        {
            Header h = Headers.Count > 0 ? Headers[0] : null;
            var data = new List<Row>();
            foreach (Row r in allRows)
            {
                r.parent = null; r.level = 0;
                if (!FilteredOut(r)) data.Add(r);
            }
            if (h != null && h.sorted.Count > 0)
            {
                var sortCols = h.sorted.ToArray();
                var idx = new Dictionary<Row, int>();
                for (int i = 0; i < data.Count; i++) idx[data[i]] = i;
                var values = new Dictionary<Row, object[]>();
                foreach (Row r in data)
                {
                    var vals = new object[sortCols.Length];
                    for (int i = 0; i < sortCols.Length; i++) vals[i] = r.GetValue(sortCols[i].Id);
                    values[r] = vals;
                }
                data.Sort((x, y) =>
                {
                    object[] vx = values[x], vy = values[y];
                    for (int i = 0; i < sortCols.Length; i++)
                    {
                        int c = CompareValues(vx[i], vy[i]);
                        if (c != 0) return sortCols[i].SortDirection == SortDirection.Descending ? -c : c;
                    }
                    return idx[x].CompareTo(idx[y]);
                });
            }
            var flat = new List<Row>();
            if (h != null && h.grouped.Count > 0)
                foreach (Row g in Group(data, h.grouped, 0, null, "")) Flatten(g, flat);
            else
                flat.AddRange(data);
            rows = flat;

            // rows no longer shown are deselected
            var shown = new HashSet<Row>(flat);
            foreach (Row r in Selection.list.ToArray())
                if (!shown.Contains(r)) SetSelected(r, false);
            if (focusRow != null && !shown.Contains(focusRow) && !focusRow.inserter) focusRow = null;

            bool canAdd = DataConnection.AllowNew && (view != null || (bindingList != null && bindingList.AllowNew));
            if (canAdd && inserterRow == null) inserterRow = new Row(this, null) { inserter = true };
            if (!canAdd) inserterRow = null;
            UpdateDisplay();
        }

        private List<Row> Group(List<Row> data, List<Column> cols, int level, Row parent, string path)
        {
            Column gc = cols[level];
            var groups = new List<Row>();
            var byValue = new List<KeyValuePair<object, List<Row>>>();
            var buckets = new Dictionary<object, List<Row>>();
            foreach (Row r in data)
            {
                object v = r.GetValue(gc.Id) ?? DBNull.Value;
                List<Row> bucket;
                if (!buckets.TryGetValue(v, out bucket))
                {
                    bucket = new List<Row>();
                    buckets.Add(v, bucket);
                    byValue.Add(new KeyValuePair<object, List<Row>>(v, bucket));
                }
                bucket.Add(r);
            }
            byValue.Sort((a, b) => gc.SortDirection == SortDirection.Descending ? CompareValues(b.Key, a.Key) : CompareValues(a.Key, b.Key));
            foreach (var kv in byValue)
            {
                string p = path + "/" + gc.Id + "=" + ValueText(kv.Key);
                var g = new Row(this, null) { groupColumn = gc, groupValue = kv.Key, parent = parent, level = level, children = new List<Row>() };
                g.expanded = !collapsed.ContainsKey(p);
                g.Tag = p;
                if (level + 1 < cols.Count)
                    g.children.AddRange(Group(kv.Value, cols, level + 1, g, p));
                else
                    foreach (Row r in kv.Value) { r.parent = g; r.level = level + 1; g.children.Add(r); }
                groups.Add(g);
            }
            return groups;
        }

        private static void Flatten(Row r, List<Row> into)
        {
            into.Add(r);
            if (r.children != null) foreach (Row c in r.children) Flatten(c, into);
        }

        internal void ExpansionChanged(Row r)
        {
            string p = r.Tag as string;
            if (p != null) { if (r.expanded) collapsed.Remove(p); else collapsed[p] = true; }
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            var d = new List<Row>();
            foreach (Row r in rows)
            {
                bool hidden = false;
                for (Row p = r.parent; p != null; p = p.parent) if (!p.expanded) { hidden = true; break; }
                if (!hidden) d.Add(r);
            }
            display = d;
            LayoutChanged();
        }

        #endregion

        #region selection and focus

        internal void SetSelected(Row row, bool value)
        {
            if (row.selected == value || row.inserter) return;
            if (value && !Selection.MultipleEnabled)
                foreach (Row r in Selection.list.ToArray()) if (r != row) SetSelected(r, false);
            Raise(SelectionChanging, new GridRowSelectionEventArgs(row, value));
            if (row.selected == value) return;
            row.selected = value;
            if (value) { Selection.list.Add(row); focusRow = row; }
            else Selection.list.Remove(row);
            InvalidateRow(row);
            OnSelectionChanged(row);
        }

        private void OnSelectionChanged(Row row)
        {
            Raise(SelectionChanged, new GridRowEventArgs(row));
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null) handler(this, args);
        }

        private void SetFocus(Row row, Column col)
        {
            bool changed = row != focusRow || (col != null && col != focusColumn);
            focusRow = row;
            if (col != null) focusColumn = col;
            if (changed && row != null && focusColumn != null && !row.IsGroup)
                Raise(CellEnter, new GridCellEventArgs(new Cell(row, focusColumn, focusColumn.Id)));
            Invalidate();
        }

        private void SelectOnly(Row row)
        {
            foreach (Row r in Selection.list.ToArray()) if (r != row) SetSelected(r, false);
            if (row != null) SetSelected(row, true);
        }

        #endregion

        #region layout

        internal int HeaderHeight { get { return Font.Height + 8; } }
        internal int DefaultRowHeight { get { return Font.Height + 5; } }
        private int SelectorWidth { get { return RowSelector.Visible ? RowSelector.Width : 0; } }
        private int GroupLevels { get { return Headers.Count > 0 ? Headers[0].grouped.Count : 0; } }
        private int ColumnsLeft { get { return SelectorWidth + GroupLevels * LevelIndent; } }
        private int AreaWidth { get { return ClientSize.Width - (vbar.Visible ? vbar.Width : 0); } }
        private bool FooterVisible
        {
            get
            {
                if (Headers.Count == 0) return false;
                foreach (Column c in Headers[0].Columns) if (c.Visible && c.FooterText != null) return true;
                return false;
            }
        }
        private int DataTop { get { return HeaderHeight + (inserterRow != null ? DefaultRowHeight : 0); } }
        private int DataBottom { get { return ClientSize.Height - (hbar.Visible ? hbar.Height : 0) - (FooterVisible ? DefaultRowHeight + 2 : 0); } }

        /// <summary>Visible columns with their display x (client coordinates) and width.</summary>
        private List<KeyValuePair<Column, Rectangle>> ColumnLayout()
        {
            var res = new List<KeyValuePair<Column, Rectangle>>();
            if (Headers.Count == 0) return res;
            Header h = Headers[0];
            IList<Column> cols = h.VisibleColumns;
            var widths = new int[cols.Count];
            int sum = 0;
            for (int i = 0; i < cols.Count; i++) { widths[i] = cols[i].Width; sum += widths[i]; }
            int avail = AreaWidth - ColumnsLeft;
            if (cols.Count > 0 && sum < avail)
            {
                if (h.StretchMode == ColumnStretchMode.Last || h.StretchMode == ColumnStretchMode.LastColumn)
                    widths[cols.Count - 1] += avail - sum;
                else if (h.StretchMode == ColumnStretchMode.All || h.StretchMode == ColumnStretchMode.Column)
                {
                    int rest = avail;
                    for (int i = 0; i < cols.Count; i++)
                    {
                        widths[i] = i == cols.Count - 1 ? rest : widths[i] * avail / Math.Max(1, sum);
                        rest -= widths[i];
                    }
                }
            }
            int x = ColumnsLeft - xOffset;
            for (int i = 0; i < cols.Count; i++)
            {
                res.Add(new KeyValuePair<Column, Rectangle>(cols[i], new Rectangle(x, 0, widths[i], 0)));
                x += widths[i];
            }
            return res;
        }

        private int TotalColumnsWidth()
        {
            int w = ColumnsLeft;
            if (Headers.Count > 0) foreach (Column c in Headers[0].VisibleColumns) w += c.Width;
            return w;
        }

        internal void LayoutChanged()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) { BeginInvoke((MethodInvoker)LayoutChanged); return; }
            if (initCount > 0) return;
            UpdateScrollBars();
            Invalidate();
        }

        private int RowsFitting()
        {
            int h = DataBottom - DataTop;
            return Math.Max(1, h / Math.Max(1, DefaultRowHeight));
        }

        private void UpdateScrollBars()
        {
            int total = TotalColumnsWidth();
            bool needH = total > ClientSize.Width - (display.Count > RowsFitting() ? vbar.Width : 0);
            hbar.Visible = needH;
            int fit = RowsFitting();
            bool needV = display.Count > fit;
            vbar.Visible = needV;
            if (needV)
            {
                vbar.Minimum = 0;
                vbar.LargeChange = fit;
                vbar.SmallChange = 1;
                vbar.Maximum = display.Count - 1;
                firstRow = Math.Max(0, Math.Min(firstRow, display.Count - fit));
                vbar.Value = firstRow;
            }
            else firstRow = 0;
            if (needH)
            {
                int page = Math.Max(1, AreaWidth);
                hbar.Minimum = 0;
                hbar.LargeChange = page;
                hbar.SmallChange = 20;
                hbar.Maximum = total;
                xOffset = Math.Max(0, Math.Min(xOffset, total - page));
                hbar.Value = xOffset;
            }
            else xOffset = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (IsHandleCreated) UpdateScrollBars();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateScrollBars();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutChanged();
        }

        /// <summary>The row at a height: the inserter or a displayed row.</summary>
        private Row RowAtY(int y, out bool isInserter)
        {
            isInserter = false;
            if (y < HeaderHeight || y >= DataBottom) return null;
            if (inserterRow != null && y < DataTop) { isInserter = true; return inserterRow; }
            int top = DataTop;
            var d = display;
            for (int i = firstRow; i < d.Count; i++)
            {
                int h = d[i].Height;
                if (y < top + h) return d[i];
                top += h;
                if (top > DataBottom) break;
            }
            return null;
        }

        private Column ColumnAtX(int x)
        {
            foreach (var kv in ColumnLayout())
                if (x >= kv.Value.X && x < kv.Value.Right) return kv.Key;
            return null;
        }

        internal Row RowAt(Point p)
        {
            bool ins;
            Row r = RowAtY(p.Y, out ins);
            return ins ? null : r;
        }

        internal Column HeaderColumnAt(Point p)
        {
            if (p.Y < 0 || p.Y >= HeaderHeight) return null;
            return ColumnAtX(p.X);
        }

        internal Cell CellAt(Point p)
        {
            bool ins;
            Row r = RowAtY(p.Y, out ins);
            if (r == null || r.IsGroup) return null;
            Column c = ColumnAtX(p.X);
            return c == null ? null : new Cell(r, c, c.Id);
        }

        private Rectangle RowBounds(Row row)
        {
            if (row == null) return Rectangle.Empty;
            if (row.inserter) return new Rectangle(0, HeaderHeight, AreaWidth, DefaultRowHeight);
            int top = DataTop;
            var d = display;
            for (int i = firstRow; i < d.Count && top < DataBottom; i++)
            {
                if (d[i] == row) return new Rectangle(0, top, AreaWidth, row.Height);
                top += d[i].Height;
            }
            return Rectangle.Empty;
        }

        internal Rectangle CellBounds(Row row, Column col)
        {
            Rectangle rb = RowBounds(row);
            if (rb.IsEmpty || col == null) return Rectangle.Empty;
            foreach (var kv in ColumnLayout())
                if (kv.Key == col) return new Rectangle(kv.Value.X, rb.Y, kv.Value.Width, rb.Height);
            return Rectangle.Empty;
        }

        internal IEnumerable<Row> RowsOnScreen()
        {
            var res = new List<Row>();
            int top = DataTop;
            var d = display;
            for (int i = firstRow; i < d.Count && top < Math.Max(DataBottom, DataTop + 20 * DefaultRowHeight); i++)
            {
                res.Add(d[i]);
                top += d[i].Height;
            }
            return res;
        }

        internal void EnsureVisible(Row row)
        {
            if (IsHandleCreated && InvokeRequired) { BeginInvoke((MethodInvoker)(() => EnsureVisible(row))); return; }
            for (Row p = row.parent; p != null; p = p.parent) if (!p.expanded) p.Expanded = true;
            int i = display.IndexOf(row);
            if (i < 0) return;
            int fit = RowsFitting();
            if (i < firstRow) firstRow = i;
            else if (i >= firstRow + fit) firstRow = i - fit + 1;
            LayoutChanged();
        }

        internal void InvalidateSafe()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) { BeginInvoke((MethodInvoker)(() => Invalidate())); return; }
            Invalidate();
        }

        internal void InvalidateSafe(Rectangle r)
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) { BeginInvoke((MethodInvoker)(() => Invalidate(r))); return; }
            if (r.IsEmpty) return;
            Invalidate(r);
        }

        internal void InvalidateRow(Row row)
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) { BeginInvoke((MethodInvoker)(() => InvalidateRow(row))); return; }
            Rectangle r = RowBounds(row);
            if (!r.IsEmpty) Invalidate(r);
        }

        internal void ShowTooltip(Cell cell, string text, TimeSpan duration)
        {
            if (!IsHandleCreated) return;
            if (toolTip == null) toolTip = new ToolTip();
            toolTip.IsBalloon = Tooltips.IsBalloon;
            Rectangle b = cell.VisibleBounds;
            toolTip.Show(text, this, b.X, b.Bottom, (int)Math.Max(1, duration.TotalMilliseconds));
        }

        #endregion

        #region painting

        /// <summary>Colours a row is painted with: row, even/odd, grid; then selection and focus.</summary>
        internal Appearance EffectiveAppearance(Row row)
        {
            return EffectiveAppearance(row, display.IndexOf(row));
        }

        private Appearance EffectiveAppearance(Row row, int index)
        {
            Appearance alt = index % 2 == 0 ? Appearance.EvenRows : Appearance.OddRows;
            Appearance own = row.AppearanceOrNull;
            Color back = own != null && !own.BackColor.IsEmpty ? own.BackColor
                : alt != null && !alt.BackColor.IsEmpty ? alt.BackColor : BackColor;
            Color fore = own != null && !own.ForeColor.IsEmpty ? own.ForeColor
                : alt != null && !alt.ForeColor.IsEmpty ? alt.ForeColor : ForeColor;
            if (back.A < 255) back = PaintHelper.AlphaBlend(SystemColors.Window, back);
            if (row.selected) back = PaintHelper.AlphaBlend(back, Selection.Color);
            if (row == focusRow && FocusSettings.Mode == FocusMode.Row) back = PaintHelper.AlphaBlend(back, FocusSettings.Color);
            return new Appearance(fore, back);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
            if (Headers.Count == 0) return;
            var cols = ColumnLayout();
            int areaW = AreaWidth;
            PaintHeader(g, cols, areaW);
            if (inserterRow != null) PaintGridRow(g, inserterRow, HeaderHeight, -1, cols, areaW);
            var d = display;
            int top = DataTop, bottom = DataBottom;
            g.SetClip(new Rectangle(0, top, areaW, Math.Max(0, bottom - top)));
            for (int i = firstRow; i < d.Count && top < bottom; i++)
            {
                PaintGridRow(g, d[i], top, i, cols, areaW);
                if (d[i] == dropTarget)
                    using (var p = new Pen(SystemColors.Highlight, 2)) g.DrawLine(p, 0, top + d[i].Height - 1, areaW, top + d[i].Height - 1);
                top += d[i].Height;
            }
            g.ResetClip();
            if (FooterVisible) PaintFooter(g, cols, areaW);
        }

        private void PaintHeader(Graphics g, List<KeyValuePair<Column, Rectangle>> cols, int areaW)
        {
            int h = HeaderHeight;
            var all = new Rectangle(0, 0, areaW, h);
            using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, Math.Max(1, areaW), h), SystemColors.ControlLightLight, SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                g.FillRectangle(b, all);
            Header hd = Headers[0];
            foreach (var kv in cols)
            {
                Column c = kv.Key;
                var r = new Rectangle(kv.Value.X, 0, kv.Value.Width, h);
                if (r.Right < 0 || r.X > areaW) continue;
                int glyphs = 0;
                if (c.Filter != null)
                {
                    glyphs += FilterGlyph;
                    var fr = new Rectangle(r.Right - FilterGlyph, r.Y + (h - 8) / 2, 9, 8);
                    Color fc = c.FilterActive ? Color.RoyalBlue : SystemColors.GrayText;
                    using (var b = new SolidBrush(fc))
                        g.FillPolygon(b, new[] { new Point(fr.X, fr.Y), new Point(fr.Right, fr.Y), new Point(fr.X + fr.Width / 2, fr.Bottom) });
                }
                if (c.SortDirection != SortDirection.None)
                {
                    int x = r.Right - glyphs - 11, y = r.Y + h / 2;
                    Point[] tri = c.SortDirection == SortDirection.Ascending
                        ? new[] { new Point(x, y + 3), new Point(x + 8, y + 3), new Point(x + 4, y - 3) }
                        : new[] { new Point(x, y - 3), new Point(x + 8, y - 3), new Point(x + 4, y + 3) };
                    using (var b = new SolidBrush(SystemColors.ControlDarkDark)) g.FillPolygon(b, tri);
                    glyphs += 12;
                    if (hd.sorted.Count > 1)
                    {
                        // priority of the sort
                        PaintHelper.DrawText(g, (hd.sorted.IndexOf(c) + 1).ToString(), SmallFont, SystemColors.GrayText, new Rectangle(x - 10, r.Y, 12, h), ContentAlignment.MiddleRight);
                        glyphs += 10;
                    }
                }
                string caption = c.Grouped ? "[" + c.Name + "]" : c.Name;
                PaintHelper.DrawText(g, caption, Font, SystemColors.ControlText, new Rectangle(r.X + 2, r.Y, r.Width - glyphs - 4, h), c.Appearance.CaptionTextAlignment);
                using (var p = new Pen(SystemColors.ControlDark)) g.DrawLine(p, r.Right - 1, r.Y + 3, r.Right - 1, r.Bottom - 4);
            }
            using (var p = new Pen(SystemColors.ControlDark)) g.DrawLine(p, 0, h - 1, areaW, h - 1);
        }

        private Font smallFont;
        private Font SmallFont { get { return smallFont ?? (smallFont = new Font(Font.FontFamily, Math.Max(6f, Font.Size - 2))); } }

        private void PaintGridRow(Graphics g, Row row, int top, int index, List<KeyValuePair<Column, Rectangle>> cols, int areaW)
        {
            int h = row.inserter ? DefaultRowHeight : row.Height;
            var rowRect = new Rectangle(0, top, areaW, h);
            int selW = SelectorWidth;
            if (row.IsGroup)
            {
                var gr = new Rectangle(selW, top, areaW - selW, h);
                using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(gr.X, gr.Y, Math.Max(1, gr.Width), Math.Max(1, gr.Height)), SystemColors.ControlLight, SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                    g.FillRectangle(b, gr);
                if (row.selected) using (var b = new SolidBrush(Selection.Color)) g.FillRectangle(b, gr);
                Rectangle btn = ButtonRect(row, top, h);
                g.FillRectangle(SystemBrushes.Window, btn);
                g.DrawRectangle(SystemPens.ControlDark, btn);
                int my = btn.Y + btn.Height / 2, mx = btn.X + btn.Width / 2;
                g.DrawLine(SystemPens.ControlText, btn.X + 2, my, btn.Right - 2, my);
                if (!row.expanded) g.DrawLine(SystemPens.ControlText, mx, btn.Y + 2, mx, btn.Bottom - 2);
                PaintHelper.DrawText(g, row.GroupText, Font, SystemColors.ControlText, new Rectangle(btn.Right + 4, top, areaW - btn.Right - 4, h), ContentAlignment.MiddleLeft);
                g.DrawLine(SystemPens.ControlDark, selW, top + h - 1, areaW, top + h - 1);
                PaintSelector(g, row, top, h);
                return;
            }
            Appearance app = row.inserter
                ? new Appearance(SystemColors.GrayText, PaintHelper.AlphaBlend(BackColor, Color.FromArgb(40, SystemColors.ControlDark)))
                : EffectiveAppearance(row, index);
            if (!row.inserter && row.data != null && PaintRow != null)
            {
                var pa = new PaintRowEventArgs(row, app, g, rowRect);
                try { PaintRow(this, pa); } catch (Exception) { }
                app = pa.Appearance;
            }
            app.Fill(g, new Rectangle(selW, top, areaW - selW, h));
            UITypeEditorEx editor;
            foreach (var kv in cols)
            {
                Column c = kv.Key;
                var cr = new Rectangle(kv.Value.X, top, kv.Value.Width, h);
                if (cr.Right < selW || cr.X > areaW) continue;
                var cell = new Cell(row, c, c.Id);
                string text;
                try { text = cell.Text; } catch (Exception) { text = string.Empty; }
                var e = new PaintCellEventArgs(cell, app.Clone(), g, cr, text);
                if (PaintCell != null) try { PaintCell(this, e); } catch (Exception) { }
                if (!e.Handled)
                {
                    editor = c.Editor as UITypeEditorEx;
                    try
                    {
                        if (editor != null && editor.GetPaintCellSupported()) editor.PaintCell(e);
                        else e.PaintAll();
                    }
                    catch (Exception) { }
                }
                if (Appearance.VerticalLines)
                    using (var p = new Pen(Appearance.VerticalLinesColor)) g.DrawLine(p, cr.Right - 1, top, cr.Right - 1, top + h - 1);
                if (FocusSettings.Mode == FocusMode.Cell && row == focusRow && c == focusColumn && Focused)
                    using (var p = new Pen(FocusSettings.Color.A < 60 ? Color.FromArgb(160, FocusSettings.Color) : FocusSettings.Color))
                        g.DrawRectangle(p, cr.X, cr.Y, cr.Width - 2, cr.Height - 2);
            }
            if (Appearance.HorizontalLines)
            {
                int x0 = Appearance.HorizontalFullSizeLines ? selW : (cols.Count > 0 ? cols[0].Value.X : selW);
                int x1 = Appearance.HorizontalFullSizeLines ? areaW : (cols.Count > 0 ? cols[cols.Count - 1].Value.Right : areaW);
                using (var p = new Pen(Appearance.HorizontalLinesColor)) g.DrawLine(p, x0, top + h - 1, x1, top + h - 1);
            }
            PaintSelector(g, row, top, h);
        }

        private Rectangle ButtonRect(Row row, int top, int h)
        {
            int size = 9;
            int x = SelectorWidth + row.level * LevelIndent + (LevelIndent - size) / 2 - xOffset;
            return new Rectangle(x, top + (h - size) / 2, size - 1, size - 1);
        }

        private void PaintSelector(Graphics g, Row row, int top, int h)
        {
            if (!RowSelector.Visible) return;
            var r = new Rectangle(0, top, SelectorWidth, h);
            g.FillRectangle(SystemBrushes.Control, r);
            g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Y, r.Right - 1, r.Bottom);
            g.DrawLine(SystemPens.ControlDark, r.X, r.Bottom - 1, r.Right, r.Bottom - 1);
            if (row.inserter) PaintHelper.DrawText(g, "*", Font, SystemColors.ControlText, r, ContentAlignment.MiddleCenter);
            else if (row == focusRow)
            {
                int cx = r.X + r.Width / 2 - 2, cy = r.Y + r.Height / 2;
                g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx, cy - 4), new Point(cx + 4, cy), new Point(cx, cy + 4) });
            }
        }

        private void PaintFooter(Graphics g, List<KeyValuePair<Column, Rectangle>> cols, int areaW)
        {
            int h = DefaultRowHeight + 2;
            var r = new Rectangle(0, DataBottom, areaW, h);
            (FooterAppearance ?? new Appearance(SystemColors.ControlText, SystemColors.Control)).Fill(g, r);
            g.DrawLine(SystemPens.ControlDark, 0, r.Y, areaW, r.Y);
            foreach (var kv in cols)
            {
                if (kv.Key.FooterText == null) continue;
                var cr = new Rectangle(kv.Value.X, r.Y, kv.Value.Width, h);
                PaintHelper.DrawText(g, kv.Key.FooterText, Font, kv.Key.SummaryColor, cr, ContentAlignment.MiddleRight);
            }
        }

        #endregion

        #region mouse and keys

        private Column ResizeColumnAt(Point p)
        {
            if (p.Y >= HeaderHeight || Headers.Count == 0 || !Headers[0].CanResizeColumns) return null;
            foreach (var kv in ColumnLayout())
                if (Math.Abs(p.X - kv.Value.Right) <= 3 && kv.Key.Resizable) return kv.Key;
            return null;
        }

        private bool OnFilterGlyph(Column c, Point p)
        {
            if (c == null || c.Filter == null) return false;
            foreach (var kv in ColumnLayout())
                if (kv.Key == c) return p.X >= kv.Value.Right - FilterGlyph - 2;
            return false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (editService != null) editService.CloseCellControl(StopEditReason.ClickOutside);
            if (dropDownService != null) dropDownService.CloseDropDown();
            if (!Focused) Focus();
            base.OnMouseDown(e);
            downPoint = e.Location;
            downRow = null;
            lasso = false;
            pendingSelect = false;
            pressedColumn = null;
            if (e.Y < HeaderHeight)
            {
                if (e.Button != MouseButtons.Left) return;
                resizeColumn = ResizeColumnAt(e.Location);
                if (resizeColumn != null) { resizeStartX = e.X; resizeStartWidth = resizeColumn.Width; return; }
                Column c = HeaderColumnAt(e.Location);
                if (OnFilterGlyph(c, e.Location)) { ShowFilter(c); return; }
                pressedColumn = c;
                return;
            }
            bool ins;
            Row row = RowAtY(e.Y, out ins);
            if (row == null) return;
            Column col = ColumnAtX(e.X);
            if (row.IsGroup)
            {
                Rectangle btn = ButtonRect(row, RowBounds(row).Y, row.Height);
                if (e.Button == MouseButtons.Left && e.X >= btn.X - 3 && e.X <= btn.Right + 3) { row.Expanded = !row.expanded; return; }
            }
            if (ins)
            {
                SetFocus(row, col);
                if (e.Button == MouseButtons.Left && col != null) EditLater(new Cell(row, col, col.Id), StartEditReason.Click);
                return;
            }
            downRow = row;
            if (row.IsGroup) { SetFocus(row, null); return; }
            if (Selection.Enabled && (e.Button == MouseButtons.Left || (e.Button == MouseButtons.Right && !row.selected)))
            {
                bool ctrl = (ModifierKeys & Keys.Control) != 0, shift = (ModifierKeys & Keys.Shift) != 0;
                if (ctrl && Selection.MultipleEnabled) { row.Selected = !row.selected; anchorRow = row; }
                else if (shift && Selection.MultipleEnabled && anchorRow != null && display.Contains(anchorRow))
                {
                    int a = display.IndexOf(anchorRow), b = display.IndexOf(row);
                    var range = display.GetRange(Math.Min(a, b), Math.Abs(a - b) + 1).FindAll(x => !x.IsGroup);
                    foreach (Row r in Selection.list.ToArray()) if (!range.Contains(r)) SetSelected(r, false);
                    foreach (Row r in range) SetSelected(r, true);
                }
                else if (row.selected && Selection.Count > 1 && DragAndDrop.Enabled) pendingSelect = true;
                else { SelectOnly(row); anchorRow = row; }
            }
            SetFocus(row, col ?? focusColumn);
            if (e.Button == MouseButtons.Left && col != null && !row.IsGroup && col.Editor is CheckBoxEditor)
                StartEdit(new Cell(row, col, col.Id), StartEditReason.Click, null);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeColumn != null)
            {
                resizeColumn.Width = Math.Max(10, resizeStartWidth + e.X - resizeStartX);
                return;
            }
            if (e.Button == MouseButtons.None)
            {
                Cursor = ResizeColumnAt(e.Location) != null ? Cursors.VSplit : Cursors.Default;
                return;
            }
            if (e.Button == MouseButtons.Left && downRow != null && !downRow.IsGroup && !DragAndDrop.Enabled
                && Selection.Enabled && Selection.MultipleEnabled && Selection.LassoSelectionEnabled)
            {
                // lasso: the rows between the pressed row and the row under the mouse
                Row over = RowAt(new Point(e.X, Math.Max(DataTop, Math.Min(e.Y, DataBottom - 1))));
                int a = display.IndexOf(downRow), b = over == null ? -1 : display.IndexOf(over);
                if (a >= 0 && b >= 0 && (over != downRow || lasso))
                {
                    lasso = true;
                    var range = display.GetRange(Math.Min(a, b), Math.Abs(a - b) + 1).FindAll(r => !r.IsGroup);
                    foreach (Row r in Selection.list.ToArray()) if (!range.Contains(r)) SetSelected(r, false);
                    foreach (Row r in range) SetSelected(r, true);
                    SetFocus(over, null);
                }
                return;
            }
            if (e.Button == MouseButtons.Left && downRow != null && !downRow.IsGroup && DragAndDrop.Enabled && DragAndDrop.AllowedDragEffects != DragDropEffects.None)
            {
                Size ds = SystemInformation.DragSize;
                if (Math.Abs(e.X - downPoint.X) > ds.Width || Math.Abs(e.Y - downPoint.Y) > ds.Height)
                {
                    Row start = downRow;
                    downRow = null;
                    pendingSelect = false;
                    if (!start.selected) SelectOnly(start);
                    var content = new List<Row>(Selection);
                    if (content.Count == 0) content.Add(start);
                    var begin = new DragContentBeginEventArgs(content);
                    Raise(DragBegin, begin);
                    if (begin.Cancel) return;
                    var data = new DataObject();
                    data.SetData(typeof(RowDragContent).FullName, new RowDragContent(this, content));
                    DoDragDrop(data, DragAndDrop.AllowedDragEffects);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (resizeColumn != null) { resizeColumn = null; return; }
            if (pendingSelect && downRow != null) { SelectOnly(downRow); anchorRow = downRow; }
            pendingSelect = false;
            downRow = null;
            if (e.Button == MouseButtons.Left && pressedColumn != null && pressedColumn == HeaderColumnAt(e.Location) && pressedColumn.Sortable)
            {
                Column c = pressedColumn;
                bool add = (ModifierKeys & Keys.Control) != 0 && Sort.MultipleEnabled;
                SortDirection next = c.SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
                if (!add)
                    foreach (Column o in Headers[0].sorted.ToArray()) if (o != c) { o.sortDirection = SortDirection.None; Headers[0].sorted.Remove(o); }
                c.SortDirection = next;
            }
            else if (e.Button == MouseButtons.Right && e.Y < HeaderHeight)
            {
                Column c = HeaderColumnAt(e.Location);
                if (c != null) ShowHeaderMenu(c, e.Location);
            }
            pressedColumn = null;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < HeaderHeight) return;
            Cell c = CellAt(e.Location);
            if (c != null && !c.Row.inserter) Raise(CellClicked, new GridCellEventArgs(c));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Y < HeaderHeight)
            {
                Column rc = ResizeColumnAt(e.Location);
                if (rc != null) rc.Adjust(true, false);
                return;
            }
            Cell c = CellAt(e.Location);
            if (c != null && !(c.Column.Editor is CheckBoxEditor)) EditLater(c, StartEditReason.DBClick);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!vbar.Visible) return;
            int fit = RowsFitting();
            firstRow = Math.Max(0, Math.Min(display.Count - fit, firstRow - Math.Sign(e.Delta) * 3));
            vbar.Value = Math.Max(vbar.Minimum, Math.Min(vbar.Maximum, firstRow));
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            var d = display;
            int i = focusRow != null ? d.IndexOf(focusRow) : -1;
            int target = -2;
            switch (e.KeyCode)
            {
                case Keys.Up: target = Math.Max(0, i - 1); break;
                case Keys.Down: target = Math.Min(d.Count - 1, i + 1); break;
                case Keys.PageUp: target = Math.Max(0, i - RowsFitting()); break;
                case Keys.PageDown: target = Math.Min(d.Count - 1, i + RowsFitting()); break;
                case Keys.Home: if (e.Control) target = 0; break;
                case Keys.End: if (e.Control) target = d.Count - 1; break;
                case Keys.Left:
                case Keys.Right:
                    if (focusRow != null && focusRow.IsGroup) { focusRow.Expanded = e.KeyCode == Keys.Right; e.Handled = true; }
                    else MoveFocusColumn(e.KeyCode == Keys.Right ? 1 : -1);
                    break;
                case Keys.F2:
                case Keys.Enter:
                    if (focusRow != null && focusColumn != null && !focusRow.IsGroup)
                    {
                        var c = new Cell(focusRow, focusColumn, focusColumn.Id);
                        if (c.Column.Editable || CellEditor != null) { EditLater(c, StartEditReason.KeyPressed); e.Handled = true; }
                    }
                    break;
                case Keys.Space:
                    if (focusRow != null && focusColumn != null && focusColumn.Editor is CheckBoxEditor)
                        StartEdit(new Cell(focusRow, focusColumn, focusColumn.Id), StartEditReason.KeyPressed, null);
                    break;
                case Keys.A:
                    if (e.Control && Selection.Enabled && Selection.MultipleEnabled) { foreach (Row r in rows) if (!r.IsGroup) SetSelected(r, true); e.Handled = true; }
                    break;
            }
            if (target >= 0 && target < d.Count)
            {
                Row r = d[target];
                if (Selection.Enabled && !r.IsGroup)
                {
                    if (e.Shift && Selection.MultipleEnabled) r.Selected = true;
                    else { SelectOnly(r); anchorRow = r; }
                }
                SetFocus(r, focusColumn);
                EnsureVisible(r);
                e.Handled = true;
            }
        }

        private void MoveFocusColumn(int step)
        {
            if (Headers.Count == 0) return;
            IList<Column> cols = Headers[0].VisibleColumns;
            if (cols.Count == 0) return;
            int i = focusColumn != null ? cols.IndexOf(focusColumn) : -1;
            i = Math.Max(0, Math.Min(cols.Count - 1, i + step));
            SetFocus(focusRow, cols[i]);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || focusRow == null || focusColumn == null || focusRow.IsGroup) return;
            if (focusColumn.Editor != null || FocusSettings.Mode != FocusMode.Cell) return;
            var c = new Cell(focusRow, focusColumn, focusColumn.Id);
            string first = e.KeyChar.ToString();
            e.Handled = true;
            BeginInvoke((MethodInvoker)(() => StartEdit(c, StartEditReason.KeyPressed, first)));
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        private void ShowHeaderMenu(Column c, Point p)
        {
            Header h = Headers[0];
            if (headerMenu != null) headerMenu.Dispose();
            headerMenu = new ContextMenuStrip();
            if (c.Sortable)
            {
                headerMenu.Items.Add(Localization.OrderAsc, null, (s, e) => c.SortDirection = SortDirection.Ascending);
                headerMenu.Items.Add(Localization.OrderDesc, null, (s, e) => c.SortDirection = SortDirection.Descending);
                headerMenu.Items.Add(Localization.UnOrder, null, (s, e) => c.SortDirection = SortDirection.None);
                headerMenu.Items.Add(Localization.OrderCancel, null, (s, e) =>
                {
                    foreach (Column o in h.sorted.ToArray()) o.sortDirection = SortDirection.None;
                    h.sorted.Clear();
                    Rebuild();
                });
            }
            if (h.GroupingEnabled && c.Groupable)
            {
                headerMenu.Items.Add(new ToolStripSeparator());
                if (!c.Grouped) headerMenu.Items.Add(Localization.GroupBy, null, (s, e) => c.Grouped = true);
                else headerMenu.Items.Add(Localization.UnGroupBy, null, (s, e) => c.Grouped = false);
            }
            if (h.Configurable)
            {
                headerMenu.Items.Add(new ToolStripSeparator());
                var vis = new ToolStripMenuItem(Localization.VisibleColumns);
                foreach (Column col in h.Columns)
                {
                    if (!col.Configurable) continue;
                    Column cc = col;
                    var item = new ToolStripMenuItem(string.IsNullOrEmpty(cc.Name) ? cc.Id : cc.Name) { Checked = cc.Visible, CheckOnClick = true };
                    item.CheckedChanged += (s, e) => cc.Visible = item.Checked;
                    vis.DropDownItems.Add(item);
                }
                headerMenu.Items.Add(vis);
            }
            if (c.Filter != null)
            {
                headerMenu.Items.Add(new ToolStripSeparator());
                headerMenu.Items.Add(Localization.All, null, (s, e) => h.FilterRemove());
            }
            if (headerMenu.Items.Count > 0) headerMenu.Show(this, p);
        }

        private void ShowFilter(Column c)
        {
            Rectangle anchor = Rectangle.Empty;
            foreach (var kv in ColumnLayout()) if (kv.Key == c) anchor = new Rectangle(kv.Value.X, 0, kv.Value.Width, HeaderHeight);
            var svc = new GridEditorService(this, null) { DropDownAnchor = anchor };
            c.Filter.EditValue(svc, svc, null);
        }

        #endregion

        #region editing

        private readonly Queue<KeyValuePair<Cell, StartEditReason>> pendingEdits = new Queue<KeyValuePair<Cell, StartEditReason>>();

        /// <summary>Starts editing after the current event, or after the current editing ends.</summary>
        internal void EditLater(Cell cell, StartEditReason reason)
        {
            if (!IsHandleCreated) return;
            if (editService != null) { pendingEdits.Enqueue(new KeyValuePair<Cell, StartEditReason>(cell, reason)); return; }
            BeginInvoke((MethodInvoker)(() => StartEdit(cell, reason, null)));
        }

        internal void StartEdit(Cell cell, StartEditReason reason, string initialText)
        {
            if (editService != null) { pendingEdits.Enqueue(new KeyValuePair<Cell, StartEditReason>(cell, reason)); return; }
            try { EditCell(cell, reason, initialText); }
            finally
            {
                if (pendingEdits.Count > 0 && IsHandleCreated)
                {
                    var next = pendingEdits.Dequeue();
                    BeginInvoke((MethodInvoker)(() => StartEdit(next.Key, next.Value, null)));
                }
            }
        }

        private void EditCell(Cell cell, StartEditReason reason, string initialText)
        {
            if (cell == null || cell.Column == null || cell.Row.IsGroup || cell.Row.grid != this) return;
            if (!EditInPlace.Enabled) return;
            Row row = cell.Row;
            if (row.inserter ? (inserterRow != row || !DataConnection.AllowNew) : !DataConnection.AllowEdit) return;
            // Cell.Edit() opens any column; the user only the editable ones
            var ea = new GridCellEditableEventArgs(cell, cell.Column.Editable || reason == StartEditReason.Programmatically);
            Raise(CellEditor, ea);
            if (!ea.Editable) return;
            if (!row.inserter) EnsureVisible(row);
            focusRow = row; focusColumn = cell.Column;
            Update();
            var svc = new GridEditorService(this, cell);
            editService = svc;
            StopEditReason r = StopEditReason.None;
            try
            {
                UITypeEditor ed = cell.Column.Editor;
                var ex = ed as UITypeEditorEx;
                if (ex != null)
                {
                    ex.EditingCell = cell;
                    try { r = ex.EditCell(svc, cell, reason); }
                    finally { ex.EditingCell = null; }
                }
                else if (ed != null && ed.GetEditStyle(svc) != UITypeEditorEditStyle.None)
                {
                    svc.StopEditReason = StopEditReason.ClickOutside;
                    object old = cell.Value;
                    object v = ed.EditValue(svc, svc, old);
                    r = svc.StopEditReason;
                    if (r != StopEditReason.Cancel && r != StopEditReason.EscapePressed && !Equals(v, old)) cell.Value = v;
                }
                else r = svc.EditText(cell, reason, initialText);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FindForm(), ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                editService = null;
            }
            if (row.grid == this)
            {
                Raise(CellEndEdit, new GridCellEndEditEventArgs(cell));
            }
            Invalidate();
            if (r == StopEditReason.TabPressed || r == StopEditReason.MovingRight) MoveFocusColumn(1);
            else if (r == StopEditReason.ShiftTabPressed || r == StopEditReason.MovingLeft) MoveFocusColumn(-1);
        }

        internal bool IsEditing(Cell cell)
        {
            GridEditorService s = editService;
            return s != null && s.Cell != null && s.Cell.Row == cell.Row && s.Cell.Id == cell.Id;
        }

        /// <summary>Writes a value into a cell; during editing ValidateCell may revert it.</summary>
        internal void SetCellValue(Cell cell, object value)
        {
            Row row = cell.Row;
            if (row.IsGroup) return;
            if (IsEditing(cell))
            {
                var va = new ValidateCellEventArgs(cell, value);
                Raise(ValidateCell, va);
                if (va.Action != ValidateCellAction.Accept) { InvalidateSafe(); return; }
                value = va.NewValue;
            }
            if (row.inserter) { AddNewRow(cell.Id, value); return; }
            SetFieldValue(row.data, cell.Id, value);
            if (view == null && bindingList == null) Raise(RowUpdated, new GridRowEventArgs(row));
            InvalidateRow(row);
        }

        /// <summary>Adds a data row through the inserter, with the first value typed into it.</summary>
        private void AddNewRow(string id, object value)
        {
            if (view != null)
            {
                DataRowView nv = view.AddNew();
                try
                {
                    if (view.Table.Columns.Contains(id)) nv[id] = value ?? DBNull.Value;
                    nv.EndEdit();
                }
                catch (Exception)
                {
                    nv.CancelEdit();
                    throw;
                }
            }
            else if (bindingList != null && bindingList.AllowNew)
            {
                object item = bindingList.AddNew();
                SetFieldValue(item, id, value);
                var eo = item as IEditableObject;
                if (eo != null) eo.EndEdit();
                var can = bindingList as ICancelAddNew;
                if (can != null) can.EndNew(bindingList.IndexOf(item));
            }
            InvalidateSafe();
        }

        /// <summary>Text shown in the text box when a cell is edited.</summary>
        internal string EditText(Cell cell)
        {
            object v = cell.Value;
            if (v == null || v == DBNull.Value) return string.Empty;
            if (cell.Column != null && cell.Column.Format != null) return cell.Column.Format.Format(v);
            return ValueText(v);
        }

        /// <summary>Converts typed text to the field's type and writes it.</summary>
        internal void CommitText(Cell cell, string text)
        {
            if (cell.Row.grid != this) return;
            if (cell.Row.inserter ? text.Length == 0 : text == EditText(cell)) return;
            Type t = cell.Row.inserter ? FieldType(null, cell.Id) : FieldType(cell.Row.data, cell.Id);
            object v;
            try
            {
                if (string.IsNullOrEmpty(text)) v = view != null ? (object)DBNull.Value : null;
                else if (cell.Column != null && cell.Column.Format != null) v = cell.Column.Format.Parse(text, t);
                else if (t == null || t == typeof(string) || t == typeof(object)) v = text;
                else v = TypeDescriptor.GetConverter(Nullable.GetUnderlyingType(t) ?? t).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            }
            catch (Exception)
            {
                System.Media.SystemSounds.Beep.Play();
                return;
            }
            try { cell.Value = v; }
            catch (Exception ex) { MessageBox.Show(FindForm(), ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        #endregion

        #region drag and drop

        private RowDragContent DraggedContent(DragEventArgs e)
        {
            if (e.Data == null) return null;
            return e.Data.GetData(typeof(RowDragContent).FullName) as RowDragContent;
        }

        private DragContentEventArgs DragArgs(DragEventArgs e, bool drop)
        {
            RowDragContent c = DraggedContent(e);
            if (c == null) return null;
            Point p = PointToClient(new Point(e.X, e.Y));
            Row target = RowAt(p);
            DragDropEffects allowed = e.AllowedEffect & DragAndDrop.AllowedDropEffects;
            DragDropEffects def = (allowed & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy : (allowed & DragDropEffects.Move) != 0 ? DragDropEffects.Move : DragDropEffects.None;
            var content = new List<Row>(c.Rows);
            if (drop) return new DragDropContentEventArgs(content, target, p, e.AllowedEffect, e.KeyState, def);
            var a = new DragContentEventArgs(content, target, p, e.AllowedEffect, e.KeyState);
            a.Effect = def;
            return a;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            OnDragOverContent(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            OnDragOverContent(e);
        }

        private void OnDragOverContent(DragEventArgs e)
        {
            DragContentEventArgs a = DragArgs(e, false);
            if (a == null) return;
            Raise(DragOverContent, a);
            e.Effect = a.Effect & DragAndDrop.AllowedDropEffects & e.AllowedEffect;
            Row t = e.Effect != DragDropEffects.None ? a.TargetRow : null;
            if (t != dropTarget) { dropTarget = t; Invalidate(); }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            if (dropTarget != null) { dropTarget = null; Invalidate(); }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            dropTarget = null;
            Invalidate();
            var a = DragArgs(e, true) as DragDropContentEventArgs;
            if (a == null) return;
            Raise(DragDropContent, a);
            e.Effect = a.Effect;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unbind();
                if (toolTip != null) toolTip.Dispose();
                if (headerMenu != null) headerMenu.Dispose();
                if (smallFont != null) smallFont.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Rows carried by a drag (kept as a copy).</summary>
        [Serializable]
        private class RowDragContent
        {
            [NonSerialized] public readonly Grid Source;
            [NonSerialized] public readonly List<Row> Rows;
            public RowDragContent(Grid source, List<Row> rows) { Source = source; Rows = new List<Row>(rows); }
        }

        private class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
