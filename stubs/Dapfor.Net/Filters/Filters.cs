// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// header filters of grid columns, edited in a drop-down under the column caption.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dapfor.Net.Ui;

namespace Dapfor.Net.Filters
{
    /// <summary>Base of the column filters: a UITypeEditor that edits itself in a drop-down.</summary>
    public abstract class ColumnFilter : UITypeEditor, IFilter
    {
        /// <summary>The column the filter is set on.</summary>
        public Column Column { get; internal set; }

        /// <summary>Whether the filter hides anything.</summary>
        public abstract bool IsActive { get; }

        public abstract bool IsFiltered(Row row);

        /// <summary>Removes the condition (without raising FilterUpdated).</summary>
        public abstract void Clear();

        public event EventHandler FilterUpdated;

        protected void OnFilterUpdated()
        {
            var h = FilterUpdated;
            if (h != null) h(this, EventArgs.Empty);
        }

        protected abstract Control CreateEditControl(IWindowsFormsEditorService service);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null) return value;
            using (Control c = CreateEditControl(service))
                service.DropDownControl(c);
            return value;
        }

        internal static object Key(object v)
        {
            return v ?? DBNull.Value;
        }
    }

    /// <summary>Shows the column's distinct values with check boxes; unchecked values are hidden.</summary>
    public class ValueEqualityCheckBoxFilter : ColumnFilter
    {
        private readonly HashSet<object> hidden = new HashSet<object>();

        public override bool IsActive { get { return hidden.Count > 0; } }

        public override bool IsFiltered(Row row)
        {
            if (hidden.Count == 0 || Column == null || row.IsGroup) return false;
            return hidden.Contains(Key(row.GetValue(Column.Id)));
        }

        public override void Clear() { hidden.Clear(); }

        protected override Control CreateEditControl(IWindowsFormsEditorService service)
        {
            var values = new SortedDictionary<string, object>(StringComparer.CurrentCulture);
            if (Column != null && Column.Grid != null)
            {
                foreach (Row r in Column.Grid.AllDataRows)
                {
                    object v = Key(r.GetValue(Column.Id));
                    string t = r[Column.Id] != null ? r[Column.Id].Text : Convert.ToString(v);
                    if (!values.ContainsKey(t)) values.Add(t, v);
                }
            }
            var list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false, BorderStyle = BorderStyle.FixedSingle };
            list.Items.Add(Localization.All, hidden.Count == 0);
            var keys = new List<object> { null };
            foreach (var kv in values)
            {
                list.Items.Add(kv.Key, !hidden.Contains(kv.Value));
                keys.Add(kv.Value);
            }
            int h = list.ItemHeight * Math.Min(keys.Count, 15) + 6;
            list.Size = new Size(Math.Max(150, Column != null ? Column.Width : 150), h);
            bool busy = false;
            list.ItemCheck += (s, e) =>
            {
                if (busy) return;
                busy = true;
                bool on = e.NewValue == CheckState.Checked;
                if (e.Index == 0)
                {
                    for (int i = 1; i < keys.Count; i++)
                    {
                        list.SetItemChecked(i, on);
                        if (on) hidden.Remove(keys[i]); else hidden.Add(keys[i]);
                    }
                }
                else
                {
                    if (on) hidden.Remove(keys[e.Index]); else hidden.Add(keys[e.Index]);
                    list.SetItemChecked(0, hidden.Count == 0 && on);
                }
                busy = false;
                OnFilterUpdated();
            };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return) service.CloseDropDown(); };
            return list;
        }
    }

    /// <summary>Keeps rows whose date lies between the chosen bounds (each bound optional).</summary>
    public class DateFilter : ColumnFilter
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }

        public override bool IsActive { get { return From.HasValue || To.HasValue; } }

        public override bool IsFiltered(Row row)
        {
            if (!IsActive || Column == null || row.IsGroup) return false;
            object v = row.GetValue(Column.Id);
            if (!(v is DateTime)) return true;
            DateTime d = ((DateTime)v).Date;
            return (From.HasValue && d < From.Value.Date) || (To.HasValue && d > To.Value.Date);
        }

        public override void Clear() { From = null; To = null; }

        protected override Control CreateEditControl(IWindowsFormsEditorService service)
        {
            var panel = new Panel { Size = new Size(220, 96), BorderStyle = BorderStyle.FixedSingle };
            var from = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Location = new Point(6, 6), Width = 206 };
            var to = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Location = new Point(6, 34), Width = 206 };
            from.Value = From ?? DateTime.Today; from.Checked = From.HasValue;
            to.Value = To ?? DateTime.Today; to.Checked = To.HasValue;
            var ok = new Button { Text = Localization.Apply, Location = new Point(6, 64), Width = 100 };
            var clear = new Button { Text = Localization.All, Location = new Point(112, 64), Width = 100 };
            ok.Click += (s, e) =>
            {
                From = from.Checked ? (DateTime?)from.Value.Date : null;
                To = to.Checked ? (DateTime?)to.Value.Date : null;
                service.CloseDropDown();
                OnFilterUpdated();
            };
            clear.Click += (s, e) => { Clear(); service.CloseDropDown(); OnFilterUpdated(); };
            panel.Controls.AddRange(new Control[] { from, to, ok, clear });
            return panel;
        }
    }
}
