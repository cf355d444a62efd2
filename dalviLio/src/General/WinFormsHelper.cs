using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace dalviLio.General
{
    /// <summary>
    /// Pomocné funkce pro aplikace Windows Forms
    /// </summary>
    public static class WinFormsHelper
    {
        /// <summary>
        /// Aktivní formulář aplikace (nebo první otevřený, pokud aplikace není aktivní)
        /// </summary>
        public static Form GetActiveForm()
        {
            Form form = Form.ActiveForm;
            if (form == null && Application.OpenForms.Count > 0)
                form = Application.OpenForms[0];
            return form;
        }

        /// <summary>
        /// Adresář uživatelských dat aplikace; vytvoří se, pokud neexistuje
        /// </summary>
        public static string GetUserDataDir()
        {
            string app = (Assembly.GetEntryAssembly() ?? typeof(WinFormsHelper).Assembly).GetName().Name;
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), app);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Nová jedinečná cesta v dočasném adresáři s danou příponou (soubor neexistuje)
        /// </summary>
        public static string GetTempFilePath(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + extension);
        }

        /// <summary>
        /// Uloží tabulku i se schématem do souboru
        /// </summary>
        public static void SerializeDataTable(DataTable table, string file)
        {
            if (String.IsNullOrEmpty(table.TableName))
                table.TableName = Path.GetFileNameWithoutExtension(file);
            table.WriteXml(file, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Načte tabulku i se schématem ze souboru
        /// </summary>
        public static DataTable DeserializeDataTable(string file)
        {
            DataTable table = new DataTable();
            table.ReadXml(file);
            table.AcceptChanges();
            return table;
        }
    }
}
