using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dorneTix.Properties;

namespace dorneTix
{
    /// <summary>
    /// The record of one tree: its fields (a click on a field caption shows the glossary entry),
    /// its treatments, and buttons for its photos and its place on the map.
    /// </summary>
    public class Tree : UserControl
    {
        /// <summary>
        /// Captions of the known columns; other columns show their own name.
        /// </summary>
        static readonly Dictionary<string, string> captions = new Dictionary<string, string>
        {
            { "MESTO", Resources.project }, { "KU", Resources.ward }, { "TYP", Resources.type },
            { "PLOCHA", Resources.green_area }, { "CISLO", Resources.number }, { "RFID", Resources.arboTag },
            { "TAXON", Resources.tree_species }, { "HODNOCENO", Resources.inspected }, { "VYSKA", Resources.height },
            { "PRUMER1", Resources.diam1 }, { "GPS_A", Resources.gpsLat }, { "GPS_B", Resources.gpsLon },
            { "FYZ_STA", Resources.age_class }, { "FYZ_STAA", Resources.expectancy }, { "NAL_ZAS", Resources.priority },
            { "SAD_HODNOTA", Resources.total_result }, { "ZHUTNENI", Resources.compaction }, { "ASFALT", Resources.surface_sealing },
            { "KORENOVA_MISA", Resources.type_of_site }, { "SUCH_VYH", Resources.qtyDeadwood }, { "DEF_VETVENI", Resources.codominants },
        };

        /// <summary>
        /// Columns whose codes are shown with their caption from the code list C_&lt;column&gt;.
        /// </summary>
        static readonly string[] codeLists = { "FYZ_STA", "FYZ_STAA", "NAL_ZAS", "SAD_HODNOTA", "ASFALT", "ZHUTNENI", "KORENOVA_MISA", "SUCH_VYH", "DEF_VETVENI" };

        protected ToolStrip toolStrip;
        protected ToolStripButton photoBTN;
        protected ToolStripButton mapBTN;
        protected Panel fields;
        protected DataGridView treatments;

        /// <summary>
        /// The loaded T_STROM row (with MESTO, KU, TYP, PLOCHA), or null.
        /// </summary>
        public DataRow Data { get; private set; }

        public Tree()
        {
            BackColor = Color.FromArgb(243, 233, 136);

            fields = new Panel();
            fields.Dock = DockStyle.Fill;
            fields.AutoScroll = true;

            treatments = new DataGridView();
            treatments.Dock = DockStyle.Bottom;
            treatments.Height = 150;
            treatments.ReadOnly = true;
            treatments.AllowUserToAddRows = false;
            treatments.AllowUserToDeleteRows = false;
            treatments.BackgroundColor = Color.FromArgb(253, 253, 210);
            treatments.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            photoBTN = new ToolStripButton("Photos", Resources.photo, (s, e) => { if (Data != null) Program.MainForm.ShowPhotos(Data["STROM_ID"].ToString(), Data["RFID"].ToString()); });
            mapBTN = new ToolStripButton("Map", Resources.map, (s, e) => { if (Data != null) Program.MainForm.ShowTreeOnMap(Data["STROM_ID"].ToString()); });
            photoBTN.Name = "photoBTN";
            mapBTN.Name = "mapBTN";
            toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { photoBTN, mapBTN });
            toolStrip.Dock = DockStyle.Top;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;

            Controls.Add(fields);
            Controls.Add(treatments);
            Controls.Add(toolStrip);
        }

        /// <summary>
        /// Hides the buttons: the view is read-only.
        /// </summary>
        public void DisableButtons()
        {
            toolStrip.Visible = false;
        }

        /// <summary>
        /// Loads the tree with this STROM_ID; false when there is none.
        /// </summary>
        public virtual bool LoadData(string stromId)
        {
            Data = null;
            fields.Controls.Clear();
            treatments.DataSource = null;
            long n;
            object key = long.TryParse(stromId, out n) ? (object)n : stromId;

            DataTable t = Form1.Query("SELECT s.*, m.MESTO, k.KU, t.POPIS as TYP, p.PLOCHA FROM T_STROM s"
                + " LEFT OUTER JOIN T_MESTO m ON s.MESTO_ID=m.MESTO_ID LEFT OUTER JOIN T_KU k ON s.KU_ID=k.KU_ID"
                + " LEFT OUTER JOIN T_TYP t ON s.TYP_ID=t.TYP_ID LEFT OUTER JOIN T_PLOCHA p ON s.PLOCHA_ID=p.PLOCHA_ID"
                + " WHERE s.STROM_ID=@p0", key);
            if (t == null || t.Rows.Count == 0) return false;
            Data = t.Rows[0];

            fields.SuspendLayout();
            foreach (DataColumn c in t.Columns)
                AddField(c.ColumnName, Data[c]);
            fields.ResumeLayout();

            treatments.DataSource = Form1.Query("SELECT * FROM T_OSETRENI WHERE STROM_ID=@p0", key);
            return true;
        }

        /// <summary>
        /// Adds one caption and its value; keys and binary values are left out.
        /// </summary>
        protected void AddField(string name, object value)
        {
            if (value is byte[] || name == "ID" || name.EndsWith("_ID")) return;
            string caption;
            if (!captions.TryGetValue(name, out caption)) caption = name;

            string text;
            if (value is DateTime) text = ((DateTime)value).ToShortDateString();
            else text = Convert.ToString(value);
            if (name == "TAXON") text = classes.Taxon.Display(text);
            if (text.Length > 0 && Array.IndexOf(codeLists, name) >= 0)
            {
                DataSet lk = Program.MainForm.getLookupTable("C_" + name);
                if (lk.Tables.Count == 1)
                    foreach (DataRow r in lk.Tables[0].Select("CODE='" + text.Replace("'", "''") + "'"))
                        text += ": " + r["CAPTION"];
            }

            // One line of 26 pixels a field: the caption on the left, the value beside it.
            int y = fields.Controls.Count / 2 * 26 + 4;
            LinkLabel l = new LinkLabel();
            l.Text = caption;
            l.SetBounds(4, y + 3, 136, 20);
            l.LinkClicked += (s, e) => Glosary.Show(name, caption);
            TextBox v = new TextBox();
            v.Text = text;
            v.ReadOnly = true;
            v.SetBounds(144, y, Math.Max(100, fields.ClientSize.Width - 170), 22);
            v.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            fields.Controls.Add(l);
            fields.Controls.Add(v);
        }

        /// <summary>
        /// Text of a rating code ("2".."5"): the caption of that one-character label in S_LABELS,
        /// else the code itself.
        /// </summary>
        public string MapHodnoceni(string code)
        {
            DataSet lk = Program.MainForm.getLookupTable("S_LABELS");
            if (lk.Tables.Count == 1)
                foreach (DataRow r in lk.Tables[0].Rows)
                    if (code.Equals(r["CODE"].ToString()))
                        return r["CAPTION"].ToString();
            return code;
        }
    }
}
