// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// the service a grid gives its editors: controls over a cell, drop-downs under it, the text box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dapfor.Net.Editors;

namespace Dapfor.Net.Ui
{
    internal class GridEditorService : IGridEditorService, IWindowsFormsEditorService, ITypeDescriptorContext
    {
        private readonly Grid grid;
        private StopEditReason? closeReason;
        private Action<StopEditReason> onClose;
        private bool dropDownClosed;

        public GridEditorService(Grid grid, Cell cell)
        {
            this.grid = grid;
            Cell = cell;
            StopEditReason = StopEditReason.None;
        }

        public Cell Cell { get; private set; }
        /// <summary>Where a drop-down opens (grid client coordinates); the cell when empty.</summary>
        public Rectangle DropDownAnchor { get; set; }

        public Cell EditingCell { get { return Cell; } }
        public StopEditReason StopEditReason { get; set; }
        public bool AllowNavigation { get { return true; } }

        public StopEditReason CellEditControl(Control control, Rectangle bounds, StartEditReason reason)
        {
            closeReason = null;
            if (bounds.IsEmpty && Cell != null) bounds = Cell.VisibleBounds;
            control.Bounds = bounds;
            grid.Controls.Add(control);
            control.BringToFront();
            control.Focus();
            EventHandler leave = (s, e) => { if (!control.ContainsFocus) CloseCellControl(StopEditReason.ClickOutside); };
            control.Leave += leave;
            // keys that end editing when the control itself does not report them
            KeyEventHandler keys = (s, e) =>
            {
                if (e.KeyCode == Keys.Return) CloseCellControl(StopEditReason.EnterPressed);
                else if (e.KeyCode == Keys.Escape) CloseCellControl(StopEditReason.EscapePressed);
            };
            control.KeyDown += keys;
            while (closeReason == null)
            {
                if (control.IsDisposed || grid.IsDisposed || !grid.IsHandleCreated || !grid.Visible)
                {
                    CloseCellControl(StopEditReason.GridUpdate);
                    break;
                }
                Application.DoEvents();
                if (closeReason == null) Thread.Sleep(10);
            }
            control.Leave -= leave;
            control.KeyDown -= keys;
            if (!grid.IsDisposed) grid.Controls.Remove(control);
            if (!grid.IsDisposed && grid.CanFocus) grid.Focus();
            return closeReason ?? StopEditReason.GridUpdate;
        }

        public void CloseCellControl(StopEditReason reason)
        {
            if (closeReason != null) return;
            closeReason = reason;
            StopEditReason = reason;
            Action<StopEditReason> a = onClose;
            onClose = null;
            if (a != null) a(reason);
        }

        /// <summary>Edits the cell in a text box; the text is written when editing ends (not on Escape).</summary>
        internal StopEditReason EditText(Cell cell, StartEditReason reason, string initialText = null)
        {
            using (var tb = new TextBox())
            {
                tb.BorderStyle = BorderStyle.FixedSingle;
                tb.Font = grid.Font;
                tb.Text = initialText ?? grid.EditText(cell);
                ContentAlignment al = cell.Column != null && cell.Column.Appearance.CellTextAlignment.HasValue
                    ? cell.Column.Appearance.CellTextAlignment.Value : PaintHelper.AutoAlignment(grid.FieldType(cell.Row.DataObject, cell.Id));
                StringAlignment sa = PaintHelper.ContentToStringAlignment(al);
                tb.TextAlign = sa == StringAlignment.Far ? HorizontalAlignment.Right : sa == StringAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                tb.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Tab) e.IsInputKey = true; };
                tb.KeyDown += (s, e) =>
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Return: CloseCellControl(StopEditReason.EnterPressed); e.Handled = e.SuppressKeyPress = true; break;
                        case Keys.Escape: CloseCellControl(StopEditReason.EscapePressed); e.Handled = e.SuppressKeyPress = true; break;
                        case Keys.Tab: CloseCellControl(e.Shift ? StopEditReason.ShiftTabPressed : StopEditReason.TabPressed); e.Handled = e.SuppressKeyPress = true; break;
                    }
                };
                tb.HandleCreated += (s, e) =>
                {
                    if (initialText != null) tb.SelectionStart = tb.Text.Length; else tb.SelectAll();
                };
                onClose = r =>
                {
                    if (r != StopEditReason.EscapePressed && r != StopEditReason.Cancel) grid.CommitText(cell, tb.Text);
                };
                Rectangle b = cell.VisibleBounds;
                return CellEditControl(tb, new Rectangle(b.X, b.Y, b.Width, Math.Max(b.Height, tb.PreferredHeight)), reason);
            }
        }

        public void DropDownControl(Control control)
        {
            dropDownClosed = false;
            Rectangle anchor = !DropDownAnchor.IsEmpty ? DropDownAnchor : (Cell != null ? Cell.VisibleBounds : Rectangle.Empty);
            using (var f = new Form())
            {
                f.FormBorderStyle = FormBorderStyle.None;
                f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.Manual;
                f.KeyPreview = true;
                Size size = control.Size;
                var lb = control as ListBox;
                if (lb != null)
                {
                    // the list keeps the size it asks for (no shrinking to whole items)
                    Size border = lb.Size - lb.ClientSize;
                    lb.IntegralHeight = false;
                    Size pref = lb.GetPreferredSize(Size.Empty) + border;
                    int rowsH = lb.ItemHeight * Math.Max(1, Math.Min(lb.Items.Count, 10)) + border.Height;
                    size = new Size(Math.Max(size.Width, pref.Width), Math.Min(400, Math.Max(size.Height, Math.Max(pref.Height, rowsH))));
                }
                f.ClientSize = new Size(Math.Max(size.Width, 20), Math.Max(size.Height, 10));
                control.Dock = DockStyle.Fill;
                f.Controls.Add(control);
                Point at = grid.PointToScreen(new Point(anchor.X, anchor.Bottom));
                Rectangle screen = Screen.FromControl(grid).WorkingArea;
                if (at.Y + f.Height > screen.Bottom) at.Y = Math.Max(screen.Top, grid.PointToScreen(new Point(anchor.X, anchor.Y)).Y - f.Height);
                if (at.X + f.Width > screen.Right) at.X = Math.Max(screen.Left, screen.Right - f.Width);
                f.Location = at;
                f.Deactivate += (s, e) => CloseDropDown();
                f.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) { StopEditReason = StopEditReason.Cancel; CloseDropDown(); } };
                grid.dropDownService = this;
                try
                {
                    Form owner = grid.FindForm();
                    if (owner != null) f.Show(owner); else f.Show();
                    control.Focus();
                    while (!dropDownClosed && f.Visible && !grid.IsDisposed)
                    {
                        Application.DoEvents();
                        if (!dropDownClosed) Thread.Sleep(10);
                    }
                }
                finally
                {
                    if (grid.dropDownService == this) grid.dropDownService = null;
                    f.Controls.Remove(control);
                    control.Dock = DockStyle.None;
                    f.Hide();
                }
            }
            if (!grid.IsDisposed && grid.CanFocus) grid.Focus();
        }

        public void CloseDropDown() { dropDownClosed = true; }

        public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(grid.FindForm()); }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IGridEditorService) || serviceType == typeof(IWindowsFormsEditorService)
                || serviceType == typeof(ITypeDescriptorContext) || serviceType == typeof(IServiceProvider))
                return this;
            return null;
        }

        public IContainer Container { get { return null; } }
        public object Instance { get { return (object)Cell ?? grid; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }
}
