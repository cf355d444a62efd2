// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// enums, event arguments, appearances, filters, paint helpers and texts of the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dapfor.Net.Ui
{
    public enum ColumnStretchMode { None, All, Column, Last, LastColumn }

    public enum ExpansionButtonBehaviour { AlwaysVisible, DisplayIfChildrenPresent, HideAlways, Control, DblClick, ExpandSubtree, OnLayoutCollapse }

    public enum FocusMode { Disabled, Row, Cell }

    public enum GradientDirection { Horizontal, Vertical }

    public enum SortDirection { None, Ascending, Descending }

    public enum DropRowPosition { Next, Previous, Child }

    public enum ValidateCellAction { Accept, Revert, StayInEditMode }

    /// <summary>What lies under a point of the grid.</summary>
    public enum HitTestInfo { None, Header, Cell, Row, Inserter, Footer }

    /// <summary>Colours of a row, cell, footer or paint event.</summary>
    public class Appearance
    {
        public Appearance() : this(Color.Empty, Color.Empty) { }
        public Appearance(Color foreColor, Color backColor)
        {
            ForeColor = foreColor;
            BackColor = backColor;
            GradientDirection = GradientDirection.Vertical;
        }
        public Appearance(Color foreColor, Color backColor, bool gradientColorUsed, Color gradientColor, GradientDirection gradientDirection)
            : this(foreColor, backColor)
        {
            GradientColorUsed = gradientColorUsed;
            GradientColor = gradientColor;
            GradientDirection = gradientDirection;
        }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public bool GradientColorUsed { get; set; }
        public Color GradientColor { get; set; }
        public GradientDirection GradientDirection { get; set; }

        public Appearance Clone()
        {
            return new Appearance(ForeColor, BackColor, GradientColorUsed, GradientColor, GradientDirection);
        }

        internal void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0 || BackColor.IsEmpty) return;
            if (GradientColorUsed && !GradientColor.IsEmpty)
            {
                using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(r, BackColor, GradientColor,
                    GradientDirection == GradientDirection.Vertical ? System.Drawing.Drawing2D.LinearGradientMode.Vertical : System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                    g.FillRectangle(b, r);
            }
            else
            {
                using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, r);
            }
        }
    }

    public class GridRowEventArgs : EventArgs
    {
        public GridRowEventArgs(Row row) { Row = row; }
        public Row Row { get; private set; }
    }

    public class GridRowSelectionEventArgs : GridRowEventArgs
    {
        public GridRowSelectionEventArgs(Row row, bool newSelectionState) : base(row) { NewSelectionState = newSelectionState; }
        public bool NewSelectionState { get; private set; }
    }

    public class GridCellEventArgs : EventArgs
    {
        public GridCellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }

    public class GridCellEditableEventArgs : GridCellEventArgs
    {
        public GridCellEditableEventArgs(Cell cell, bool editable) : base(cell) { Editable = editable; }
        public bool Editable { get; set; }
    }

    public class GridCellEndEditEventArgs : GridCellEventArgs
    {
        public GridCellEndEditEventArgs(Cell cell) : base(cell) { }
    }

    public class ValidateCellEventArgs : GridCellEventArgs
    {
        public ValidateCellEventArgs(Cell cell, object newValue) : base(cell) { NewValue = newValue; Action = ValidateCellAction.Accept; }
        public object NewValue { get; set; }
        public ValidateCellAction Action { get; set; }
    }

    public class PaintRowEventArgs : EventArgs
    {
        internal PaintRowEventArgs(Row row, Appearance appearance, Graphics graphics, Rectangle bounds)
        {
            Row = row; Appearance = appearance; Graphics = graphics; Bounds = bounds;
        }
        public Row Row { get; private set; }
        public Appearance Appearance { get; private set; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
    }

    public class PaintCellEventArgs : EventArgs
    {
        internal bool painted;
        internal PaintCellEventArgs(Cell cell, Appearance appearance, Graphics graphics, Rectangle bounds, string text)
        {
            Cell = cell; Appearance = appearance; Graphics = graphics; Bounds = bounds; Text = text;
        }
        public Cell Cell { get; private set; }
        public Appearance Appearance { get; private set; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public string Text { get; set; }
        /// <summary>Set when the handler painted the cell itself.</summary>
        public bool Handled { get; set; }

        /// <summary>Paints background and text of the cell the plain way.</summary>
        public void PaintAll()
        {
            if (painted) return;
            painted = true;
            Appearance.Fill(Graphics, Bounds);
            Column col = Cell.Column;
            ContentAlignment al = col != null && col.Appearance.CellTextAlignment.HasValue
                ? col.Appearance.CellTextAlignment.Value
                : PaintHelper.AutoAlignment(Cell.Value == null ? typeof(string) : Cell.Value.GetType());
            object v = Cell.Value;
            if (v is bool && (col == null || col.Format == null))
            {
                PaintHelper.DrawCheckBox(Graphics, Bounds, (bool)v);
                return;
            }
            PaintHelper.DrawText(Graphics, Text, Cell.Grid != null ? Cell.Grid.Font : Control.DefaultFont, Appearance.ForeColor, Bounds, al);
        }
    }

    public class DragContentBeginEventArgs : EventArgs
    {
        internal DragContentBeginEventArgs(ICollection content) { Content = content; }
        /// <summary>The dragged rows.</summary>
        public ICollection Content { get; private set; }
        public bool Cancel { get; set; }
    }

    public class DragContentEventArgs : EventArgs
    {
        internal DragContentEventArgs(ICollection content, Row targetRow, Point location, DragDropEffects allowedEffect, int keyState)
        {
            Content = content; TargetRow = targetRow; Location = location; AllowedEffect = allowedEffect; KeyState = keyState;
            Effect = DragDropEffects.None;
            TargetPosition = DropRowPosition.Next;
        }
        /// <summary>The dragged rows (a copy that stays valid after the event).</summary>
        public ICollection Content { get; private set; }
        public Row TargetRow { get; private set; }
        public Point Location { get; private set; }
        public DragDropEffects AllowedEffect { get; private set; }
        public int KeyState { get; private set; }
        public DragDropEffects Effect { get; set; }
        public DropRowPosition TargetPosition { get; set; }
    }

    public class DragDropContentEventArgs : DragContentEventArgs
    {
        internal DragDropContentEventArgs(ICollection content, Row targetRow, Point location, DragDropEffects allowedEffect, int keyState, DragDropEffects effect)
            : base(content, targetRow, location, allowedEffect, keyState)
        {
            Effect = effect;
        }
        public bool Handled { get; set; }
    }

    /// <summary>A row filter: IsFiltered returns true for rows to hide.</summary>
    public interface IFilter
    {
        bool IsFiltered(Row row);
        event EventHandler FilterUpdated;
    }

    public delegate bool FilterCallback(Row row);

    /// <summary>Grid filter that asks a callback; the callback returns true to hide the row.</summary>
    public class Filter : IFilter
    {
        private readonly FilterCallback callback;
        public Filter(FilterCallback callback) { this.callback = callback; }
        public bool IsFiltered(Row row) { return callback != null && callback(row); }
        public event EventHandler FilterUpdated;
        /// <summary>Tells the grid to evaluate the rows again.</summary>
        public void Update()
        {
            var h = FilterUpdated;
            if (h != null) h(this, EventArgs.Empty);
        }
    }

    public static class PaintHelper
    {
        public static StringAlignment ContentToStringAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return StringAlignment.Center;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Near;
            }
        }

        internal static StringAlignment LineAlignment(ContentAlignment alignment)
        {
            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0) return StringAlignment.Near;
            if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0) return StringAlignment.Far;
            return StringAlignment.Center;
        }

        /// <summary>The alignment given for a field; the field's type decides only when none is given.</summary>
        public static ContentAlignment AutoAlignment(ContentAlignment alignment, Dapfor.Net.Columns.IDataField field)
        {
            if (alignment == 0 && field != null) return AutoAlignment(field.FieldType);
            return alignment;
        }

        /// <summary>Numbers right, booleans centred, everything else left.</summary>
        public static ContentAlignment AutoAlignment(Type type)
        {
            if (type == null) return ContentAlignment.MiddleLeft;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return ContentAlignment.MiddleCenter;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return ContentAlignment.MiddleRight;
            }
            return ContentAlignment.MiddleLeft;
        }

        /// <summary>Puts a (semi-transparent) colour over a background and gives the opaque result.</summary>
        public static Color AlphaBlend(Color background, Color color)
        {
            if (background.IsEmpty) background = SystemColors.Window;
            int a = color.A;
            Func<int, int, int> mix = (f, b) => (f * a + b * (255 - a)) / 255;
            return Color.FromArgb(255, mix(color.R, background.R), mix(color.G, background.G), mix(color.B, background.B));
        }

        internal static void DrawText(Graphics g, string text, Font font, Color color, Rectangle r, ContentAlignment alignment)
        {
            if (string.IsNullOrEmpty(text) || r.Width <= 2) return;
            using (var sf = new System.Drawing.StringFormat(StringFormatFlags.NoWrap))
            using (var b = new SolidBrush(color.IsEmpty ? SystemColors.WindowText : color))
            {
                sf.Alignment = ContentToStringAlignment(alignment);
                sf.LineAlignment = LineAlignment(alignment);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                var tr = Rectangle.Inflate(r, -2, 0);
                g.DrawString(text, font, b, tr, sf);
            }
        }

        internal static void DrawCheckBox(Graphics g, Rectangle r, bool isChecked)
        {
            int s = Math.Min(13, Math.Min(r.Width, r.Height) - 2);
            if (s <= 4) return;
            var box = new Rectangle(r.X + (r.Width - s) / 2, r.Y + (r.Height - s) / 2, s, s);
            ControlPaint.DrawCheckBox(g, box, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
        }
    }

    /// <summary>Texts of the grid's menus and dialogs, shared by all grids.</summary>
    public static class Localization
    {
        static Localization()
        {
            All = "(All)"; AllColumns = "All columns"; Apply = "Apply"; Cancel = "Cancel";
            ColumnConfiguration = "Column configuration"; GroupBy = "Group by this column"; Grouping = "Grouping";
            GroupPanel = "Drag a column here to group by it"; Ok = "OK"; OrderAsc = "Sort ascending";
            OrderCancel = "Cancel sorting"; OrderDesc = "Sort descending"; SelectAll = "Select all"; Settings = "Settings";
            Toggle = "Toggle"; UnGroupBy = "Ungroup"; UnOrder = "Unsort"; UnselectAll = "Unselect all";
            VisibleColumns = "Visible columns"; Visible = "Visible";
        }
        public static string All { get; set; }
        public static string AllColumns { get; set; }
        public static string Apply { get; set; }
        public static string Cancel { get; set; }
        public static string ColumnConfiguration { get; set; }
        public static string GroupBy { get; set; }
        public static string Grouping { get; set; }
        public static string GroupPanel { get; set; }
        public static string Ok { get; set; }
        public static string OrderAsc { get; set; }
        public static string OrderCancel { get; set; }
        public static string OrderDesc { get; set; }
        public static string SelectAll { get; set; }
        public static string Settings { get; set; }
        public static string Toggle { get; set; }
        public static string UnGroupBy { get; set; }
        public static string UnOrder { get; set; }
        public static string UnselectAll { get; set; }
        public static string VisibleColumns { get; set; }
        public static string Visible { get; set; }
    }
}
