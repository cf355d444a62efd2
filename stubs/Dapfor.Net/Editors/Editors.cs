// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// in-place cell editors and the service the grid gives them while a cell is edited.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dapfor.Net.Ui;

namespace Dapfor.Net.Editors
{
    /// <summary>Why in-place editing ended.</summary>
    public enum StopEditReason
    {
        None, Click, MovingLeft, MovingRight, Enter, Cancel,
        EscapePressed, EnterPressed, TabPressed, ShiftTabPressed, ClickOutside, GridUpdate
    }

    /// <summary>Why in-place editing started.</summary>
    public enum StartEditReason { DBClick, Click, KeyPressed, Programmatically }

    /// <summary>
    /// Given by the grid (through IServiceProvider.GetService) while a cell is edited.
    /// </summary>
    public interface IGridEditorService
    {
        /// <summary>The cell being edited.</summary>
        Cell EditingCell { get; }
        /// <summary>Reason the editor reports when it closes.</summary>
        StopEditReason StopEditReason { get; set; }
        /// <summary>Whether Tab may move editing to the neighbouring cell.</summary>
        bool AllowNavigation { get; }
        /// <summary>Shows a control over the cell and returns when it closes, with the reason.</summary>
        StopEditReason CellEditControl(Control control, Rectangle bounds, StartEditReason reason);
        /// <summary>Closes the control shown by CellEditControl.</summary>
        void CloseCellControl(StopEditReason reason);
    }

    /// <summary>
    /// A UITypeEditor that can edit a grid cell in place and paint it.
    /// </summary>
    public class UITypeEditorEx : UITypeEditor
    {
        /// <summary>Value written for "no value".</summary>
        public object EmptyObject { get; set; }

        /// <summary>The cell being edited, while the grid edits one with this editor.</summary>
        public Cell EditingCell { get; internal set; }

        /// <summary>
        /// Edits the cell. The plain way: a drop-down or dialog style goes through EditValue,
        /// style None through a text box over the cell.
        /// </summary>
        public virtual StopEditReason EditCell(IGridEditorService service, Cell cell, StartEditReason reason)
        {
            var context = service as ITypeDescriptorContext;
            UITypeEditorEditStyle style = GetEditStyle(context);
            if (style == UITypeEditorEditStyle.None)
            {
                var text = service as GridEditorService;
                return text != null ? text.EditText(cell, reason) : StopEditReason.Cancel;
            }
            service.StopEditReason = StopEditReason.ClickOutside;
            object old = cell.Value;
            object value = EditValue(context, service as IServiceProvider, old);
            StopEditReason r = service.StopEditReason;
            if (r != StopEditReason.Cancel && r != StopEditReason.EscapePressed && !Equals(value, old))
                cell.Value = value;
            return r;
        }

        public virtual bool GetPaintCellSupported() { return false; }

        /// <summary>Paints the cell the plain way (background and e.Text).</summary>
        public virtual void PaintCell(PaintCellEventArgs e)
        {
            e.PaintAll();
        }
    }

    /// <summary>
    /// Drop-down editor showing a list box under the cell; derived editors fill it (Populate) and
    /// read the choice (EndEdit).
    /// </summary>
    public class DropDownEditor : UITypeEditorEx
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public virtual void Populate(ListBox listBox, object value, ref ContentAlignment alignment)
        {
        }

        public virtual object EndEdit(ListBox listBox, object value)
        {
            return listBox.SelectedItem ?? value;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null) return value;
            var gridService = provider.GetService(typeof(IGridEditorService)) as IGridEditorService;
            object result = value;
            using (var listBox = new ListBox())
            {
                ContentAlignment alignment = ContentAlignment.MiddleLeft;
                Populate(listBox, value, ref alignment);
                listBox.Height = listBox.ItemHeight * Math.Max(1, Math.Min(listBox.Items.Count, 10)) + 4;
                if (EditingCell != null) listBox.Width = Math.Max(100, EditingCell.VisibleBounds.Width);
                bool chosen = false;
                listBox.MouseClick += (s, e) => { chosen = true; service.CloseDropDown(); };
                listBox.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Return) { chosen = true; service.CloseDropDown(); e.Handled = true; }
                    else if (e.KeyCode == Keys.Escape) { if (gridService != null) gridService.StopEditReason = StopEditReason.Cancel; service.CloseDropDown(); e.Handled = true; }
                };
                service.DropDownControl(listBox);
                if (chosen) result = EndEdit(listBox, value);
            }
            return result;
        }
    }

    /// <summary>Check box cell: a click toggles the value, the cell shows a check box.</summary>
    public class CheckBoxEditor : UITypeEditorEx
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

        public override StopEditReason EditCell(IGridEditorService service, Cell cell, StartEditReason reason)
        {
            object v = cell.Value;
            bool current = v is bool && (bool)v;
            cell.Value = !current;
            cell.Invalidate();
            return StopEditReason.Click;
        }

        public override bool GetPaintCellSupported() { return true; }

        public override void PaintCell(PaintCellEventArgs e)
        {
            e.Appearance.Fill(e.Graphics, e.Bounds);
            object v = e.Cell.Value;
            PaintHelper.DrawCheckBox(e.Graphics, e.Bounds, v is bool && (bool)v);
        }
    }
}
