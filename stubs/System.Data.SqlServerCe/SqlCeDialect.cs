// Part of the SQL Server Compact 3.5 replacement: turns the SQL CE dialect that the callers send
// into SQLite SQL (see the README's list of the supported features).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", Opt);
        private static readonly Regex Len = new Regex(@"\bLEN\s*\(", Opt);
        private static readonly Regex Now = new Regex(@"\b(?:GETDATE|NOW)\s*\(\s*\)", Opt);
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", Opt);
        private static readonly Regex InfoTables = new Regex(@"\bINFORMATION_SCHEMA\s*\.\s*TABLES\b", Opt);
        private static readonly Regex InfoViews = new Regex(@"\bINFORMATION_SCHEMA\s*\.\s*VIEWS\b", Opt);
        private static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\b", Opt);
        private static readonly Regex EndsWithEquals = new Regex(@"(=|<>)\s*$");

        private enum Kind { Text, Literal, Identifier, Comment }

        /// <summary>The SQLite form of one SQL CE statement; an empty string for an empty command.</summary>
        public static string Translate(string sql)
        {
            if (sql == null || sql.Trim().Length == 0)
                return "";
            List<KeyValuePair<Kind, string>> parts = Split(sql);
            StringBuilder sb = new StringBuilder();
            string limit = null;
            for (int i = 0; i < parts.Count; i++)
            {
                string p = parts[i].Value;
                switch (parts[i].Key)
                {
                    case Kind.Text:
                        if (i == 0)
                        {
                            // Only a TOP that comes right after the statement's first SELECT (and
                            // an optional DISTINCT), with a plain number, becomes a LIMIT at the
                            // end. A TOP inside a subquery, after a leading comment, or with a
                            // parameter reaches SQLite unchanged.
                            Match m = Top.Match(p);
                            if (m.Success)
                            {
                                limit = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                                p = m.Groups[1].Value + p.Substring(m.Length);
                            }
                        }
                        // SQLite's LENGTH counts trailing spaces, which SQL Server's LEN leaves
                        // out, so LEN('ab  ') gives 4 here instead of 2.
                        p = Len.Replace(p, "LENGTH(");
                        p = Now.Replace(p, "datetime('now','localtime')");
                        p = IsNull.Replace(p, "IFNULL(");
                        // The replacement table has only the columns TABLE_NAME and TABLE_TYPE,
                        // whereas the INFORMATION_SCHEMA.TABLES view of SQL Server Compact has
                        // more columns.
                        p = InfoTables.Replace(p, "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!')");
                        p = InfoViews.Replace(p, "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type='view')");
                        // N'...' is a plain literal in SQLite
                        if (i + 1 < parts.Count && parts[i + 1].Key == Kind.Literal && p.Length > 0 && (p[p.Length - 1] == 'N' || p[p.Length - 1] == 'n')
                            && (p.Length == 1 || !(char.IsLetterOrDigit(p[p.Length - 2]) || p[p.Length - 2] == '_')))
                            p = p.Substring(0, p.Length - 1);
                        break;
                    case Kind.Literal:
                        // a bit column set or compared to 'true' / 'false' stores 1 / 0
                        if (i > 0 && parts[i - 1].Key == Kind.Text && EndsWithEquals.IsMatch(sb.ToString()))
                        {
                            if (string.Equals(p, "'true'", StringComparison.OrdinalIgnoreCase)) p = "1";
                            else if (string.Equals(p, "'false'", StringComparison.OrdinalIgnoreCase)) p = "0";
                        }
                        break;
                    case Kind.Comment:
                        p = " ";
                        break;
                    case Kind.Identifier:
                        if (p[0] == '[')
                            p = "\"" + p.Substring(1, p.Length - 2).Replace("]]", "]").Replace("\"", "\"\"") + "\"";
                        break;
                }
                sb.Append(p);
            }
            string res = sb.ToString();
            if (limit != null)
                res = res.TrimEnd().TrimEnd(';') + " LIMIT " + limit;
            if (CreateTable.IsMatch(res))
                res = TranslateCreateTable(res);
            return res;
        }

        /// <summary>Splits SQL into plain text, 'literals', [identifiers] / "identifiers" and comments.</summary>
        private static List<KeyValuePair<Kind, string>> Split(string sql)
        {
            List<KeyValuePair<Kind, string>> parts = new List<KeyValuePair<Kind, string>>();
            int start = 0, i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                Kind kind;
                int end;
                if (c == '\'') { kind = Kind.Literal; end = Close(sql, i, '\''); }
                else if (c == '"') { kind = Kind.Identifier; end = Close(sql, i, '"'); }
                else if (c == '[') { kind = Kind.Identifier; end = Close(sql, i, ']'); }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { kind = Kind.Comment; end = sql.IndexOf('\n', i); end = end < 0 ? sql.Length : end; }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*') { kind = Kind.Comment; end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); end = end < 0 ? sql.Length : end + 2; }
                else { i++; continue; }
                if (i > start)
                    parts.Add(new KeyValuePair<Kind, string>(Kind.Text, sql.Substring(start, i - start)));
                parts.Add(new KeyValuePair<Kind, string>(kind, sql.Substring(i, end - i)));
                start = i = end;
            }
            if (start < sql.Length)
                parts.Add(new KeyValuePair<Kind, string>(Kind.Text, sql.Substring(start)));
            return parts;
        }

        /// <summary>Index just after the closing quote; a doubled quote stays inside.</summary>
        private static int Close(string sql, int open, char quote)
        {
            int i = open + 1;
            while (i < sql.Length)
            {
                if (sql[i] == quote)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == quote) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return sql.Length;
        }

        private static readonly Regex ColumnDef = new Regex(@"^(\s*(?:""(?:[^""]|"""")*""|[\w$]+)\s+)([A-Za-z_][\w ]*?)\s*(\(\s*(?:MAX|\d+(?:\s*,\s*\d+)?)\s*\))?(?=\s|$)(.*)$", Opt | RegexOptions.Singleline);
        private static readonly Regex TableConstraint = new Regex(@"^\s*(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK)\b", Opt);
        private static readonly Regex MultiWordType = new Regex(@"^(NATIONAL\s+CHARACTER\s+VARYING|NATIONAL\s+CHAR\s+VARYING|NATIONAL\s+CHARACTER|NATIONAL\s+CHAR|CHARACTER\s+VARYING|CHAR\s+VARYING|DOUBLE\s+PRECISION|[A-Za-z_]\w*)", Opt);

        /// <summary>
        /// Column types get the prefix CE_ (so the reader converts SQLite's stored values to the
        /// SQL CE CLR types itself), "(MAX)" is dropped, IDENTITY is dropped and text columns
        /// compare case-insensitively like SQL CE's default collation.
        /// </summary>
        private static string TranslateCreateTable(string sql)
        {
            int open = IndexOutside(sql, '(', 0);
            if (open < 0)
                return sql;
            List<string> items = new List<string>();
            int depth = 0, start = open + 1, close = -1;
            List<KeyValuePair<Kind, string>> parts = Split(sql.Substring(open + 1));
            int pos = open + 1;
            foreach (KeyValuePair<Kind, string> part in parts)
            {
                if (part.Key == Kind.Text && close < 0)
                {
                    for (int k = 0; k < part.Value.Length; k++)
                    {
                        char c = part.Value[k];
                        if (c == '(') depth++;
                        else if (c == ')')
                        {
                            if (depth == 0) { items.Add(sql.Substring(start, pos + k - start)); close = pos + k; break; }
                            depth--;
                        }
                        else if (c == ',' && depth == 0) { items.Add(sql.Substring(start, pos + k - start)); start = pos + k + 1; }
                    }
                }
                pos += part.Value.Length;
            }
            if (close < 0)
                return sql;
            for (int n = 0; n < items.Count; n++)
            {
                if (TableConstraint.IsMatch(items[n]))
                    continue;
                Match m = ColumnDef.Match(items[n]);
                if (!m.Success)
                    continue;
                string typeText = m.Groups[2].Value;
                Match t = MultiWordType.Match(typeText);
                string type = Regex.Replace(t.Value, @"\s+", "_").ToUpperInvariant();
                string rest = typeText.Substring(t.Length) + m.Groups[4].Value;
                string args = m.Groups[3].Value;
                if (args.ToUpperInvariant().Contains("MAX"))
                    args = "";
                rest = Regex.Replace(rest, @"\bDEFAULT\s+(datetime\('now','localtime'\))", "DEFAULT ($1)", Opt);
                rest = Regex.Replace(rest, @"\bIDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?", "", Opt);
                string col = m.Groups[1].Value + "CE_" + type + args;
                // SQLite's NOCASE folds only ASCII letters, so 'é' and 'É' still compare as
                // different, unlike a case-insensitive SQL Server Compact collation.
                if (SqlCeTypes.IsText(type) && rest.IndexOf("COLLATE", StringComparison.OrdinalIgnoreCase) < 0)
                    col += " COLLATE NOCASE";
                items[n] = col + rest;
            }
            return sql.Substring(0, open + 1) + string.Join(",", items) + sql.Substring(close);
        }

        private static int IndexOutside(string sql, char ch, int from)
        {
            int pos = 0;
            foreach (KeyValuePair<Kind, string> part in Split(sql))
            {
                if (part.Key == Kind.Text)
                {
                    int k = part.Value.IndexOf(ch);
                    if (k >= 0)
                        return pos + k;
                }
                pos += part.Value.Length;
            }
            return -1;
        }
    }
}
