// Stand-in for FastReport's report designer: a window with the template text, Open and Save
// buttons; saving and opening go through the EnvironmentSettings events.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design
{
    public delegate void OpenSaveReportEventHandler(object sender, OpenSaveReportEventArgs e);

    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);

    public class OpenSaveReportEventArgs : EventArgs
    {
        public OpenSaveReportEventArgs(Report report, string fileName)
        {
            Report = report;
            FileName = fileName;
        }

        public Report Report { get; private set; }

        public string FileName { get; private set; }
    }

    public class OpenSaveDialogEventArgs : EventArgs
    {
        public OpenSaveDialogEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public bool Cancel { get; set; }

        public string FileName { get; set; }
    }

    public class DesignerSettings
    {
        public string Text { get; set; }
    }

    /// <summary>The designer window: the layout text can be edited, opened and saved.</summary>
    public class DesignerForm : Form
    {
        private readonly Report report;
        private readonly TextBox layout;

        public DesignerForm(Report report)
        {
            this.report = report;
            Text = (Utils.Config.DesignerSettings.Text ?? "") + report.FileName;
            Size = new Size(700, 500);
            // In this stub the report layout is edited as plain template text in a text box,
            // unlike FastReport, whose designer edits the report on a visual design surface.
            layout = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
            layout.Text = report.SaveToString();
            ToolStrip bar = new ToolStrip { Dock = DockStyle.Top };
            bar.Items.Add("Open", null, delegate { OpenLayout(); });
            bar.Items.Add("Save", null, delegate { SaveLayout(); });
            string data = "";
            foreach (Data.DataSourceBase ds in report.DataSources)
                data += ds.Name + " ";
            bar.Items.Add(new ToolStripLabel("Data: " + data));
            Controls.Add(layout);
            Controls.Add(bar);
        }

        public Report Report
        {
            get { return report; }
        }

        /// <summary>Takes the edited text into the report and saves it; returns whether it was saved.</summary>
        public bool SaveLayout()
        {
            try
            {
                report.LoadFromString(layout.Text);
                return report.SaveFromDesigner(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool OpenLayout()
        {
            try
            {
                if (!report.OpenFromDesigner(this))
                    return false;
                layout.Text = report.SaveToString();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
