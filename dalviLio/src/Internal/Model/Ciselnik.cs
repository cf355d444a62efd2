/*
 * Wraps one database table as an editable lookup list, built in code or from an XML node that
 * carries per-column settings. Rows are loaded lazily through the DAL adapter on the first read of
 * Data and written back with SaveData. Row events on the loaded table feed CheckChanges, which
 * keeps HasChange current and raises PropertyChanged and HasChangeChanged when it flips. Before a
 * save, constraints are tested by briefly enforcing them on the data set, and insert and edit
 * audit columns are stamped when WriteInsEdiEnabled is on and the columns exist. Import replaces
 * every row from a serialized file and saves without stamping, while RecordCount and LastChange
 * ask the database while nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Data.Common;
using dalviLio.Data;
using dalviLio.General;
using System.IO;

namespace dalviLio.Internal.Model {
    class Ciselnik : INotifyPropertyChanged {
        private DAL dal;
        /// <summary>
        /// Stays null until Data is first read; every member that checks data != null takes its
        /// not-loaded branch until then.
        /// </summary>
        private DataTable data;
        private DataSet dataset;
        /// <summary>
        /// Created by the Data getter and reused by SaveData, which only reaches it once data is
        /// set, so it is never null there.
        /// </summary>
        private DbDataAdapter adapter;

        /// <summary>
        /// The default select reads every column of the table, with name concatenated into the SQL
        /// as given.
        /// </summary>
        public Ciselnik(DAL dal, string name, string caption)
            : this(dal, name, caption, "SELECT * FROM " + name) {
        }

        /// <summary>
        /// Audit column names default to INS_DATE, INS_LOGIN, EDI_DATE and EDI_LOGIN with stamping
        /// on; callers can change them after construction.
        /// </summary>
        public Ciselnik(DAL dal, string name, string caption, string select) {
            this.dal = dal;

            this.Name = name;
            this.Caption = caption;

            this.Select = select;

            this.Fields = new Dictionary<string, SloupecCiselniku>();

            this.InsDateColName = "INS_DATE";
            this.InsLoginColName = "INS_LOGIN";
            this.EdiDateColName = "EDI_DATE";
            this.EdiLoginColName = "EDI_LOGIN";
            this.WriteInsEdiEnabled = true;
        }



        /// <summary>
        /// NAME and CAPTION are read without a check, so a node lacking either fails here;
        /// RECORDSOURCE, when present, replaces the default select.
        /// </summary>
        public static Ciselnik FromXML(XmlNode node, DAL DAL) {
            Ciselnik ciselnik = null;

            if (node.Attributes["RECORDSOURCE"] != null) {
                ciselnik = new Ciselnik(DAL, node.Attributes["NAME"].Value, node.Attributes["CAPTION"].Value, node.Attributes["RECORDSOURCE"].Value);
            } else {
                ciselnik = new Ciselnik(DAL, node.Attributes["NAME"].Value, node.Attributes["CAPTION"].Value);
            }

            #region REPORT
            // REPORT is optional; a missing attribute throws on .Value, the exception is swallowed
            // and ReportFile stays null.
            try {
                ciselnik.ReportFile = node.Attributes["REPORT"].Value;
            } catch (Exception) {
            }
            #endregion

            #region Vlastnosti sloupců
            // Each FIELD child becomes one column setting; a failure in one is logged and only
            // that field is dropped, so the others still load.
            XmlNodeList nodeList = node.SelectNodes("FIELD");

            if (nodeList != null) {
                foreach (XmlNode n in nodeList) {
                    try {
                        SloupecCiselniku sloupec = new SloupecCiselniku(n.Attributes["NAME"].Value);

                        if (n.Attributes["CAPTION"] != null) {
                            sloupec.Caption = n.Attributes["CAPTION"].Value;
                        }
                        if (n.Attributes["FORMAT"] != null) {
                            sloupec.Format = n.Attributes["FORMAT"].Value;
                        }
                        if (n.Attributes["HIDDEN"] != null) {
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0; any other text
                            // throws and the whole field is skipped.
                            sloupec.Hidden = XmlConvert.ToBoolean(n.Attributes["HIDDEN"].Value);
                        }
                        if (n.Attributes["EDITABLE"] != null) {
                            sloupec.Editable = XmlConvert.ToBoolean(n.Attributes["EDITABLE"].Value) ?
                                SloupecCiselniku.EditableEnum.Yes : SloupecCiselniku.EditableEnum.No;
                        }

                        // Only a FIELD with exactly one child node passes it to SetRelations; with
                        // none or several, no relation is set.
                        if (n.ChildNodes.Count == 1) {
                            sloupec.SetRelations(n.ChildNodes[0]);
                        }

                        // A repeated NAME makes Add throw, so the first definition is kept and the
                        // later one is logged and dropped.
                        ciselnik.Fields.Add(sloupec.Name, sloupec);

                    } catch (Exception e) {
                        Common.Log.Write("FromXML@Ciselnik", e);
                    }
                }
            }
            #endregion

            return ciselnik;
        }

        #region Props
        public string Name { get; set; }
        public string Caption { get; set; }
        private string Select { get; set; }
        public Dictionary<string, SloupecCiselniku> Fields { get; set; }
        public string ReportFile { get; set; }

        public string InsDateColName { get; set; }
        public string InsLoginColName { get; set; }
        public string EdiDateColName { get; set; }
        public string EdiLoginColName { get; set; }

        public bool WriteInsEdiEnabled { get; set; }

        /// <summary>
        /// Once loaded, this counts the rows in the table; before that it asks dal.Count once and
        /// caches the result, and nothing here clears the cache.
        /// </summary>
        public int RecordCount {
            get {
                if (data != null) {
                    return data.Rows.Count;
                } else {
                    if (!recordCount.HasValue) { recordCount = dal.Count(this.Name); }
                    return recordCount.Value;
                }
            }
        }

        /// <summary>
        /// LCloaded makes GetLastChange run only once; afterwards lastChange changes only when
        /// SaveData sets it.
        /// </summary>
        private bool LCloaded = false;
        private DateTime? lastChange = null;
        private int? recordCount = null;

        public DateTime? LastChange {
            get {
                if (!LCloaded) {
                    lastChange = GetLastChange();
                    LCloaded = true;
                }

                return lastChange;
            }
        }

        /// <summary>
        /// AddWithKey makes Fill bring the primary key, which IsPrimary relies on. The table sits
        /// in a DataSet with constraints off so edits may break them temporarily, and
        /// CheckConstraints switches them on only to test. Handlers are attached after Fill so
        /// loading raises no checks. data is assigned before CheckChanges reads Data, so that read
        /// does not reload.
        /// </summary>
        public DataTable Data {
            get {
                if (data == null) {
                    adapter = dal.GetAdapter(Select, null);

                    DataTable newTable = new DataTable();
                    adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                    adapter.Fill(newTable);

                    dataset = new DataSet();
                    dataset.EnforceConstraints = false;

                    dataset.Tables.Add(newTable);

                    data = newTable;
                    data.RowChanged += new DataRowChangeEventHandler(data_RowChanged);
                    data.RowDeleted += new DataRowChangeEventHandler(data_RowChanged);

                    this.CheckChanges();
                }
                return data;
            }
        }

        

        private bool hasChange = false;

        public bool HasChange {
            get { return hasChange; }
        }

        /// <summary>
        /// Mono binds a property of a single object through its HasChangeChanged event only (not
        /// PropertyChanged); the manager's save button follows HasChange through it.
        /// </summary>
        public event EventHandler HasChangeChanged;

        #endregion

        /// <summary>
        /// Does nothing before the table is loaded. CheckConstraints may throw, and then nothing is
        /// stamped or written. Added rows get the insert date and login with the edit pair cleared,
        /// modified rows get the edit pair, and each pair is written only when both of its columns
        /// exist; deleted rows are left alone.
        /// </summary>
        public void SaveData() {
            if (data != null) {
                CheckConstraints();

                if (WriteInsEdiEnabled) {
                    foreach (DataRow row in data.Rows) {
                        if (row.RowState.Equals(DataRowState.Added)) {
                            if (data.Columns.Contains(InsDateColName) && data.Columns.Contains(InsLoginColName)) {
                                row[InsDateColName] = DateTime.Now;
                                row[InsLoginColName] = Environment.UserName;
                            }

                            if (data.Columns.Contains(EdiDateColName) && data.Columns.Contains(EdiLoginColName)) {
                                row[EdiDateColName] = DBNull.Value;
                                row[EdiLoginColName] = DBNull.Value;
                            }

                        } else if (row.RowState.Equals(DataRowState.Modified)) {
                            if (data.Columns.Contains(EdiDateColName) && data.Columns.Contains(EdiLoginColName)) {
                                row[EdiDateColName] = DateTime.Now;
                                row[EdiLoginColName] = Environment.UserName;
                            }
                        }
                    }
                }

                adapter.Update(data);

                // The last change is set to the local clock, not reread from the database.
                lastChange = DateTime.Now;
                NotifyPropertyChanged("LastChange");
                NotifyPropertyChanged("RecordCount");
            }
        }

        /// <summary>
        /// The flag is overridden only for this call; finally restores it even when the save
        /// throws.
        /// </summary>
        public void SaveData(bool writeInsEdi) {
            bool oldEnabled = this.WriteInsEdiEnabled;
            this.WriteInsEdiEnabled = writeInsEdi;

            try {
                this.SaveData();
            } finally {
                this.WriteInsEdiEnabled = oldEnabled;
            }
        }

        /// <summary>
        /// Returns false for every column until the table is loaded, because the key comes from the
        /// fill.
        /// </summary>
        public bool IsPrimary(string columnName) {
            if (data != null) {
                return Array.Exists(data.PrimaryKey, delegate(DataColumn item) {
                    return item.ColumnName.Equals(columnName);
                });
            } else {
                return false;
            }
        }

        /// <summary>
        /// While stamping is on, the four audit columns are locked. Otherwise an explicit FIELD
        /// setting wins, and Empty or no setting leaves a column editable unless it is in the key:
        /// a key column ID with no FIELD gives false once loaded, but true before loading.
        /// </summary>
        public bool IsEditable(string columnName) {
            if (WriteInsEdiEnabled) {
                if (columnName == InsDateColName ||
                    columnName == InsLoginColName ||
                    columnName == EdiDateColName ||
                    columnName == EdiLoginColName) {
                    return false;
                }
            }

            if (Fields.ContainsKey(columnName)) {
                switch (Fields[columnName].Editable) {
                    case SloupecCiselniku.EditableEnum.Yes:
                        return true;
                    case SloupecCiselniku.EditableEnum.No:
                        return false;
                    default:
                    case SloupecCiselniku.EditableEnum.Empty:
                        return !IsPrimary(columnName);
                }
            } else {
                return !IsPrimary(columnName);
            }
        }

        public void CheckChanges() {
            // GetChanges returns null when nothing has changed. HasChange is raised only when its
            // value flips.
            // The data set's copy, not the table's: under Mono the table's copy enforces the key's
            // NOT NULL, so a new row with an empty key threw here and HasChange stayed false.
            DataSet changes = this.Data.DataSet.GetChanges();
            // Tables[0] is the one table Data adds to the data set.
            bool saveChange = false;

            if (changes != null && changes.Tables[0].Rows.Count > 0) {
                saveChange = true;
            }

            if (saveChange != hasChange) {
                hasChange = saveChange;
                NotifyPropertyChanged("HasChange");
                if (HasChangeChanged != null) {
                    HasChangeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Writes to directory/Name.ltb, loading the table first if needed; any failure is logged
        /// and reported as false.
        /// </summary>
        public bool Export(string directory) {
            string file;
            try {
                file = Path.Combine(directory, Name + ".ltb");
                WinFormsHelper.SerializeDataTable(this.Data, file);
            } catch (Exception e) {
                Common.Log.Write("Ciselnik export >> " + this.Name, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Suppresses the per-row HasChange check while Import deletes and adds rows in bulk.
        /// </summary>
        bool importing;

        /// <summary>
        /// The file must have the same column count as the table and contain every table column by
        /// name: a three-column table and a three-column file with one column renamed fails with
        /// InvalidDataException, which is logged, and the method returns false.
        /// </summary>
        public bool Import(string directory) {
            string file;
            DataTable temp;

            importing = true;

            try {
                file = Path.Combine(directory, Name + ".ltb");
                temp = WinFormsHelper.DeserializeDataTable(file);

                if (temp.Columns.Count == this.Data.Columns.Count) {
                    foreach (DataColumn column in this.Data.Columns) {
                        if (!temp.Columns.Contains(column.ColumnName)) {
                            throw new InvalidDataException("Schéma importovaného číselníku se neshoduje s tabulkou v databázi. Chybí sloupec " + column.ColumnName);
                        }
                    }

                    // Existing rows are marked deleted and the file rows are added, so the save
                    // replaces the whole table.
                    // Over a copy: deleting an Added row takes it out of Rows.
                    foreach (DataRow row in data.Select()) {
                        row.Delete();
                    }

                    foreach (DataRow row in temp.Rows) {
                        row.SetAdded();
                        // ImportRow copies the row with its Added state, so the save inserts it.
                        data.ImportRow(row);
                    }

                    temp.Dispose();

                    // Saving with stamping off keeps the file's own audit values instead of
                    // overwriting them.
                    this.SaveData(false);
                } else {
                    throw new InvalidDataException("Schéma importovaného číselníku se neshoduje s tabulkou v databázi.");
                }
            } catch (Exception e) {
                Common.Log.Write("Ciselnik import >> " + this.Name, e);
                importing = false;
                // Rows already replaced stay as unsaved changes, so HasChange shows them.
                if (data != null) CheckChanges();

                return false;
            }

            importing = false;
            // The import saved the table, so HasChange (and the save button) is cleared.
            CheckChanges();
            return true;
        }


        /// <summary>
        /// For each row the insert date is taken unless the edit date is later, in which case the
        /// edit date is used: with ins = t1 and edi null, edi &gt; ins is false, so t1 is used;
        /// with edi = t2 after t1, t2 is used. The latest value across all rows is returned.
        /// </summary>
        private DateTime? GetLastChange() {
            if (data != null) {
                // MinValue is a sentinel that becomes null when no row had any date.
                DateTime? latestChange = DateTime.MinValue;

                // Both date columns are required; without either, no last change is reported.
                if (!data.Columns.Contains(InsDateColName) || !data.Columns.Contains(EdiDateColName)) {
                    return null;
                }

                foreach (DataRow row in data.Rows) {
                    DateTime? ins = row[this.InsDateColName] as DateTime?;
                    DateTime? edi = row[this.EdiDateColName] as DateTime?;

                    DateTime? rowLastChange =
                        ins != null &&
                        !(edi > ins) ? ins : edi;

                    // A row with neither date leaves the running maximum unchanged.
                    latestChange = rowLastChange != null &&
                        latestChange != null &&
                        rowLastChange > latestChange ? rowLastChange : latestChange;
                }

                return latestChange == DateTime.MinValue ? null : latestChange;
            } else {
                DataTable dt;
                DateTime? ins;
                DateTime? edi;

                try {
                    // When not loaded, one query takes the maximum of each column, and the same
                    // pick rule is applied; any error, such as missing columns, gives null.
                    dt = dal.Query("SELECT MAX(" + EdiDateColName + ") as edi, MAX(" + InsDateColName + ") as ins FROM " + Name);
                    edi = dt.Rows[0]["edi"] as DateTime?;
                    ins = dt.Rows[0]["ins"] as DateTime?;

                    return ins != null && !(edi > ins) ? ins : edi;
                } catch (Exception) {
                    return null;
                }
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Bound to both RowChanged and RowDeleted. Only Add, Delete and Change actions recompute
        /// HasChange, so other actions such as Commit do not.
        /// </summary>
        private void data_RowChanged(object sender, DataRowChangeEventArgs e) {
            if (!importing) {
                if (e.Action == DataRowAction.Add ||
                    e.Action == DataRowAction.Delete ||
                    e.Action == DataRowAction.Change) {
                    this.CheckChanges();
                }
            }
        }
        #endregion

        /// <summary>
        /// Stale row errors are cleared first. Switching EnforceConstraints on validates every row
        /// and throws if one breaks a constraint, and finally switches it off again so editing
        /// stays unconstrained.
        /// </summary>
        private void CheckConstraints() {
            DataRow[] rowsInError;

            if (data != null) {
                rowsInError = data.GetErrors();

                foreach (DataRow rowInError in rowsInError) {
                    rowInError.ClearErrors();
                }

                try {
                    dataset.EnforceConstraints = true;
                } catch (Exception e) {
                    throw e;
                } finally {
                    dataset.EnforceConstraints = false;
                }
            }
        }


    }
}
