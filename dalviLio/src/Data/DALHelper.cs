/*
 * Static helpers for working with ADO.NET providers and ADO column types. They list the installed
 * provider factories, give a sample connection string per provider name, map CLR types to
 * ADODB.DataTypeEnum values and those values to display labels, and sort CLR types into numeric,
 * integer, boolean or date-time. They also build a SELECT naming every column of a table. Every
 * method except GenerateSelectForTable first passes the calling assembly's simple name to
 * Internal.Security.Test, and the numeric and integer checks share two lazily built type sets held
 * in static fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
namespace dalviLio.Data
{
    public static class DALHelper
    {
        /// <summary>
        /// Set of the numeric CLR types, used only for key lookups (every value is null); built on
        /// the first IsNumeric call.
        /// </summary>
        private static Dictionary<Type, object> numericTypes;
        /// <summary>
        /// The same set without decimal, double and float, built on the first IsInteger call.
        /// </summary>
        private static Dictionary<Type, object> integerTypes;

        /// <summary>
        /// Returns the DbProviderFactories.GetFactoryClasses table, one row per registered provider
        /// factory.
        /// </summary>
        public static System.Data.DataTable GetAvailableProviders()
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            return DbProviderFactories.GetFactoryClasses();
        }

        /// <summary>
        /// The provider name is matched exactly and case-sensitively; any unlisted name, null
        /// included, gets the same string as System.Data.Odbc.
        /// </summary>
        public static string GetConnectionStringSnippet(string provider)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            string cs;
            switch (provider)
            {
                case "System.Data.Odbc":
                    cs = "Data Source=MyDB;";
                    break;
                case "System.Data.OracleClient":
                case "Oracle.DataAccess.Client":
                    cs = "User Id=myUsername;Password=myPassword;Data Source=\"(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=localhost)(PORT=1521))(CONNECT_DATA=(SID=orcl)))\"";
                    break;
                case "System.Data.SqlClient":
                    cs = "Data Source=myServerAddress;Initial Catalog=myDataBase;User Id=myUsername;Password=myPassword;";
                    break;
                case "System.Data.SqlServerCe":
                case "System.Data.SqlServerCe.3.5":
                    cs = "Data Source=MyData.sdf;";
                    break;
                case "System.Data.OleDb":
                    cs = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=mydatabase.mdb;User Id=admin;Password=;";
                    break;
                default:
                    cs = "Data Source=MyDB;";
                    break;
            }
            return cs;
        }

        /// <summary>
        /// Several values share a label, such as adDate and adDBDate, or adWChar, adVarChar and
        /// adVarWChar. Unlisted values fall back to the enum member's name, so adTinyInt, which
        /// SystemToADOType returns for SByte, yields "adTinyInt".
        /// </summary>
        public static string ADOTypeToString(ADODB.DataTypeEnum type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            switch(type)
            {
                case ADODB.DataTypeEnum.adBigInt:
                    return "Celé číslo";
                case ADODB.DataTypeEnum.adBoolean:
                    return "Boolean";
                case ADODB.DataTypeEnum.adChar:
                    return "Znak";
                case ADODB.DataTypeEnum.adDate:
                case ADODB.DataTypeEnum.adDBDate:
                    return "Datum a čas";
                case ADODB.DataTypeEnum.adDBTime:
                    return "Čas";
                case ADODB.DataTypeEnum.adDBTimeStamp:
                    return "Časové razítko";
                case ADODB.DataTypeEnum.adCurrency:
                    return "Měna";
                case ADODB.DataTypeEnum.adDecimal:
                    return "Decimal";
                case ADODB.DataTypeEnum.adDouble:
                    return "Reálné číslo (double, 64b)";
                case ADODB.DataTypeEnum.adGUID:
                    return "GUID";
                case ADODB.DataTypeEnum.adInteger:
                    return "Celé číslo <-2147483648,2147483647>";
                case ADODB.DataTypeEnum.adSmallInt:
                    return "Celé číslo <-32768,32767>";
                case ADODB.DataTypeEnum.adUnsignedTinyInt:
                    return "Celé číslo <0,255>";
                case ADODB.DataTypeEnum.adWChar:
                case ADODB.DataTypeEnum.adVarChar:
                case ADODB.DataTypeEnum.adVarWChar:
                    return "Řetězec";
                case ADODB.DataTypeEnum.adLongVarChar:
                case ADODB.DataTypeEnum.adLongVarWChar:
                    return "Memo";
                case ADODB.DataTypeEnum.adNumeric:
                    return "Číslo (numeric)";
                case ADODB.DataTypeEnum.adSingle:
                    return "Reálné číslo (single, 32b)";
                case ADODB.DataTypeEnum.adLongVarBinary:
                    return "OLE objekt";
                case ADODB.DataTypeEnum.adBinary:
                case ADODB.DataTypeEnum.adVarBinary:
                    return "Binární";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Matches on the full type name, so only the exact primitive types listed are recognised,
        /// and decimal maps to adCurrency rather than adDecimal. Anything else, such as string,
        /// Guid, byte[] or Nullable&lt;int&gt; (named System.Nullable`1[System.Int32]), becomes
        /// adVarChar. A null type throws when UnderlyingSystemType is read.
        /// </summary>
        public static ADODB.DataTypeEnum SystemToADOType(Type type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            switch (type.UnderlyingSystemType.ToString())
            {
                case "System.Boolean":
                    return ADODB.DataTypeEnum.adBoolean;
                case "System.Byte":
                    return ADODB.DataTypeEnum.adUnsignedTinyInt;
                case "System.Char":
                    return ADODB.DataTypeEnum.adChar;
                case "System.DateTime":
                    return ADODB.DataTypeEnum.adDate;
                case "System.Decimal":
                    return ADODB.DataTypeEnum.adCurrency;
                case "System.Double":
                    return ADODB.DataTypeEnum.adDouble;
                case "System.Int16":
                    return ADODB.DataTypeEnum.adSmallInt;
                case "System.Int32":
                    return ADODB.DataTypeEnum.adInteger;
                case "System.Int64":
                    return ADODB.DataTypeEnum.adBigInt;
                case "System.SByte":
                    return ADODB.DataTypeEnum.adTinyInt;
                case "System.Single":
                    return ADODB.DataTypeEnum.adSingle;
                case "System.UInt16":
                    return ADODB.DataTypeEnum.adUnsignedSmallInt;
                case "System.UInt32":
                    return ADODB.DataTypeEnum.adUnsignedInt;
                case "System.UInt64":
                    return ADODB.DataTypeEnum.adUnsignedBigInt;
                default:
                    return ADODB.DataTypeEnum.adVarChar;
            }
        }

        /// <summary>
        /// Looks up the exact Type, so Nullable&lt;int&gt;, enums, char and bool give false, and
        /// null gives false without a lookup.
        /// </summary>
        public static bool IsNumeric(Type type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            // Two threads arriving together may each build a set; the last assignment wins, and
            // both sets hold the same types.
            if (numericTypes == null)
            {
                // Filled before it is shared, so another thread never sees it half filled.
                Dictionary<Type, Object> types = new Dictionary<Type, Object>();
                types.Add(typeof(byte), null);
                types.Add(typeof(decimal), null);
                types.Add(typeof(double), null);
                types.Add(typeof(short), null);
                types.Add(typeof(int), null);
                types.Add(typeof(long), null);
                types.Add(typeof(sbyte), null);
                types.Add(typeof(float), null);
                types.Add(typeof(ushort), null);
                types.Add(typeof(uint), null);
                types.Add(typeof(ulong), null);
                numericTypes = types;
            }
            return type == null ? false : numericTypes.ContainsKey(type);
        }

        /// <summary>
        /// Same check as IsNumeric limited to integral types, so decimal, double and float give
        /// false here.
        /// </summary>
        public static bool IsInteger(Type type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            if (integerTypes == null)
            {
                // Filled before it is shared, so another thread never sees it half filled.
                Dictionary<Type, Object> types = new Dictionary<Type, Object>();
                types.Add(typeof(byte), null);
                types.Add(typeof(short), null);
                types.Add(typeof(int), null);
                types.Add(typeof(long), null);
                types.Add(typeof(sbyte), null);
                types.Add(typeof(ushort), null);
                types.Add(typeof(uint), null);
                types.Add(typeof(ulong), null);
                integerTypes = types;
            }
            return type == null ? false : integerTypes.ContainsKey(type);
        }

        /// <summary>
        /// Exact type equality, so typeof(bool?) gives false.
        /// </summary>
        public static bool IsBoolean(Type type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            return type == null ? false : type.Equals(typeof(bool));
        }

        public static bool IsDateTime(Type type)
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            return type == null ? false : type.Equals(typeof(DateTime));
        }

        /// <summary>
        /// Columns come from dal.GetEmptyTable, and each name is wrapped in the DAL's
        /// ColumnQuotesStart and ColumnQuotesEnd, while the table name is appended as given. Any
        /// exception inside the try, including one from a null dal, yields an empty string instead
        /// of a query.
        /// </summary>
        public static string GenerateSelectForTable(DAL dal, string tableName)
        {
            DataTable tableDT;
            try
            {
                tableDT = dal.GetEmptyTable(tableName);
            }
            catch (Exception)
            {
                return "";
            }
            string result = "SELECT ";
            foreach (DataColumn dc in tableDT.Columns)
            {
                // "SELECT " is 7 characters, so the length passes 7 only after a column is
                // written, which puts a separator before every column but the first. With quotes [
                // and ], columns Id and Name and table T this gives SELECT [Id], [Name] FROM T.
                if (result.Length > 7)
                {
                    result += ", ";
                }
                result += dal.ColumnQuotesStart + dc.ColumnName + dal.ColumnQuotesEnd;
            }
            result += " FROM " + tableName;
            return result;
        }
    }
}
