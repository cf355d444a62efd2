/*
 * A grid cell editor that shows a fixed list of ListBoxItem entries in a drop-down list, stores
 * the chosen item's Value in the cell and paints the cell with the matching item's Display text.
 * EditValue builds an owner-drawn ListBoxEx, fills it through Populate and sizes it from the
 * measured item texts and the cell bounds. It then wires mouse and key handlers that pick a
 * result, set the grid's stop reason and close the drop-down. When the drop-down returns, EndEdit
 * with the stop reason gives the final value: a Cancel or an empty selection keeps the old value.
 * PaintCell maps a stored value back to its display text.
 */
using System;
using System.Collections.Generic;
using Dapfor.Net.Editors;
using System.Drawing;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using Dapfor.Net.Columns;
using Dapfor.Net.Data;

namespace dalviLio.General.DapforExtras
{
	public class ComboBoxEditor: DropDownEditor
	{
        private class ListBoxEx : ListBox
        {
            /// <summary>
            /// Stays null until EditValue sets it from the measured client size. Until then the
            /// ListBox's own preferred size is used.
            /// </summary>
            private Size? optimalSize;
            public ListBoxEx()
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }
            public Size? OptimalSize
            {
                get { return optimalSize; }
                set { optimalSize = value; }
            }
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x80; // WS_EX_TOOLWINDOW
                    cp.ExStyle &= ~0x100; // WS_EX_WINDOWEDGE
                    cp.ExStyle &= ~0x200; // WS_EX_CLIENTEDGE
                    return cp;
                }
            }
            /// <summary>
            /// After OptimalSize is set, any request for a preferred size gets the measured popup
            /// size, whatever size is proposed.
            /// </summary>
            public override Size GetPreferredSize(Size proposedSize) {
                if (!optimalSize.HasValue)
                    return base.GetPreferredSize(proposedSize);
                return optimalSize.Value;
            }
        }
        /// <summary>
        /// The same list is shown by Populate and searched by PaintCell, so each Value should match
        /// at most one item that is meant to be shown.
        /// </summary>
        private List<ListBoxItem> items;
        private bool allowEmpty = true;
		public ComboBoxEditor(List<ListBoxItem> items)
		{
            this.items = items;
            this.TextAlignment = ContentAlignment.MiddleCenter;
		}

		public ComboBoxEditor(List<ListBoxItem> items, bool allowEmpty) : this(items)
		{
			this.allowEmpty = allowEmpty;
		}
		
		public ContentAlignment TextAlignment {get; set;}
		
		/// <summary>
		/// The value argument is not used, and no item is preselected. The alignment passed in is
		/// always replaced by TextAlignment.
		/// </summary>
		public override void Populate(ListBox listBox, object value, ref ContentAlignment alignment)
		{
            listBox.DisplayMember = "Display";
            listBox.ValueMember = "Value";
            foreach (ListBoxItem lbi in items)
            {
                listBox.Items.Add(lbi);
            }
            alignment = TextAlignment;
		}
		
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			object result = value;
			// Either service may be missing. Without the forms editor service no drop-down opens
			// and the incoming value is returned unchanged.
			IGridEditorService gridService = provider.GetService(typeof(IGridEditorService)) as IGridEditorService;
			System.Windows.Forms.Design.IWindowsFormsEditorService service = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
																				as System.Windows.Forms.Design.IWindowsFormsEditorService;
			if(service != null) {
				using(ListBoxEx listBox = new ListBoxEx()) 
				{
					ContentAlignment alignment = ContentAlignment.MiddleCenter;
					// Determine alignment.
					if (EditingCell != null && EditingCell.Column != null)
						alignment = EditingCell.Column.Appearance.CellTextAlignment ?? EditingCell.Column.Appearance.CaptionTextAlignment;
					// Populate overwrites alignment with TextAlignment, so the column alignment
					// worked out just above is not what reaches the drawing code below.
					Populate(listBox, value, ref alignment); 
					// Determine size.
					int popupHeight = listBox.ItemHeight * Math.Min(listBox.Items.Count, 10);
					int popupWidth = 0;
	                using (var graphics = listBox.CreateGraphics())
					{
			            foreach (object item in listBox.Items)
			            {
			                // Widths are measured from each item's ToString(), the same text the
			                // DrawItem handler paints, not from its Display property.
			                SizeF itemSize = graphics.MeasureString(item.ToString(), listBox.Font);
			                int itemSizeMax = (int)Math.Ceiling(itemSize.Width);
			                popupWidth = Math.Max(popupWidth, itemSizeMax);
						}
			        }
			        if (EditingCell != null) {
			        
			        	Rectangle visibleBounds = EditingCell.VisibleBounds;
			            // The popup is never narrower than the edited cell.
			            popupWidth = Math.Max(visibleBounds.Width, popupWidth);
			            listBox.BackColor = EditingCell.Appearance.BackColor;
			        }
				   
					// The item under the pointer follows the mouse, so the click handler commits
					// whatever item is highlighted. IndexFromPoint returns -1 when no item is
					// under the pointer.
					listBox.MouseMove += delegate(object sender, MouseEventArgs e)
                    {
                        int index = listBox.IndexFromPoint(e.Location);
                        if(index >= 0 && index < listBox.Items.Count)
                            listBox.SelectedIndex = index;
                    };
                    listBox.MouseClick += delegate(object a, MouseEventArgs c)
                    {
                        result = EndEdit(listBox, value);
                        service.CloseDropDown();
                        if(gridService != null)
                            gridService.StopEditReason = StopEditReason.Click;
                    };
                    // Tab is handled in PreviewKeyDown because Tab is a navigation key and may not
                    // reach KeyDown. When the grid disallows navigation, Tab does nothing here.
                    listBox.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e)
                    {
                        switch(e.KeyCode) 
                        {
                            case Keys.Tab:
                                if(gridService != null && gridService.AllowNavigation)
                                {
                                    result = EndEdit(listBox, value);
                                    service.CloseDropDown();
                                    // Shift+Tab maps to MovingLeft and plain Tab to MovingRight;
                                    // navigation only happens when the grid allows it.
                                    gridService.StopEditReason = e.Shift ? StopEditReason.MovingLeft : StopEditReason.MovingRight;
                                }
                                break;
                        }
                    };
                    listBox.KeyDown += delegate(object sender, KeyEventArgs e)
                    {
                        switch(e.KeyCode)
                        {
                            case Keys.Return:
                                result = EndEdit(listBox, value);
                                service.CloseDropDown();
                                e.Handled = true;
                                if(gridService != null)
                                    gridService.StopEditReason = StopEditReason.Enter;
                                break;
                            // Escape does not call EndEdit; the Cancel reason makes the call after
                            // the drop-down closes return the original value.
                            case Keys.Escape:
                                if(gridService != null)
                                    gridService.StopEditReason = StopEditReason.Cancel;
                                service.CloseDropDown();
                                e.Handled = true;
                                break;
                        }  
                    };
                    IDataField field = EditingCell == null ? null : EditingCell.DataField;
					// Items are aligned from the cell's data field when there is one, and
					// otherwise from the type of the current value.
					StringAlignment sa = PaintHelper.ContentToStringAlignment(field != null ? PaintHelper.AutoAlignment(alignment, field) : 
											PaintHelper.AutoAlignment(value.GetType()));
			        listBox.DrawMode = DrawMode.OwnerDrawFixed;
			        listBox.DrawItem += delegate(object sender, DrawItemEventArgs e)
                    {
                        e.DrawBackground();
                        using (var brush = new SolidBrush(e.ForeColor))
                        using (var sf = new StringFormat())
                        {
                            sf.Alignment = sa;
                            e.Graphics.DrawString(listBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds, sf);
                        }
                    };
					// The width is at least 200 pixels. Items measuring 150 in a 120-pixel cell
					// give 200; items measuring 260 give 260.
					listBox.ClientSize = new Size(Math.Max(200, popupWidth), popupHeight);
					listBox.OptimalSize = listBox.ClientSize;
					// DropDownControl blocks until CloseDropDown is called or the drop-down is
					// dismissed, so the handlers above run while it waits.
					service.DropDownControl(listBox);
					// The final result is recomputed from the stop reason, so it replaces any
					// value set by the handlers. Cancel keeps the original value.
					result = EndEdit(listBox, value, gridService.StopEditReason);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Both null checks return the old value, so with no selection the cell keeps its value
		/// whatever allowEmpty is.
		/// </summary>
		public override object EndEdit(ListBox listBox, object value)
		{
			// Closing without a selection keeps the old value, also where empty is not allowed.
			if (listBox.SelectedItem == null && !allowEmpty)
				return value;
			if (listBox.SelectedItem == null)
				return value;
			return ((ListBoxItem) listBox.SelectedItem).Value;
		}
		
		public object EndEdit(ListBox listBox, object value, StopEditReason reason)
		{
			if (reason == StopEditReason.Cancel)
				return value;
			if (listBox.SelectedItem == null && !allowEmpty)
				return value;
			if (listBox.SelectedItem == null)
				return value;
			return ((ListBoxItem) listBox.SelectedItem).Value;
		}
		
		public override bool GetPaintCellSupported()
		{
			return true;
		}
		
		public override void PaintCell(Dapfor.Net.Ui.PaintCellEventArgs e)
		{
			// object.Equals also matches when both values are null, so an item whose Value is null
			// is shown for an empty cell.
			ListBoxItem lbi = items.Find(delegate(ListBoxItem lbia) { return Equals(lbia.Value, e.Cell.Value); });
			try
			{
			    // A null cell value with no null item throws here and the exception is swallowed,
			    // leaving the text as the grid set it.
			    e.Text = lbi == null ? e.Cell.Value.ToString() : lbi.Display;
			}
			catch (Exception)
			{
				
			}			
			base.PaintCell(e);
		}
	}
}
