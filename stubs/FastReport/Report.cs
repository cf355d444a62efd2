// Stand-in for FastReport's Report (report renderer and designer). A plain replacement: the report
// keeps its template text (an XML layout), its registered data and its parameters; Show opens a
// plain preview of the registered data, Design opens the template text and raises the save/open
// events of EnvironmentSettings.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Design;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>An object of the report layout; layout elements carry their name in the Name attribute.</summary>
    public class Base
    {
        internal XElement Element;

        internal Base(XElement element)
        {
            Element = element;
        }

        public string Name
        {
            get { return (string)Element.Attribute("Name"); }
        }

        /// <summary>Finds the layout object with the given name below this one (or this one).</summary>
        public Base FindObject(string name)
        {
            XElement found = Element.DescendantsAndSelf().FirstOrDefault(x => (string)x.Attribute("Name") == name);
            if (found == null)
                return null;
            if (found.Name.LocalName == "TextObject")
                return new TextObject(found);
            return new Base(found);
        }
    }

    /// <summary>A text of the layout (element TextObject, attribute Text).</summary>
    public class TextObject : Base
    {
        internal TextObject(XElement element) : base(element)
        {
        }

        public string Text
        {
            get { return (string)Element.Attribute("Text") ?? ""; }
            set { Element.SetAttributeValue("Text", value); }
        }
    }

    public class Report : Base, IDisposable
    {
        private readonly List<DataSourceBase> dataSources = new List<DataSourceBase>();
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public Report() : base(new XElement("Report"))
        {
        }

        public string FileName { get; set; }

        public IList<DataSourceBase> DataSources
        {
            get { return dataSources; }
        }

        public IDictionary<string, object> Parameters
        {
            get { return parameters; }
        }

        public void RegisterData(DataTable data, string name)
        {
            dataSources.RemoveAll(x => x.Name == name);
            dataSources.Add(new TableDataSource(name, data));
        }

        /// <summary>The first table of the set is registered under the name, further ones under their own table names.</summary>
        public void RegisterData(DataSet data, string name)
        {
            for (int i = 0; i < data.Tables.Count; i++)
                RegisterData(data.Tables[i], i == 0 ? name : data.Tables[i].TableName);
        }

        public DataSourceBase GetDataSource(string name)
        {
            return dataSources.FirstOrDefault(x => x.Name == name);
        }

        public void SetParameterValue(string name, object value)
        {
            parameters[name] = value;
        }

        public object GetParameterValue(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Loads a layout; throws on a missing file or a broken layout.</summary>
        public void Load(string fileName)
        {
            LoadFromString(File.ReadAllText(fileName));
        }

        public void Load(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            using (StreamReader reader = new StreamReader(stream))
                LoadFromString(reader.ReadToEnd());
        }

        public void LoadFromString(string layout)
        {
            XElement root = XElement.Parse(layout);
            if (root.Name.LocalName != "Report")
                throw new FormatException("The layout is not a report.");
            Element = root;
        }

        public string SaveToString()
        {
            return Element.ToString();
        }

        /// <summary>The stand-in holds no resources to release.</summary>
        public void Dispose()
        {
        }

        /// <summary>Opens the plain preview of the registered data.</summary>
        public void Show(bool modal)
        {
            PreviewForm form = new PreviewForm(this);
            if (modal)
                form.ShowDialog();
            else
                form.Show();
        }

        /// <summary>Opens the template text in the plain designer.</summary>
        public void Design(bool modal)
        {
            DesignerForm form = new DesignerForm(this);
            if (modal)
                form.ShowDialog();
            else
                form.Show();
        }

        /// <summary>Text of a layout object with [name] parameter references filled in.</summary>
        internal string FillParameters(string text)
        {
            foreach (KeyValuePair<string, object> p in parameters)
                text = text.Replace("[" + p.Key + "]", Convert.ToString(p.Value));
            return text;
        }

        /// <summary>
        /// Saves the current layout as the designer does: the save dialog event may cancel it; a
        /// CustomSaveReport handler then takes the layout, otherwise it is written to FileName.
        /// Returns whether it was saved.
        /// </summary>
        internal bool SaveFromDesigner(object sender)
        {
            OpenSaveDialogEventArgs dialog = new OpenSaveDialogEventArgs(FileName);
            if (!EnvironmentSettings.RaiseSaveDialog(sender, dialog))
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.FileName = FileName;
                    sfd.Filter = "Report (*.frx)|*.frx";
                    if (sfd.ShowDialog() != DialogResult.OK)
                        return false;
                    dialog.FileName = sfd.FileName;
                }
            }
            if (dialog.Cancel)
                return false;
            FileName = dialog.FileName;
            if (!EnvironmentSettings.RaiseSaveReport(sender, new OpenSaveReportEventArgs(this, FileName)))
                File.WriteAllText(FileName, SaveToString());
            return true;
        }

        /// <summary>Opens another layout as the designer does; the open dialog event may cancel it.</summary>
        internal bool OpenFromDesigner(object sender)
        {
            OpenSaveDialogEventArgs dialog = new OpenSaveDialogEventArgs(FileName);
            if (!EnvironmentSettings.RaiseOpenDialog(sender, dialog))
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Report (*.frx)|*.frx";
                    if (ofd.ShowDialog() != DialogResult.OK)
                        return false;
                    dialog.FileName = ofd.FileName;
                }
            }
            if (dialog.Cancel || String.IsNullOrEmpty(dialog.FileName))
                return false;
            Load(dialog.FileName);
            FileName = dialog.FileName;
            return true;
        }
    }
}
