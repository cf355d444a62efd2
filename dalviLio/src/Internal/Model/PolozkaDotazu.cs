using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using dalviLio.Data;

namespace dalviLio.Internal.Model
{
    /// <summary>
    /// Jedna položka uloženého dotazu: sloupec tabulky (alias.sloupec), funkce nebo výpočet.
    /// Textová podoba (ToString) je "Typ|Razeni|Tabulka|Alias|Nazev" a nesmí obsahovat středník,
    /// protože Dotaz položky ukládá spojené středníkem.
    /// </summary>
    public class PolozkaDotazu
    {
        public enum TypPolozky { Položka, Funkce, Výpočet }

        public enum RazeniPolozky { NeRadit, Vzestupne, Sestupne, VzestupneVsechny, SestupneVsechny }

        private const string AGREGACE_REGX = @"\b(SUM|COUNT|AVG|MIN|MAX)\s*\(";

        private string jmeno;
        private string tabulka;

        /// <summary>
        /// Položka typu sloupec: jmeno je název sloupce, tabulka alias tabulky
        /// </summary>
        public PolozkaDotazu(string jmeno, string tabulka)
        {
            this.jmeno = jmeno;
            this.tabulka = tabulka;
            this.Typ = TypPolozky.Položka;
            this.Razeni = RazeniPolozky.NeRadit;
        }

        /// <summary>
        /// Načte položku z její textové podoby (ToString)
        /// </summary>
        public PolozkaDotazu(string serialized)
        {
            string[] parts = serialized.Split(new char[] { '|' }, 5);
            this.Typ = (TypPolozky)Enum.Parse(typeof(TypPolozky), parts[0]);
            this.Razeni = (RazeniPolozky)Enum.Parse(typeof(RazeniPolozky), parts[1]);
            this.tabulka = parts[2].Length > 0 ? parts[2] : null;
            this.Alias = parts[3].Length > 0 ? parts[3] : null;
            this.jmeno = parts[4];
        }

        public TypPolozky Typ { get; private set; }

        public RazeniPolozky Razeni { get; private set; }

        /// <summary>
        /// Název sloupce ve výsledku
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Sloupec (alias.sloupec) nebo výraz; používá se v GROUP BY a ORDER BY
        /// </summary>
        public string Nazev
        {
            get { return Typ == TypPolozky.Položka ? tabulka + "." + jmeno : jmeno; }
        }

        /// <summary>
        /// Aliasy tabulek, na které položka odkazuje
        /// </summary>
        public List<string> Tabulky
        {
            get
            {
                if (Typ == TypPolozky.Položka)
                    return new List<string>() { tabulka };
                return Dotaz.ParseTables(jmeno);
            }
        }

        /// <summary>
        /// Funkce nebo výpočet obsahující agregační funkci
        /// </summary>
        public bool IsAggregation()
        {
            return Typ != TypPolozky.Položka && Regex.IsMatch(jmeno, AGREGACE_REGX, RegexOptions.IgnoreCase);
        }

        public string ToSQL(DAL DAL)
        {
            return ToSQL(new char[0], new char[0], DAL);
        }

        /// <summary>
        /// Text položky pro SELECT; {0} a {1} stojí tam, kam patří uvozovky sloupců. Znaky z
        /// nahrad se v aliasu nahradí znakem na stejném místě v nahradit.
        /// </summary>
        public string ToSQL(char[] nahrad, char[] nahradit, DAL DAL)
        {
            string sql;
            if (Typ == TypPolozky.Položka)
                sql = tabulka + ".{0}" + jmeno + "{1}";
            else
                sql = jmeno.Replace("{", "{{").Replace("}", "}}");

            if (!String.IsNullOrEmpty(Alias))
            {
                string alias = Alias;
                for (int i = 0; i < nahrad.Length && i < nahradit.Length; i++)
                    alias = alias.Replace(nahrad[i], nahradit[i]);
                sql += " AS {0}" + alias.Replace("{", "{{").Replace("}", "}}") + "{1}";
            }
            return sql;
        }

        public override string ToString()
        {
            return Typ + "|" + Razeni + "|" + tabulka + "|" + Alias + "|" + jmeno;
        }
    }
}
