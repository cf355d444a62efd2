/*
 * Edits date-time grid cells with a temporary DateTimePicker that the grid's IGridEditorService
 * hosts over the cell; the picker's checkbox chooses between a date and EmptyObject. EditCell
 * writes the outcome into the cell itself, while EditValue gets the service from a provider and
 * returns the outcome to its caller. Both store the service in gridService before showing the
 * picker, because the key handler closes the hosted control through that field. The stop reason
 * returned by CellEditControl decides whether the edit is kept.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Dapfor.Net.Editors;
using Dapfor.Net.Ui;

namespace dalviLio.General.DapforExtras
{
    class DateTimePickerEditor : UITypeEditorEx
    {
        /// <summary>
        /// Service of the edit in progress, set by EditCell or EditValue and read by
        /// dtp_PreviewKeyDown.
        /// </summary>
        IGridEditorService gridService;

        /// <summary>
        /// The default format shows day, month and year, then hours on a 24-hour clock and minutes;
        /// a cleared checkbox stores DBNull.
        /// </summary>
        public DateTimePickerEditor()
        {
            this.Format = "d. M. yyyy H:mm";
            this.EmptyObject = System.DBNull.Value;
        }

        /// <summary>
        /// A non-empty cell value must be a DateTime or the cast throws. A null or DBNull cell
        /// opens on the current time with the box cleared, so confirming without ticking it writes
        /// EmptyObject.
        /// </summary>
        public override StopEditReason EditCell(IGridEditorService service, Cell cell, StartEditReason reason)
        {
            gridService = service;
            StopEditReason result;
            DateTimePicker tempDate = new DateTimePicker();
            tempDate.PreviewKeyDown += new PreviewKeyDownEventHandler(dtp_PreviewKeyDown);
            if ((cell.Value != null) && (cell.Value != System.DBNull.Value))
            {
                tempDate.Value = (DateTime)cell.Value;
                tempDate.Checked = true;
            }
            else
            {
                tempDate.Value = DateTime.Now;
                tempDate.Checked = false;
            }
            tempDate.Format = DateTimePickerFormat.Custom;
            tempDate.CustomFormat = this.Format;
            tempDate.ShowCheckBox = true;
            Rectangle oldRect = cell.VisibleBounds;
            Size oldSize = new Size(cell.Column.Width, cell.Row.Height);
            Rectangle rect = new Rectangle(oldRect.Location, oldRect.Size);
            // While the picker is shown, the column is at least 150 pixels wide and the row at
            // least as tall as the picker; both sizes are restored before the value is written.
            if (cell.Column.Width < 150)
            {
                cell.Column.Width = 150;
                rect.Width = 150;
            }
            tempDate.Size = cell.VisibleBounds.Size;
            if (cell.Row.Height < tempDate.Size.Height)
            {
                cell.Row.Height = tempDate.Size.Height;
                rect.Height = tempDate.Size.Height;
            }
            // Returns once editing ends, giving the reason it ended.
            result = service.CellEditControl(tempDate, rect, reason);
            try{
            cell.Column.Width = oldSize.Width;
            cell.Row.Height = oldSize.Height;
                switch (result)
                {
                    // Escape keeps the picker's value only when editing began with a double-click;
                    // otherwise the cell stays as it was. Stop reasons not listed here also leave
                    // the cell unchanged.
                    case StopEditReason.EscapePressed:
                        if(reason == StartEditReason.DBClick)
                        {
                            if (tempDate.Checked)
                            {
                                cell.Value = tempDate.Value;
                            }
                            else
                            {
                                cell.Value = this.EmptyObject;
                            }
                        }
                        break;
                    case StopEditReason.EnterPressed:
                    case StopEditReason.TabPressed:
                    case StopEditReason.ShiftTabPressed:
                    case StopEditReason.ClickOutside:
                    case StopEditReason.GridUpdate:
                        if (tempDate.Checked)
                        {
                            cell.Value = tempDate.Value;
                        }
                        else
                        {
                            cell.Value = this.EmptyObject;
                        }
                        break;
                }
                cell.Invalidate();
            }
            catch (Exception)
            {
                // A value the cell refuses reaches the grid as an error, not as a commit.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Without an IGridEditorService from the provider, or without an editing cell, this defers
        /// to the base editor. The picker is always opened as a double-click start.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            gridService = provider.GetService(typeof(IGridEditorService)) as IGridEditorService;
            if ((gridService != null) && (gridService.EditingCell != null))
            {
                DateTimePicker tempDate = new DateTimePicker();
                tempDate.PreviewKeyDown += new PreviewKeyDownEventHandler(dtp_PreviewKeyDown);
                if ((value != null) && (value != System.DBNull.Value))
                {
                    tempDate.Value = (DateTime)value;
                    tempDate.Checked = true;
                }
                else
                {
                    tempDate.Value = DateTime.Now;
                    tempDate.Checked = false;
                }
                tempDate.Format = DateTimePickerFormat.Custom;
                tempDate.CustomFormat = this.Format;
                tempDate.ShowCheckBox = true;
                StopEditReason result = gridService.CellEditControl(tempDate, gridService.EditingCell.VisibleBounds, Dapfor.Net.Editors.StartEditReason.DBClick);

                // Unlike EditCell, Escape returns the incoming value, and Tab or Shift+Tab are not
                // commit reasons here, so they return it unchanged too.
                switch (result)
                {
                    case StopEditReason.EscapePressed:
                        break; //nothing
                    case StopEditReason.EnterPressed:
                    case StopEditReason.ClickOutside:
                    case StopEditReason.GridUpdate:
                        if (tempDate.Checked)
                        {
                            value = tempDate.Value; //new value
                        }
                        else
                        {
                            value = this.EmptyObject; //null
                        }
                        break;
                }
                gridService.EditingCell.Invalidate();
            }
            else
            {
                return base.EditValue(context, provider, value);
            }

            return value;
        }

        /// <summary>
        /// Tab, Shift+Tab, Escape and Enter close the hosted picker with the matching stop reason;
        /// other keys reach the picker as usual.
        /// </summary>
        void dtp_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Tab:
                    gridService.CloseCellControl(e.Shift? StopEditReason.ShiftTabPressed :StopEditReason.TabPressed);
                    break;
                case Keys.Escape:
                    gridService.CloseCellControl(StopEditReason.EscapePressed);
                    break;
                case Keys.Enter:
                    gridService.CloseCellControl(StopEditReason.EnterPressed);
                    break;
            }
        }

        /// <summary>
        /// None offers no dropdown or dialog button, so editing goes through the picker shown by
        /// EditCell or EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Custom format given to each new picker, so a change takes effect on the next edit.
        /// </summary>
        public string Format
        {
            get;
            set;
        }

        /// <summary>
        /// Written to the cell, or returned, whenever the picker's checkbox is cleared.
        /// </summary>
        public object EmptyObject
        {
            get;
            set;
        }
    }
}
