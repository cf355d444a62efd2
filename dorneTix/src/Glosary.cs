/*
 * Shows a glossary entry for a named element in an information message box. The first Show call
 * loads the glossary XML for the current language, falling back to English, and keeps it in static
 * fields for all later calls. Before display, PrepareText fills {-...-} markers in the entry from
 * the main form's tree and from its lookup tables via LookToString.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using dorneTix.Properties;

namespace dorneTix
{
    public static class Glosary
    {
        private static XDocument data;
        private static bool found;

        /// <summary>
        /// Set after the first load attempt even when no file exists, so a missing glossary is not
        /// searched for again.
        /// </summary>
        private static bool init;

        private static void Init()
        {
            var glossaryFile = Application.StartupPath + "\\glossary\\glossary_" + Program.Ln2 + ".xml";
            if (System.IO.File.Exists(glossaryFile))
            {
                found = true;
            }
            else if (System.IO.File.Exists(Application.StartupPath + "\\glossary\\glossary_en.xml"))
            {
                found = true;
                glossaryFile = Application.StartupPath + "\\glossary\\glossary_en.xml";
            }

            if (found)
            {
                data = XDocument.Load(glossaryFile);
            }

            init = true;
        }

        /// <summary>
        /// Show context information from XML
        /// </summary>
        /// <param name="name">Element name</param>
        /// <param name="text">Element text</param>
        public static void Show(string name, string text)
        {
            if (!init)
                Init();

            if (data == null) return;

            var matches = from c in data.Element("GLOSARIES").Elements("GLOSARY") where c.Attribute("NAME").Value.Equals(name) select c;

            // A name with no entry, or with several, shows nothing.
            if (matches.Count() == 1)
            {
                var txt = PrepareText(matches.First().Value);
                MessageBox.Show(Program.MainForm, Resources.glosary_text + " " + text + "\n" + txt, Resources.glosary,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private static string PrepareText(string text)
        {
            var strCont = text;

            // Lazy match: with two {-...-} markers on one line, each is matched on its own.
            var regCodebook = new Regex("{-(.+?)-}");
            // Numbered markers are shifted by one, so {-1-} takes MapHodnoceni("2") and {-4-}
            // takes MapHodnoceni("5"). They are replaced before the general pattern runs, which
            // would otherwise send {-1-} to LookToString("1").
            strCont = strCont.Replace("{-1-}", Program.MainForm.tree.MapHodnoceni("2"));
            strCont = strCont.Replace("{-2-}", Program.MainForm.tree.MapHodnoceni("3"));
            strCont = strCont.Replace("{-3-}", Program.MainForm.tree.MapHodnoceni("4"));
            strCont = strCont.Replace("{-4-}", Program.MainForm.tree.MapHodnoceni("5"));
            var codebookExists = regCodebook.Match(strCont);
            if (codebookExists.Success)
            {
                // Every remaining {-...-} marker is replaced with the list for its own name.
                strCont = regCodebook.Replace(strCont, m => LookToString(m.Groups[1].Value));
            }

            return strCont;
        }

        private static string LookToString(string name)
        {
            var lkText = "";
            var lkTable = Program.MainForm.getLookupTable(name);
            // A lookup result without exactly one table yields an empty string, so the marker
            // vanishes from the text.
            if (lkTable.Tables.Count != 1) return lkText;
            foreach (DataRow r in lkTable.Tables[0].Rows)
            {
                // A row with CODE 1 and CAPTION Low becomes "1:   Low" followed by a line break.
                lkText += r["CODE"] + ":   " + r["CAPTION"] + Environment.NewLine;
            }

            return lkText;
        }
    }
}
