/*
 * Provides extension helpers for string truncation, SQL quoting and word wrapping, for converting
 * values that may be null or DBNull, for comparing DataTable rows, for a per-grid footer summary,
 * and for pausing control redraw. The grid helpers keep all their state in a string-keyed
 * dictionary held in the grid's Tag, which GetGridProps creates on first use. SetSummary stores
 * the summary function under "summaryFunc" and hooks grid events once, and UpdateSummary runs that
 * function. SuspendSummary and ResumeSummary toggle the "SummaryOn" flag, and each hooked handler
 * checks that flag before it recomputes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using Dapfor.Net.Ui;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;

namespace dalviLio.General
{
    public static class Extensions
    {
        /// <summary>
        /// Win32 message that turns a window's repainting off or on, depending on wParam;
        /// SuspendDrawing and ResumeDrawing send it.
        /// </summary>
        const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// P/Invoke into user32 so that WM_SETREDRAW can be sent with a bool wParam.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Returns the first length characters; a null input, or one not longer than length, comes
        /// back unchanged. Example: "abcdef".Left(3) gives "abc", and "ab".Left(3) gives "ab".
        /// </summary>
        public static string Left(this string input, int length)
        {
            string retStr = input;
            if (input != null && input.Length > length)
            {
                retStr = input.Substring(0, length);
            }
            return retStr;
        }

        /// <summary>
        /// Returns the last length characters, taken from index input.Length - length. Example:
        /// "abcdef".Right(2) takes Substring(4, 2), which is "ef".
        /// </summary>
        public static string Right(this string input, int length)
        {
            string retStr = input;
            if (input != null && input.Length > length)
            {
                retStr = input.Substring(input.Length - length, length);
            }
            return retStr;
        }

        /// <summary>
        /// Turns a comma-separated list into quoted SQL literals joined by ", ". Empty entries are
        /// dropped, each value is trimmed, and each single quote inside a value is doubled.
        /// Example: "a, b,,O'x" gives 'a', 'b', 'O''x'. An entry made only of spaces is not removed
        /// by the split and becomes ''. The input must not be null.
        /// </summary>
        public static string ToSQLStringParam(this string input)
        {
            string str = "";

            string[] values = input.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string value in values)
            {
                // The separator is added only before the second and later values, so the result
                // has no leading or trailing comma.
                if (str.Length > 0)
                {
                    str += ", ";
                }
                str += "'" + value.Trim().Replace("'", "''") + "'";
            }
            return str;
        }

        /// <summary>
        /// Převede čistý text na text zprismovaný na dané délce
        /// </summary>
        /// <param name="str">Text</param>
        /// <param name="maxLength">Délka řádků</param>
        /// <returns>Zprismovaný text</returns>
        public static string Wrap(this string str, int maxLength)
        {
            return str.Wrap(maxLength, "");
        }

        /// <summary>
        /// Převede čistý text na text zprismovaný na dané délce
        /// </summary>
        /// <param name="str">Text</param>
        /// <param name="maxLength">Délka řádků</param>
        /// <param name="prefix">Text, který bude na začátku každého dalšího zprismovaného řádku</param>
        /// <returns>Zprismovaný text</returns>
        public static string Wrap(this string str, int maxLength, string prefix)
        {
            // A null or empty text returns "" without the prefix, unlike the maxLength <= 0 case
            // below.
            if (string.IsNullOrEmpty(str))
                return "";
              
            // do not wrap if maxLength is less than 1
            if (maxLength <= 0)
                return prefix + str;

            List<String> output = new List<string>();
            // Splits only on '\n'. A trailing '\r' from a Windows line break is removed by the
            // Trim below, because '\r' counts as whitespace.
            string[] lines = str.Split("\n".ToCharArray());
            string current, line;
            foreach (string l in lines) 
            {
                // An empty source line still passes once through the loop and adds an empty entry,
                // so blank lines survive in the output.
                current = l.Trim();

                // remove excessive spaces, add lines to output
                do {
                    // The width is reduced by the prefix length on every line, including the
                    // first, which has no prefix, but stays at least 1. Example: "aaa bbb ccc" with
                    // width 7 gives "aaa bbb" and "ccc".
                    line = GetLine(current, Math.Max(1, maxLength - prefix.Length));
                    output.Add(line);
                    // GetLine returns a prefix of current, possibly with its end trimmed, so
                    // cutting line.Length characters and trimming drops the space at the break
                    // point. The loop always advances, because current starts with a non-space
                    // character and GetLine then returns at least one character.
                    current = current.Substring(line.Length).Trim();
                } while (current.Length > 0);
            }

            // The prefix goes after each line break, so every line except the first carries it.
            // Example: lines "aaa" and "bbb" with prefix "  " give "aaa", a newline, then "  bbb".
            return string.Join(Environment.NewLine + prefix, output.ToArray());
        }

        /// <summary>
        /// Returns the longest piece of str, at most maxLength characters long, that ends before a
        /// whitespace character. It starts checking at index maxLength, one past the limit, so a
        /// space just after a full-width word still allows a cut there. Example: for "aaa bbb ccc"
        /// with 7, str[7] is a space, so the result is "aaa bbb".
        /// </summary>
        private static string GetLine(string str, int maxLength)
        {
            if (str.Length <= maxLength)
                return str;

            for (int i = maxLength; i >= 0; i--)
            {
                if (Char.IsWhiteSpace(str[i]))
                    return str.Substring(0, i).TrimEnd();
            }

            // When the first maxLength + 1 characters contain no whitespace, the word is cut hard
            // at maxLength characters.
            return str.Substring(0, maxLength);
        }

        /// <summary>
        /// Counts a non-generic sequence by walking it to the end, so each call enumerates the
        /// whole collection.
        /// </summary>
        public static int Count(this IEnumerable collection)
        {
            int count = 0;
            
            IEnumerator en = collection.GetEnumerator();
            while (en.MoveNext()) count++;
            return count;
        }

        /// <summary>
        /// Builds a new list, presized to the source count, holding each element's own Clone()
        /// result in the same order. The cast back to T relies on each Clone returning a T.
        /// </summary>
        public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
        {
            List<T> clone = new List<T>(listToClone.Count);
            foreach (T item in listToClone)
            {
                clone.Add((T)item.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Konvertuje hodnotu na libovolný typ
        /// </summary>
        /// <typeparam name="T">Cílový typ</typeparam>
        /// <param name="value">Konvertovaná hodnota</param>
        /// <param name="defaultValue">Hodnota, kterou vrátí funkce, pokud je hodnota null nebo DBNull</param>
        /// <returns>Zkonvertovanou hodnotu</returns>
        public static T Convert<T>(this object value, T defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return (T)System.Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        /// <summary>
        /// Konvertuje hodnotu na libovolný typ
        /// </summary>
        /// <typeparam name="T">Cílový typ</typeparam>
        /// <param name="value">Konvertovaná hodnota</param>
        /// <returns>Zkonvertovanou hodnotu</returns>
        public static T Convert<T>(this object value)
        {
            // null or DBNull gives default(T), so a missing value becomes 0 for numbers and null
            // for references and nullables.
            return Convert(value, default(T));
        }

        /// <summary>
        /// Konvertuje hodnotu na libovolný typ
        /// </summary>
        /// <param name="value">Konvertovaná hodnota</param>
        /// <param name="type">Typ, na který se hodnota bude konvertovat</param>
        /// <param name="defaultValue">Hodnota, kterou vrátí funkce, pokud je hodnota null nebo DBNull</param>
        /// <returns>Zkonvertovanou hodnotu</returns>
        public static Object Convert(this object value, Type type, object defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type);
        }

        /// <summary>
        /// Konvertuje hodnotu na libovolný typ
        /// </summary>
        /// <param name="value">Konvertovaná hodnota</param>
        /// <param name="type">Typ, na který se hodnota bude konvertovat</param>
        /// <returns>Zkonvertovanou hodnotu</returns>
        public static Object Convert(this object value, Type type)
        {
            object defaultValue = null;
            if (type.IsValueType)
            {
                defaultValue = Activator.CreateInstance(type);
            }
            return Convert(value, type, defaultValue);
        }

        /// <summary>
        /// Zjistí, zda je možné konvertovat hodnotu na libovolný typ
        /// </summary>
        /// <typeparam name="T">Cílový typ</typeparam>
        /// <param name="value">Konvertovaná hodnota</param>
        /// <returns>True, pokud je možné hodnotu konvertovat</returns>
        public static bool CanConvert<T>(this object value)
        {
            // null and DBNull count as convertible because Convert<T> returns a default for them.
            if (value == null || value == DBNull.Value)
            {
                return true;
            }
            try
            {
                // Performs the same conversion as Convert<T>, discarding the result. Any exception
                // from the conversion means false.
                T convValue = (T)System.Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Metoda sloužící ke konverzi čísla na texovou reprezentaci v používaném tvaru
        /// </summary>
        /// <param name="value">Reálné číslo float</param>
        /// <returns>Textová reprezentace parametru value v používaném tvaru</returns>
        public static string ToGBString(this float value)
        {
            // Formats with the en-GB culture, so the decimal separator is always a dot whatever
            // the current culture. Example: 1234.5f gives "1234.5".
            return value.ToString(CultureInfo.GetCultureInfo("en-GB"));
        }

        /// <summary>
        /// Metoda sloužící ke konverzi čísla na texovou reprezentaci v používaném tvaru
        /// </summary>
        /// <param name="value">Reálné číslo</param>
        /// <returns>Textová reprezentace parametru value v používaném tvaru</returns>
        public static string ToGBString(this double value)
        {
            return value.ToString(CultureInfo.GetCultureInfo("en-GB"));
        }

        /// <summary>
        /// Metoda sloužící ke konverzi čísla na texovou reprezentaci v používaném tvaru
        /// </summary>
        /// <param name="value">Reálné číslo</param>
        /// <returns>Textová reprezentace parametru value v používaném tvaru</returns>
        public static string ToGBString(this decimal value)
        {
            return value.ToString(CultureInfo.GetCultureInfo("en-GB"));
        }

        /// <summary>
        /// Maps a type to a form that can hold null. int and int? both give int?, and a reference
        /// type such as string comes back unchanged. The type is unwrapped first so that
        /// MakeGenericType never receives a Nullable type.
        /// </summary>
        public static Type GetNullableType(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsValueType)
            {
                return typeof(Nullable<>).MakeGenericType(type);
            }
            else
            {
                return type;
            }
        }

        /// <summary>
        /// True for Nullable&lt;&gt; types and for all reference types, and false for other value
        /// types.
        /// </summary>
        public static bool IsNullableType(this Type type)
        {
            if (Nullable.GetUnderlyingType(type) != null)
                return true;
            if (type.IsValueType)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Compares the two rows on the listed columns only, using the text form of each value.
        /// DBNull therefore equals an empty string, and the number 1 equals the text "1". A missing
        /// column makes the indexer throw, and the method then returns false.
        /// </summary>
        public static bool IsEqual(this DataRow r1, DataRow r2, List<string> cols)
        {
            try
            {
                foreach (string colid in cols)
                {
                    if (r1[colid].ToString() != r2[colid].ToString())
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the rows of d1 that have no equal row in d2 on the given columns, comparing each
        /// d1 row against every d2 row.
        /// </summary>
        public static DataTable Difference(this DataTable d1, DataTable d2, List<string> cols)
        {
            var diffQuery = d1.AsEnumerable().Where(
                 r1 => !d2.AsEnumerable().Any(r2 => r1.IsEqual(r2, cols))
                 );
            if (diffQuery.Count() > 0)
            {
                // CopyToDataTable throws on an empty sequence, so the no-difference case returns
                // null instead of an empty table.
                return diffQuery.CopyToDataTable();
            }
            return null;
        }

        /// <summary>
        /// With notDeleted true, rows in the Deleted state are skipped, because reading fields of a
        /// deleted DataRow throws.
        /// </summary>
        public static EnumerableRowCollection<DataRow> AsEnumerable(this DataTable table, bool notDeleted)
        {
            if (notDeleted == false)
                return table.AsEnumerable();
            return table.AsEnumerable().Where(x => x.RowState != DataRowState.Deleted);
        }

        #region grid summary

        /// <summary>
        /// Returns the grid's property dictionary. If Tag holds anything other than such a
        /// dictionary, including null, a new empty one replaces it.
        /// </summary>
        private static Dictionary<string, object> GetGridProps(this Grid grid)
        {
            Dictionary<string, object> props = grid.Tag as Dictionary<string, object>;
            
            if (props == null)
            {
                props = new Dictionary<string, object>();
                grid.Tag = props;
            }
            return props;
        }

        public static void SetSummary(this Grid grid, EventHandler<EventArgs> function)
        {
            var props = grid.GetGridProps();
            
            // The handlers below read summaryFunc when they run, so a later call only changes the
            // function they invoke; the handlers are hooked by the first call alone.
            if (props.ContainsKey("summaryFunc"))
            {
                props["summaryFunc"] = function;
                if (grid.IsSummaryOn()) grid.UpdateSummary();
                return;
            }
            else
                props.Add("summaryFunc", function);


            // Header 0 is the only header watched for removed filters.
            grid.Headers[0].FilterRemoved += (o, args) => {
                if (grid.IsSummaryOn()) grid.UpdateSummary();
            };

            // Only columns present at the first SetSummary call, and only those whose Filter
            // implements IFilter, get a FilterUpdated handler.
            foreach (Column col in grid.Headers[0].Columns)
            {
                IFilter flt = col.Filter as IFilter;
                if (flt != null)
                    flt.FilterUpdated += (o, args) =>
                    {
                        if (grid.IsSummaryOn()) grid.UpdateSummary();
                    };
            }
            grid.RowUpdated += (o, args) =>
            {
                if (grid.IsSummaryOn()) grid.UpdateSummary();
            };
            grid.RowAdded += (o, args) =>
            {
                if (grid.IsSummaryOn()) grid.UpdateSummary();
            };
            grid.RowRemoved += (o, args) =>
            {
                if (grid.IsSummaryOn()) grid.UpdateSummary();
            };

            // Computes the footer once right away, unless summaries are suspended.
            if (grid.IsSummaryOn()) grid.UpdateSummary();
        }

        /// <summary>
        /// Runs the stored summary function with the grid as sender and null arguments, then
        /// invalidates the grid so the footers repaint. It does not check SummaryOn itself, and it
        /// does nothing while no function is stored. It reads Tag directly, so it never creates the
        /// dictionary.
        /// </summary>
        public static void UpdateSummary(this Grid grid)
        {
            Dictionary<string, object> props = grid.Tag as Dictionary<string, object>;
            if (props != null)
            {
                if (props.ContainsKey("summaryFunc"))
                {
                    ((EventHandler<EventArgs>)props["summaryFunc"]).Invoke(grid, null);
                    grid.Invalidate();
                }
            }
        }

        /// <summary>
        /// Installs a summary that writes, into each listed column's footer, the total of that
        /// column over grid.Rows.
        /// </summary>
        public static void SetSummarySum(this Grid grid, List<string> cols)
        {
            EventHandler<EventArgs> summary = (o, args) =>
            {
                // A working copy of the ids. After the next loop, it keeps only the ids that match
                // no column of header 0.
                List<string> remainingCols = cols.ToList();
                Dictionary<string, double> sums = new Dictionary<string, double>();
                foreach (Column col in grid.Headers[0].Columns)
                {
                    if (cols.Contains(col.Id))
                    {
                        remainingCols.Remove(col.Id);
                        sums.Add(col.Id, 0.0);
                    }
                }
                foreach (string id in remainingCols)
                {
                    // Removes ids with no matching column from the caller's own list. Later runs
                    // then skip them, and sums[id] never meets a missing key.
                    cols.Remove(id);
                }

                foreach (Row row in grid.Rows)
                {
                    foreach (string id in cols)
                    {
                        // null and DBNull add 0 through Convert<double>. Text that cannot be
                        // parsed as a number throws from the conversion.
                        sums[id] = sums[id] + row[id].Value.Convert<double>();
                    }
                }
                foreach (Column col in grid.Headers[0].Columns)
                {
                    if (cols.Contains(col.Id))
                    {
                        // "0.##" keeps up to two decimals. Example: a sum of 12.345 shows as
                        // "12.35", and 12.0 shows as "12".
                        grid.Headers[0][col.Id].FooterText = sums[col.Id].ToString("0.##");
                    }
                }
            };

            grid.SetSummary(summary);

        }
        
        public static void SuspendSummary(this Grid grid)
        {
            var props = grid.GetGridProps();
            if (!props.ContainsKey("SummaryOn"))
            {
                props.Add("SummaryOn", false);
            }
            else
            {
                props["SummaryOn"] = false;
            }
        }

        /// <summary>
        /// Sets the flag on and recomputes at once, so changes made while the summary was suspended
        /// show up without waiting for the next grid event.
        /// </summary>
        public static void ResumeSummary(this Grid grid)
        {
            var props = grid.GetGridProps();
            if (!props.ContainsKey("SummaryOn"))
            {
                props.Add("SummaryOn", true);
            }
            else
            {
                props["SummaryOn"] = true;
            }
            grid.UpdateSummary();
        }

        public static bool IsSummaryOn(this Grid grid)
        {
            var props = grid.GetGridProps();
            // A grid where SummaryOn was never set counts as on.
            if (!props.ContainsKey("SummaryOn")) return true; // default is on
            return props["SummaryOn"].Convert<bool>(true);
        }

        /// <summary>
        /// Stores values in the same dictionary as the summary state, so setting "summaryFunc" or
        /// "SummaryOn" here changes summary behaviour.
        /// </summary>
        public static void SetGridProp(this Grid grid, string name, object value)
        {
            var props = grid.GetGridProps();
            if (!props.ContainsKey(name))
            {
                props.Add(name, value);
            }
            else
            {
                props[name] = value;
            }
        }

        /// <summary>
        /// A missing name and a stored null both return null.
        /// </summary>
        public static object GetGridProp(this Grid grid, string name)
        {
            var props = grid.GetGridProps();
            if (!props.ContainsKey(name))
            {
                return null;
            }
            else
            {
                return props[name];
            }
        }

        /// <summary>
        /// Counts the parent links up to the root. Example: a top-level row gives 0, and a child of
        /// a top-level row gives 1.
        /// </summary>
        public  static int HierarchyLevel(this Row row)
        {
            int level = 0;
            while (row.Parent != null)
            {
                level++;
                row = row.Parent;
            }
            return level;
        }

        /// <summary>
        /// Collects the non-group rows below a row, depth first in Children order. A non-group row
        /// returns itself, and a group with no children gives an empty list.
        /// </summary>
        public static List<Row> GetLeafs(this Row row)
        {
            List<Row> leafs = new List<Row>();
            if (row.IsGroup)
            {
                foreach (Row child in row.Children)
                {
                    leafs.AddRange(GetLeafs(child));
                }
            }
            else
            {
                leafs.Add(row);
            }
            return leafs;
        }

        /// <summary>
        /// Same walk as GetLeafs, but it descends through VisibleChildren instead of Children.
        /// </summary>
        public static List<Row> GetVisibleLeafs(this Row row)
        {
            List<Row> leafs = new List<Row>();
            if (row.IsGroup)
            {
                foreach (Row child in row.VisibleChildren)
                {
                    leafs.AddRange(GetVisibleLeafs(child));
                }
            }
            else
            {
                leafs.Add(row);
            }
            return leafs;
        }

        /// <summary>
        /// Returns the rows of grid.Rows whose IsGroup is false, without recursing into children.
        /// </summary>
        public static List<Row> GetAllVisibleDataRows(this Grid grid)
        {
            List<Row> leafs = new List<Row>();
            foreach (Row row in grid.Rows)
            {
                if (!row.IsGroup)
                    leafs.Add(row);
            }
            return leafs;
        }

        #endregion grid summary


        #region control tweaks

        /// <summary>
        /// Turns off repainting of the control until ResumeDrawing is called. Reading c.Handle
        /// creates the window handle if it does not exist yet.
        /// </summary>
        public static void SuspendDrawing(this Control c)
        {
            SendMessage(c.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(this Control c)
        {
            SendMessage(c.Handle, WM_SETREDRAW, true, 0);
            // Repainting was off while changes were made, so an explicit Refresh is needed to show
            // the current state.
            c.Refresh();
        }
        #endregion control tweaks
    }
}
