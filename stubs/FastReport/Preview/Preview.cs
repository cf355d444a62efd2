// Stand-in for FastReport's preview: a window listing the layout's texts (parameters filled in)
// and one table per registered data source.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Data;

namespace FastReport.Preview
{
    public class PreviewSettings
    {
        public string Text { get; set; }
    }

    public class PreviewForm : Form
    {
        public PreviewForm(Report report)
        {
            Text = Utils.Config.PreviewSettings.Text ?? report.FileName;
            Size = new Size(700, 500);
            // This stub shows data-source tables and layout texts, unlike FastReport, whose
            // preview shows the prepared report pages.
            TabControl pages = new TabControl { Dock = DockStyle.Fill };
            foreach (DataSourceBase ds in report.DataSources)
            {
                TabPage page = new TabPage(ds.Name);
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = ds.Table, ReadOnly = true, AllowUserToAddRows = false });
                pages.TabPages.Add(page);
            }
            Label texts = new Label { Dock = DockStyle.Top, AutoSize = true };
            texts.Text = String.Join(Environment.NewLine, report.Element.Descendants("TextObject")
                .Select(x => report.FillParameters((string)x.Attribute("Text") ?? "")).ToArray());
            Controls.Add(pages);
            Controls.Add(texts);
        }
    }
}
