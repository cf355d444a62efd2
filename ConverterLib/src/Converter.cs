/*
 * Converts between SQL Server Compact database files and a flat XML form, and upgrades an existing
 * database by sending it through that form and back. ToXML writes each table as an element whose
 * ROW children carry one attribute per column, with nulls written as empty strings. ToSDF reverses
 * this into a fresh database built from the embedded isilite script and turns empty attributes
 * back into nulls. UpdateDB chains ToXML and ToSDF on a copy of the file, runs ImportXMLs for
 * files without the version table, and swaps the result into place. ToSDF, WriteTemp and ClearTemp
 * share the temp.sdf path and the TempDAL field, so WriteTemp must run before TempDAL is set and
 * ClearTemp after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.IO;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using System.Data.Common;
namespace ConverterLib
{
    public static class Converter
    {
        // DB_VERSION must equal with one in geoLITE 
        private static readonly string DB_VERSION = "2.11";
        /// <summary>
        /// Tables left out of the XML export and skipped on import; its one entry is the version
        /// table, which ToSDF fills itself after all data tables are loaded.
        /// </summary>
        private static readonly string[] EXCLUDE = { "NORVATEC_INTERNI" };
        /// <summary>
        /// Lookup tables that ImportXMLs copies row by row into the table of the same name,
        /// matching attributes to columns with no renaming.
        /// </summary>
        private static readonly string[] LT_NOACTION = { "C_DEFEKTY", "C_FYZ_STA", "C_FYZ_STAA", "C_NAL_ZAS", "C_SKUDCI", "C_VELI_A", "C_SAD_HODNOTA", "C_ASFALT", "C_ZHUTNENI", "C_KORENOVA_MISA" };
        /// <summary>
        /// Matches a low surrogate with no high surrogate before it, a high surrogate with no low
        /// surrogate after it, control characters other than tab, line feed and carriage return,
        /// the range 0x7F to 0x9F, and U+FEFF, U+FFFE and U+FFFF.
        /// </summary>
        private static Regex _invalidXMLChars = new Regex(
	@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]",
	RegexOptions.Compiled);
        
        /// <summary>
        /// Connection to the temporary database while ToSDF runs; ClearTemp reads it too, so it is
        /// only usable between its assignment in ToSDF and the end of that using block.
        /// </summary>
        private static DAL TempDAL;


        /// <summary>
        /// Converts SDF file to XML
        /// </summary>
        /// <param name="inputFile">Path to an SDF file to export</param>
        /// <param name="outputFile">Output XML file name</param>
        public static void ToXML(string inputFile, string outputFile)
        {
            // The same connection string serves the repair engine and the DAL below, so both act
            // on inputFile itself.
            string conString = "Data Source = " + inputFile;
            
            //repairing
            SqlCeEngine engine = new SqlCeEngine(conString);
            try
            {
                // Repairs the file in place, keeping every row that can be recovered, before any
                // data is read; Dispose sits in finally so the engine is released even when the
                // repair throws.
                engine.Repair(null, RepairOption.RecoverAllPossibleRows);
            }
            finally
            {
                engine.Dispose();
            }
            
            //deletes log file
            string logFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(inputFile)), Path.GetFileNameWithoutExtension(inputFile) + ".log");
            // The log file sits beside the input with the same base name, e.g. data/a.sdf gives
            // data/a.log; it is removed only when present.
            if (File.Exists(logFile))
            {
                File.Delete(logFile);
            }

            // CheckCharacters is off so values holding characters outside the XML range are
            // written instead of throwing; ToSDF replaces them with RemoveInvalidXMLChars before
            // parsing.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, CheckCharacters = false};

            // Both are disposed when the block ends, which closes the connection and the output
            // file.
            using (DAL dal = new DAL(conString, @"System.Data.SqlServerCe.3.5"))
            using(XmlWriter writer = XmlWriter.Create(outputFile, settings))
            {
                //get dbversion (if the version table exists) and insert it as an attribute of root node
                object version = dal.HasTable("NORVATEC_INTERNI") ? dal.QueryScalar("SELECT VERZE FROM NORVATEC_INTERNI ORDER BY KONVERTOVANO DESC", null) : null;
                writer.WriteStartDocument();
                writer.WriteStartElement("TABLES");
                // A missing version table, no rows in it, or a null newest VERZE all leave the
                // root without the attribute.
                if (version != null && version != DBNull.Value)
                {
                    writer.WriteAttributeString("VERZE", version.ToString());
                }

                //iterates through each table
                DataTable tables = dal.GetAllTables();
                // GetAllTables returns one row per table with the name in column 0.
                foreach (DataRow row in tables.Rows)
                {
                    string tableName = (string)row[0];

                    // The version table is not exported, so an exported file carries the version
                    // only as the root attribute.
                    if (!EXCLUDE.Contains(tableName))
                    {
                        // Loads the whole table into memory at once; the name is inserted into the
                        // SQL as it stands.
                        DataTable table = dal.Query("SELECT * FROM " + tableName, null);

                        //writes table name as a tag and inside each rows with its attributes
                        writer.WriteStartElement(tableName);
                        foreach (DataRow tblrow in table.Rows)
                        {
                            writer.WriteStartElement("ROW");
                            foreach (DataColumn col in table.Columns)
                            {
                                // A null cell gives DBNull's text, an empty string, which ToSDF
                                // reads back as null; other values use their default ToString, so
                                // number and date formats follow the current culture.
                                string value = tblrow[col].ToString();
                                if (tblrow[col] != DBNull.Value)
                                {

                                    switch (col.ColumnName)
                                    {
                                        case "OGIS_GEOMETRY":
                                            // Geometry of G_STROM_SKUPINA is binary and is written
                                            // as Base64, which ToSDF decodes for the same table.
                                            if (tableName == "G_STROM_SKUPINA")
                                            {
                                                value = Convert.ToBase64String((byte[])(tblrow[col]));
                                            }
                                            break;

                                        case "HLAS":
                                            if (tableName == "T_STROM")
                                            {
                                                // Renames the DataColumn itself, so from the first
                                                // row with a non-null HLAS onward this and every
                                                // later row write the attribute as INSPECTOR, while
                                                // earlier rows still write HLAS with an empty value.
                                                col.ColumnName = "INSPECTOR";
                                            }
                                            break;
                                    }
                                }
                                // Every column is written on every row, so each ROW of a table
                                // carries the same attribute set apart from the HLAS rename.
                                writer.WriteAttributeString(col.ColumnName, value);
                            }
                            writer.WriteEndElement();
                        }
                        //close table name tag
                        table.Dispose();
                        writer.WriteEndElement();
                    }
                }
                // Closes the root TABLES element and flushes before the using block disposes the
                // writer.
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
            }
            return;
        }

        /// <summary>
        /// Converts XML to SDF file
        /// </summary>
        /// <param name="inputFile">XML file path to be converted</param>
        /// <param name="outputFile">Output SDF file path</param>
        public static void ToSDF(string inputFile, string outputFile)
        {
            // Checked up front so no temporary database is built for a missing input.
            if (!File.Exists(inputFile))
            {
                throw new Exception("ToSDF error: Input file does not exist");
            }

            // Recreates temp.sdf from the embedded script; this must come before the DAL below,
            // whose constructor opens that file.
            WriteTemp();

            // All loading goes into temp.sdf; outputFile is only written by the final copy.
            string conString = "Data Source = " + Common.TempSdfPath;

            //reads a file contents and removes invalid characters
            string fileText = File.ReadAllText(inputFile);
            // The whole file is held in memory; each disallowed character becomes '?', and the
            // text is re-encoded as UTF-8 for the reader, which detects the encoding from the
            // bytes.
            fileText = RemoveInvalidXMLChars(fileText);
            // Assigning TempDAL here lets ClearTemp and the loop below share this connection.
            using (DAL dal = TempDAL = new DAL(conString, @"System.Data.SqlServerCe.3.5"))
            using (MemoryStream fileStream = new MemoryStream(Encoding.UTF8.GetBytes(fileText)))
            using (XmlTextReader reader = new XmlTextReader(fileStream))
            {
                // With whitespace nodes dropped, each Read after a ROW lands directly on the next
                // ROW or on the table's end tag, which the row loop below relies on.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // Empties every table the script may have filled, so only rows from the XML end up
                // in the database.
                ClearTemp();

                while (reader.Read())
                {

                    //reads root element and goes through subelements
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals("TABLES"))
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // Each child element of TABLES names a target table.
                                string tableName = reader.Name;
                                //skips any element tags which are excluded or not found in database
                                while (EXCLUDE.Contains(tableName) || !TempDAL.HasTable(tableName))
                                {
                                    reader.Skip();
                                    if (reader.NodeType != XmlNodeType.Element)
                                    {
                                        break;
                                    }
                                    tableName = reader.Name;
                                }


                                // An empty table element, or a skip that ended on a non-element,
                                // adds no rows.
                                if (!reader.IsEmptyElement && reader.NodeType == XmlNodeType.Element)
                                {
                                    //makes adapter for current tablename
                                    DbDataAdapter adapter = TempDAL.GetAdapter("SELECT * FROM " + tableName, null);
                                    DataTable data = new DataTable();
                                    adapter.Fill(data);


                                    //fill datatable with data from xml

                                    while (reader.Read())
                                    {
                                        // Leaving on the first node that is not a ROW element,
                                        // normally the table's end tag, hands control back to the
                                        // outer loop, which then reads the next table element.
                                        if (reader.NodeType != XmlNodeType.Element || !reader.Name.Equals("ROW"))
                                        {
                                            break;
                                        }
                                        // A ROW with no attributes adds no row.
                                        if (reader.HasAttributes)
                                        {
                                            DataRow row = data.NewRow();
                                            while (reader.MoveToNextAttribute())
                                            {
                                                string attrName = reader.Name;
                                                // Attribute values are untyped, so this yields their
                                                // text; attributes with no matching column are
                                                // ignored.
                                                object attrValue = reader.ReadContentAsObject();
                                                if (data.Columns.Contains(attrName))
                                                {
                                                    // An empty attribute is how ToXML writes a null, so
                                                    // it becomes DBNull again.
                                                    if (attrValue.ToString().Length == 0)
                                                    {
                                                        attrValue = DBNull.Value;
                                                    }
                                                    else
                                                    {
                                                        switch (attrName)
                                                        {
                                                            case "OGIS_GEOMETRY":
                                                                if (tableName == "G_STROM_SKUPINA")
                                                                {
                                                                    // Reverses the Base64 encoding ToXML applies to this
                                                                    // table's geometry.
                                                                    attrValue = Convert.FromBase64String(attrValue.ToString());
                                                                }
                                                                break;

                                                            case "GPS_A":
                                                            case "GPS_B":
                                                                if (tableName == "T_STROM")
                                                                {
                                                                    // Decimal commas become points before conversion to
                                                                    // the column type, e.g. 49,5 becomes 49.5.
                                                                    attrValue = attrValue.ToString().Replace(",", ".");
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    // Assignment converts the text to the column type; a
                                                    // value that fails conversion or a constraint is
                                                    // dropped and that column keeps its default, while
                                                    // the row itself is still added.
                                                    try
                                                    {
                                                        row[attrName] = attrValue;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        //skips attribute causing exception
                                                    }
                                                }
                                            }
                                            // Rows are only collected in the DataTable here; they
                                            // reach the database in one Update per table.
                                            data.Rows.Add(row);

                                        }
                                    }

                                    


                                    if (data.Rows.Count > 0)
                                    {
                                        // CheckPrimaryKey first fills any null ID values, so every
                                        // inserted row carries a key.
                                        adapter.Update(CheckPrimaryKey(data));
                                    }
                                }
                            }
                        }
                    }
                }

                // Keys 0 and 1 become the @0 and @1 placeholders substituted for {0} and {1}
                // below; the timestamp is local time as text in the current culture's format.
                Dictionary<string, string> parameters = new Dictionary<string, string> { { "0", DB_VERSION }, { "1", DateTime.Now.ToString() } };

                // Records the converter's version after all data is loaded, in the version table
                // that the import loop skipped.
                TempDAL.QueryNoResult(@"INSERT INTO NORVATEC_INTERNI (ID, VERZE, KONVERTOVANO) VALUES (0, {0},{1})", parameters); 
            }


            // moves temp file to outputFile
            File.Copy(Common.TempSdfPath, outputFile, true);
            // Runs after the using block has closed the connection; the temp file is copied over
            // outputFile, overwriting it, and then deleted.
            if(File.Exists(Common.TempSdfPath)){
                File.Delete(Common.TempSdfPath);
            }
            
        }


        /// <summary>
        /// Updates database file from old version to version 2.0
        /// </summary>
        /// <param name="inputFile">Path to geoLITE file to be updated</param>
        public static void UpdateDB(string inputFile)
        {
            // Declared outside try so finally can tell whether the temp folder was reached.
            string tempDir = null;
            try
            {
                bool import = false;
                tempDir = Common.GetTempDir();
                // GetTempDir has just created the folder if missing, so deleting and recreating it
                // always leaves an empty folder.
                System.IO.Directory.Delete(tempDir, true);
                System.IO.Directory.CreateDirectory(tempDir);
                string inputDir = Path.GetDirectoryName(inputFile);
                string tempSDF = Path.Combine(tempDir, "UpdateDBtemp.sdf");
                string tempXML = Path.Combine(tempDir, "UpdateDBtemp.xml");
                // All work happens on this copy; the original file is only replaced at the end.
                File.Copy(inputFile, tempSDF, true);

                string conString = "Data Source = " + tempSDF;

                //check if temp sdf is newer version
                using (DAL dal = new DAL(conString, @"System.Data.SqlServerCe.3.5"))
                {
                    // A file without the version table is treated as one whose companion XML files
                    // in the same folder still need importing.
                    if (!dal.HasTable("NORVATEC_INTERNI"))
                    {
                        import = true;
                    }
                }
                


                //import other xmls into database
                ToXML(tempSDF, tempXML);
                // ToXML repairs and exports the copy, then ToSDF builds a new database from the
                // script and overwrites the copy with it, so the data ends up in the current
                // schema; columns missing from that schema are dropped.
                ToSDF(tempXML, tempSDF);
                if(import){
                    // Reads data.xml, tree_work.xml and projects.xml from the input file's folder
                    // into the rebuilt copy.
                    ImportXMLs(inputDir, tempSDF);
                }

                
                //reconverts back to output file
                string backupFile = inputFile + ".backup";

                // A copy of the original is kept as inputFile.backup while the original is deleted
                // and replaced, and removed once the replacement succeeds; if the replacement
                // throws, the backup stays on disk.
                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }
                File.Copy(inputFile, backupFile);

                //convert back to original geolite
                File.Delete(inputFile);
                File.Copy(tempSDF, inputFile);


                File.Delete(backupFile);
            }
            finally
            {
                if (tempDir != null)
                {
                    // Removes the temp folder, with the SDF copy, the XML and temp.sdf, whether or
                    // not the update succeeded.
                    System.IO.Directory.Delete(tempDir, true);
                }
                
            }
        }

        /// <summary>
        /// Imports XMLs using adapter and checks for null keys (inserts manually)
        /// </summary>
        /// <param name="path">Directory which contains XML files</param>
        /// <param name="inputFile">Destination database</param>
        private static void ImportXMLs(string path, string inputFile)
        {
            // Each of the three sections runs only when its file exists in path; all of them write
            // through this one connection.
            string conString = "Data Source = " + inputFile;
            using (DAL dal = new DAL(conString, @"System.Data.SqlServerCe.3.5"))
            {
                if (File.Exists(path + "\\data.xml"))
                {
                    // Fill then Clear keeps the column schema but empties the DataTable without
                    // marking rows deleted, so Update later only inserts the rows added from the
                    // XML.
                    DbDataAdapter C_UDF_T_Adapter = dal.GetAdapter("SELECT * FROM C_UDF_T", null);
                    DataTable C_UDF_T_DataTable = new DataTable();
                    C_UDF_T_Adapter.Fill(C_UDF_T_DataTable);
                    C_UDF_T_DataTable.Clear();

                    DbDataAdapter LABELS_Adapter = dal.GetAdapter("SELECT * FROM S_LABELS", null);
                    DataTable LABELS_DataTable = new DataTable();
                    LABELS_Adapter.Fill(LABELS_DataTable);
                    LABELS_DataTable.Clear();

                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(path + "\\data.xml");
                    // The NAME attribute of each LOOKUPTABLE decides where its rows go: a listed
                    // lookup table, C_UDF_T or S_LABELS; any other name is ignored.
                    foreach (XmlNode lookupNode in xdoc.GetElementsByTagName("LOOKUPTABLE"))
                    {
                        if (LT_NOACTION.Contains(lookupNode.Attributes["NAME"].Value))
                        { 
                            //NOACTION SECTION
                            DbDataAdapter tempAdapter = dal.GetAdapter("SELECT * FROM " + lookupNode.Attributes["NAME"].Value, null);
                            DataTable tempDataTable = new DataTable();
                            tempAdapter.Fill(tempDataTable);
                            tempDataTable.Clear();
                            
                            foreach (XmlNode node in lookupNode.ChildNodes)
                            {
                                if (node.Name.Equals("ROW"))
                                {
                                    DataRow tempRow = tempDataTable.NewRow();
                                    foreach (XmlAttribute attr in node.Attributes)
                                    {
                                        if (tempDataTable.Columns.Contains(attr.Name))
                                        {
                                            // Empty attributes become null; non-empty values that
                                            // fail conversion are skipped and leave the column at
                                            // its default.
                                            if (attr.Value.Length > 0)
                                            {
                                                try
                                                {
                                                    tempRow[attr.Name] = attr.Value;
                                                }
                                                catch (Exception)
                                                {
                                                    //skips attribute causing exception
                                                }
                                            }
                                            else
                                            {
                                                tempRow[attr.Name] = DBNull.Value;
                                            }
                                        }
                                    }
                                    tempDataTable.Rows.Add(tempRow);
                                }
                            }
                            // Each listed table is written as soon as its lookup is read, unlike
                            // C_UDF_T and S_LABELS, which are written once after every lookup in
                            // the file.
                            tempAdapter.Update(CheckPrimaryKey(tempDataTable));
                            tempDataTable.Dispose();
                            tempAdapter.Dispose();
                        }
                        else if (lookupNode.Attributes["NAME"].Value.StartsWith("C_UDF_T_"))
                        {
                            //C_UDF_T_DataTable SECTION
                            string number = lookupNode.Attributes["NAME"].Value.Substring(8, 1);
                            foreach (XmlNode node in lookupNode.ChildNodes)
                            {
                                if (node.Name.Equals("ROW"))
                                {
                                    DataRow row = C_UDF_T_DataTable.NewRow();
                                    row["NUMBER"] = number;
                                    // Only the UDF_T attribute is read; its text goes to TEXT,
                                    // with an empty value stored as null.
                                    if (node.Attributes["UDF_T"].Value.Length > 0)
                                    {
                                        row["TEXT"] = node.Attributes["UDF_T"].Value;
                                    }
                                    else
                                    {
                                        row["TEXT"] = DBNull.Value;
                                    }
                                    C_UDF_T_DataTable.Rows.Add(row);
                                }
                            }
                        }
                        else if (lookupNode.Attributes["NAME"].Value.Equals("UDF") || lookupNode.Attributes["NAME"].Value.Equals("LABELS"))
                        {
                            //LABELS SECTION
                            foreach (XmlNode node in lookupNode.ChildNodes)
                            {
                                // Both UDF and LABELS lookups feed S_LABELS, matching attribute
                                // names to its columns.
                                if (node.Name.Equals("ROW"))
                                {
                                    DataRow row = LABELS_DataTable.NewRow();
                                    foreach (XmlAttribute attr in node.Attributes)
                                    {
                                        if (LABELS_DataTable.Columns.Contains(attr.Name))
                                        {
                                            if (attr.Value.Length > 0)
                                            {
                                                try
                                                {
                                                    row[attr.Name] = attr.Value;
                                                }
                                                catch (Exception)
                                                {
                                                    //skips attribute causing exception
                                                }
                                            }
                                            else
                                            {
                                                row[attr.Name] = DBNull.Value;
                                            }
                                        }
                                    }
                                    LABELS_DataTable.Rows.Add(row);
                                }
                            }
                        }
                    }
                    // IDs still null after import are numbered above the highest existing one
                    // before inserting.
                    C_UDF_T_Adapter.Update(CheckPrimaryKey(C_UDF_T_DataTable));
                    LABELS_Adapter.Update(CheckPrimaryKey(LABELS_DataTable));
                    C_UDF_T_Adapter.Dispose();
                    C_UDF_T_DataTable.Dispose();
                    LABELS_Adapter.Dispose();
                    LABELS_DataTable.Dispose();
                }



                // Only the LOOKUPTABLE named C_TECHNOL is read from this file; its rows go into
                // C_TECHNOL the same way as the lookup tables above.
                if (File.Exists(path + "\\tree_work.xml"))
                {
                    //C_TECHNOL SECTION
                    DbDataAdapter C_TECHNOL_Adapter = dal.GetAdapter("SELECT * FROM C_TECHNOL", null);
                    DataTable C_TECHNOL_DataTable = new DataTable();
                    C_TECHNOL_Adapter.Fill(C_TECHNOL_DataTable);
                    C_TECHNOL_DataTable.Clear();

                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(path + "\\tree_work.xml");
                    foreach (XmlNode lookupNode in xdoc.GetElementsByTagName("LOOKUPTABLE"))
                    {
                        if (lookupNode.Attributes["NAME"].Value.Equals("C_TECHNOL"))
                        {
                            //TREE_WORK SECTION
                            foreach (XmlNode node in lookupNode.ChildNodes)
                            {
                                if (node.Name.Equals("ROW"))
                                {
                                    DataRow row = C_TECHNOL_DataTable.NewRow();
                                    foreach (XmlAttribute attr in node.Attributes)
                                    {
                                        if (C_TECHNOL_DataTable.Columns.Contains(attr.Name))
                                        {
                                            if (attr.Value.Length > 0)
                                            {
                                                try
                                                {
                                                    row[attr.Name] = attr.Value;
                                                }
                                                catch (Exception)
                                                {
                                                    //skips attribute causing exception
                                                }
                                            }
                                            else
                                            {
                                                row[attr.Name] = DBNull.Value;
                                            }
                                        }
                                    }
                                    C_TECHNOL_DataTable.Rows.Add(row);
                                }
                            }
                        }
                    }
                    // Written once, after every matching lookup has been collected.
                    C_TECHNOL_Adapter.Update(CheckPrimaryKey(C_TECHNOL_DataTable));
                }
                // Project fields are stored as child elements rather than attributes, one PROJECT
                // element per row.
                if (File.Exists(path + "\\projects.xml"))
                {
                    //PROJECTS SECTION
                    DbDataAdapter S_PROJECTS_Adapter = dal.GetAdapter("SELECT * FROM S_PROJECTS", null);
                    DataTable S_PROJECTS_DataTable = new DataTable();
                    S_PROJECTS_Adapter.Fill(S_PROJECTS_DataTable);
                    S_PROJECTS_DataTable.Clear();

                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(path + "\\projects.xml");
                    foreach(XmlNode projectNode in xdoc.GetElementsByTagName("PROJECT")){
                        DataRow row = S_PROJECTS_DataTable.NewRow();
                        // MESTO_ID comes from the PROJECT attribute; every other column comes from
                        // a child element of the same name.
                        row["MESTO_ID"] = projectNode.Attributes["MESTO_ID"].Value;
                        foreach (XmlNode childNode in projectNode.ChildNodes)
                        {
                            if(S_PROJECTS_DataTable.Columns.Contains(childNode.Name)){
                                // The child's first node, its text, supplies the value; empty text
                                // becomes null.
                                if (childNode.FirstChild.Value.Length > 0)
                                {
                                    try
                                    {
                                        row[childNode.Name] = childNode.FirstChild.Value;
                                    }
                                    catch (Exception)
                                    {
                                        //skips attribute causing exception
                                    }
                                }
                                else
                                {
                                    row[childNode.Name] = DBNull.Value;
                                }
                            }
                        }
                        S_PROJECTS_DataTable.Rows.Add(row);
                    }
                    // Inserts all collected projects at once, with null IDs numbered by
                    // CheckPrimaryKey.
                    S_PROJECTS_Adapter.Update(CheckPrimaryKey(S_PROJECTS_DataTable));
                }

            }
        }


        /// <summary>
        /// deletes all rows from temp database
        /// </summary>
        private static void ClearTemp()
        {
            // Needs TempDAL set, so it runs only inside ToSDF; DELETE runs on every table,
            // including those the XML never mentions.
            DataTable tables = TempDAL.GetAllTables();
            foreach (DataRow row in tables.Rows)
            {
                //clears table
                TempDAL.ClearTable((string)row[0]);
            }
        }

        /// <summary>
        /// Create temporary database file with all tables and constraints
        /// </summary>
        static void WriteTemp()
        {
            try
            {
                // CreateMSSQLCeDB deletes any existing temp.sdf first, so each call starts from an
                // empty database.
                using (DAL dal = DAL.CreateMSSQLCeDB(Common.TempSdfPath))
                {
                    string isilite = ConverterLib.Properties.Resources.isilite;
                    // The script is split on GO followed by a line break, and each non-empty batch
                    // runs as one command; passing null parameters keeps the text unformatted, so
                    // braces in it are left alone.
                    foreach (string isiline in isilite.Split(new string[]{"GO\r\n", "GO\r", "GO\n"}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        dal.QueryNoResult(isiline, null);
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure, from creating the file or from any batch, surfaces as one exception
                // with the cause as inner exception.
                throw new Exception("Writing temp.sdf error.", e);
            }
        }

        /// <summary>
        /// Manually sets incremental value on ID column
        /// </summary>
        static DataTable CheckPrimaryKey(DataTable table)
        {
            // Tables without an ID column pass through unchanged.
            if (table.Columns.Contains("ID"))
            {
                //gets the first possible value
                int pk = 0;
                try
                {
                    // Compute returns DBNull when no row has an ID, and the cast then throws,
                    // leaving pk at 0; the cast also throws when ID is not an Int32 column.
                    pk = (int)(table.Compute(@"MAX(ID)", ""));
                    pk++;
                }
                catch (Exception)
                {
                }


                // Null IDs are numbered upward from pk, e.g. existing IDs 4 and 7 with two null
                // rows give 8 and 9; with no existing IDs they get 0 and 1.
                foreach (DataRow row in table.Select("ID IS NULL", ""))
                {
                    row["ID"] = pk++;
                }
            }
            // Returns the same table instance, so callers pass it straight to Update.
            return table;
        }


        static string RemoveInvalidXMLChars(string text)
        {
            // Null input gives an empty string rather than throwing.
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            else
            {
                // Each match becomes one '?', so a removed character leaves a visible mark in its
                // place.
                return _invalidXMLChars.Replace(text, "?");
            }
        }
    }
}
