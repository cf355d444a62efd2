using System;
using dalviLio.General;
using dalviLio.Data;
using dalviLio.General.Common;
using System.Collections.Generic;
using System.Xml;
using System.Data;

namespace dalviLio.Internal.Model
{
    /// <summary>
    /// Describes one column of a lookup table: its database name, the caption users see, whether it
    /// can be edited, and an optional relation to another table whose values are offered as
    /// suggestions.
    /// </summary>
    class SloupecCiselniku
    {
        public enum EditableEnum { Yes, No, Empty }
        /// <summary>
        /// Které sloupce mají relace apod.
        /// Načítá se s DataTables.xml.
        /// </summary>
        List<ListBoxItem> relations;

        string rel_val;
        string rel_desc;
        string rel_select;

        bool loadingFailed;


        /// <summary>
        /// Caption defaults to the name. Editable starts as Empty and Hidden as false until the
        /// other constructors or the setters change them.
        /// </summary>
        public SloupecCiselniku(string name)
        {
            Name = name;
            Caption = name;
            Editable = EditableEnum.Empty;
            Hidden = false;
        }

        public SloupecCiselniku(string name, string caption)
            : this(name)
        {
            Caption = caption;
        }

        public SloupecCiselniku(string name, string caption, EditableEnum editable)
            : this(name, caption)
        {
            Editable = editable;
        }

        /// <summary>
        /// Jméno sloupce v tabulkách (tak, jak je v databázi).
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Název sloupce, který uživatel vidí.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Formát sloupce - hodi se u času a u číselných sloupců.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Příznak editovatelnosti sloupce.<br />
        /// Yes = uživatel manuálně zadává hodnoty sloupce.<br />
        /// No = sloupec je ručně needitovatelný,<br />
        ///     hodnoty do něho lze zadávat automaticky bez ohledu na relační
        ///     notaci v tomto sloupci.<br />
        /// Empty = uživatel nemůže do sloupce zadávat hodnoty
        ///     a ani do něho nelze automaticky zadávat hodnoty,
        ///     protože je relačně notovaný.
        /// </summary>
        public EditableEnum Editable { get; set; }

        /// <summary>
        /// Příznak skrytosti, takové položky se nezapisují vůbec nikam ven - jsou pouze pro interní potřeby programu.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Stays null until LoadSuggestions succeeds once, and also when no relation is set or
        /// loading failed.
        /// </summary>
        public List<ListBoxItem> Suggestions
        {
            get { return relations; }
        }

        /// <summary>
        /// A null node leaves the relation unset, so LoadSuggestions returns false. VALUE_COL_NAME
        /// must be present. RECORDSOURCE takes precedence, and TABLE is read only when RECORDSOURCE
        /// is absent.
        /// </summary>
        public void SetRelations(XmlNode xmlData)
        {
            #region jedna nebo druha moznost, pokud neni druha moznost, zjisti se zpusobem "nula"
            if (xmlData != null)
            {
                rel_val = xmlData.Attributes["VALUE_COL_NAME"].Value;
                if (xmlData.Attributes["DESC_COL_NAME"] != null)
                    rel_desc = xmlData.Attributes["DESC_COL_NAME"].Value;

                if (xmlData.Attributes["RECORDSOURCE"] != null)
                    rel_select = xmlData.Attributes["RECORDSOURCE"].Value;
                else
                {
                    string tab = xmlData.Attributes["TABLE"].Value;

                    // Example: value ID, description NAZEV, table T gives "SELECT DISTINCT ID,
                    // NAZEV FROM T ORDER BY NAZEV,ID". Without a description it gives "SELECT
                    // DISTINCT ID FROM T ORDER BY ID".
                    rel_select = "SELECT DISTINCT " + rel_val +
                        (string.IsNullOrEmpty(rel_desc) ? "" : ", " + rel_desc) +
                        " FROM " + tab +
                        " ORDER BY " + (string.IsNullOrEmpty(rel_desc) ? rel_val : rel_desc + "," + rel_val);
                }
            }
            #endregion
        }

        /// <summary>
        /// Pokud sloupec má definované relace do jiné tabulky, načtou se jejich hodnoty.
        /// </summary>
        /// <param name="dal">druh muzae (na ktery je napojena aktualni databaze)</param>
        /// <returns>Výsledek načítání (v některých případech (jako SQLCE, který nemá dostatek podpory NULL sloupců v indexu) je potřeba
        /// vynechat načítání automatických doporučení, aby nebylo možno přijít o default nastavení tabulek pro relačně propojené sloupce).</returns>
        public bool LoadSuggestions(DAL dal)
        {
            // After one failure the flag stays set for the life of this object, so the query is
            // never retried.
            if (loadingFailed || string.IsNullOrEmpty(rel_select))
                return false;

            // The list is loaded only once. Later calls reuse it and return true.
            if (relations == null)
            {
                DataTable data;

                try
                {
                    data = dal.Query(rel_select);
                    relations = new List<ListBoxItem>();

                    // A RECORDSOURCE query may leave out the description column, and then the
                    // value is shown as its own description.
                    string desc = (!string.IsNullOrEmpty(rel_desc) && data.Columns.Contains(rel_desc)) ?
                        rel_desc : rel_val;

                    foreach (DataRow dr in data.Rows)
                    {
                        // Display text is "description (value)", while the item value keeps the
                        // raw cell object.
                        relations.Add(new ListBoxItem(dr[desc].ToString() + " (" + dr[rel_val].ToString() + ")",
                            dr[rel_val]));
                    }
                }
                catch (Exception ex)
                {
                    loadingFailed = true;
                    relations = null;
                    Common.Log.Write("LoadSuggestions@SloupecCiselniku", ex);
                    return false;
                }
            }

            return true;
        }
    }
}
