using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace dalviLio.General
{
    /// <summary>
    /// Nastavení aplikace uložená v souboru
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Name of the settings file; the full path is kept separately in filePath.
        /// </summary>
        private string fileName;
        private string filePath;

        /// <summary>
        /// Held in memory and written back as a whole by Save, which every changing method calls
        /// straight away.
        /// </summary>
        private Dictionary<string, object> values;

        /// <summary>
        /// Vytvoří nastavení a načte je ze souboru v adresáři aplikace
        /// </summary>
        /// <param name="fileName"></param>
        public Settings(string fileName)
        {
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            this.fileName = fileName;

            this.filePath = Path.Combine(Application.StartupPath, fileName);

            Load();
        }

        /// <summary>
        /// Vytvoří nastavení a načte je ze souboru v zadaném adresáři
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="path"></param>
        public Settings(string fileName, string path)
        {
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            this.fileName = fileName;
            this.values = new Dictionary<string, object>();

            this.filePath = Path.Combine(path, fileName);

            Load();
        }

        /// <summary>
        /// Načte nastavení
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            // The values are replaced, not merged. A missing file or one that cannot be read
            // leaves an empty set and returns false.
            if (File.Exists(filePath))
            {
                StreamReader r = new StreamReader(filePath);
                try {
                    this.values = Internal.Serialization.DCDeserialize<Dictionary<string, object>>(r.ReadToEnd());
                }
                catch (Exception) {
                    // The file's contents are dropped from memory here, so the next Save
                    // overwrites the file with only the values set afterwards.
                    this.values = new Dictionary<string, object>();
                    return false;
                }
                finally {
                    r.Close();
                }
                return true;
            }
            else {
                this.values = new Dictionary<string, object>();
                return false;
            }
        }

        /// <summary>
        /// Uloží data
        /// </summary>
        public void Save()
        {
            // Overwrites the file (no append) with the entire dictionary on every call; the file is
            // opened only once the dictionary is serialized, so a failure leaves it as it was.
            string data = Internal.Serialization.DCSerialize<Dictionary<string, object>>(this.values);
            StreamWriter sw = new StreamWriter(filePath);
            sw.Write(data);
            sw.Close();
        }

        /// <summary>
        /// Zapíše hodnotu
        /// </summary>
        public void SetValue(string name, object value)
        {
            if (HasValue(name))
            {
                values[name] = value;
            }
            else {
                values.Add(name, value);
            }
            // Each call rewrites the whole file, so setting N values costs N writes.
            Save();
        }

        /// <summary>
        /// Vrací uloženou hodnotu 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public object GetValue(string name)
        {
            if (HasValue(name))
            {
                return values[name];
            }
            // Unknown names throw. The overload with a default value avoids this.
            throw new InvalidOperationException("Nastavení s názvem " + name + " neexistuje.");
        }

        /// <summary>
        /// Vrací uloženou hodnotu 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public object GetValue(string name, object defaultValue)
        {
            if (HasValue(name))
            {
                return GetValue(name);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Testuje, že nastavení existuje
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool HasValue(string name)
        {
            return values.ContainsKey(name);
        }

        /// <summary>
        /// Testuje, zda nastavení neexistuje nebo nemá žádnou hodnotu
        /// </summary>
        public bool HasEmptyValue(string name)
        {
            if (HasValue(name))
            {
                object obj = GetValue(name);
                // A stored empty string or null counts as empty, the same as a missing name.
                return (obj==null || string.IsNullOrEmpty(obj.ToString()));
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Smaže hodnotu
        /// </summary>
        /// <returns></returns>
        public bool DeleteValue(string name)
        {
            // Remove returns false for an unknown name. The file is rewritten in either case.
            bool res = this.values.Remove(name);
            Save();
            return res;
        }

        /// <summary>
        /// Smaže všechny hodnoty
        /// </summary>
        public void Clear()
        {
            this.values.Clear();
            Save();
        }

    }
}
