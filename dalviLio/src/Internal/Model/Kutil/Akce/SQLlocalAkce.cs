/*
 * Kutil action that runs a user-written SQL statement against kutil.DALlocal and, for a SELECT,
 * copies the returned rows into a new table named by the user. The three DataMember fields are the
 * persisted state. The SQLlocalCtrl editor is created lazily by Control and two-way bound to
 * Nazev, NazevTabulky and SQL, so each edit goes through a setter. The NazevTabulky and SQL
 * setters rerun Validate, which marks bad fields on the editor's ErrorProvider and raises
 * PropertyChanged("Valid") only when the outcome flips. Run revalidates before touching the
 * database.
 */
using System;
using System.Windows.Forms;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil.Vysledky;
using System.Text.RegularExpressions;
using System.Data;
using System.Runtime.Serialization;
using dalviLio.Data;

namespace dalviLio.Internal.Model.Kutil.Akce
{
    [DataContract]
    class SQLlocalAkce : AKutilAkce
    {

        [DataMember]
        private string nazev;
        [DataMember]
        private string nazevTabulky;
        [DataMember]
        private string sql;
        
        private SQLlocalCtrl control;
        /// <summary>
        /// Holds the last outcome of Validate. It starts true, so the first failing validation
        /// raises a Valid change.
        /// </summary>
        private bool lastValidate = true;

        public SQLlocalAkce(Kutil kutil)
            : base(kutil)
        {
        }

        public override string Nazev
        {
            get
            {
                return this.nazev;
            }
            set
            {
                this.nazev = value;
                NotifyPropertyChanged("Nazev");
            }
        }

        public override Control Control
        {
            get
            {
                if (control == null)
                {
                    control = new SQLlocalCtrl();
                    // OnPropertyChanged writes each edit straight to the property instead of
                    // waiting for focus to leave the text box.
                    control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
                    control.TBNazevTabulky.DataBindings.Add("Text", this, "NazevTabulky", true, DataSourceUpdateMode.OnPropertyChanged);
                    control.TBSelect.DataBindings.Add("Text", this, "SQL", true, DataSourceUpdateMode.OnPropertyChanged);
                }
                return control;
            }
        }

        public override Kutil.TypAkce Typ {
        	get {
        		return Kutil.TypAkce.SQLlocal;
        	}
        }

        public override System.Drawing.Image Icon
        {
            get
            {
                return dalviLio.Properties.Resources.imgSQLG;
            }
        }

        public override bool Valid
        {
            get
            {
                // Recomputed on every read, so reading it also touches the editor and may fire
                // PropertyChanged.
                return this.Validate();
            }
        }

        public string NazevTabulky
        {
            get
            {
                return this.nazevTabulky;
            }
            set
            {
                this.nazevTabulky = value;
                Validate();
            }
        }

        public string SQL
        {
            get { return this.sql; }
            set
            {
                this.sql = value;
                Validate();
            }
        }

        public override IKutilVysledek Run()
        {
            if (Valid)
            {
                // The statement runs whatever its type. Only a SELECT with a table name has its
                // result kept, by copying dt into NazevTabulky.
                DataTable dt = kutil.DALlocal.Query(this.SQL);

                string queryType = GetQueryType(SQL);
                if (queryType.ToUpper().Equals("SELECT") && !string.IsNullOrEmpty(NazevTabulky))
                {
                    //creating new table
                    SQLTableCreator creator = new SQLTableCreator(kutil.DALlocal);
                    creator.Copy(NazevTabulky, dt);
                }
            }
            // Returns an empty-result object even when validation fails and nothing ran.
            return new NicVysledek(this);
        }

        public override object Clone(Kutil kutil)
        {
            // Copies only the persisted fields, so the clone builds its own editor the first time
            // its Control is read.
            return new SQLlocalAkce(kutil)
            {
                nazev = this.nazev,
                nazevTabulky = this.nazevTabulky,
                sql = this.sql
            };
        }

        public override void FocusNazev()
        {
            control = (SQLlocalCtrl)this.Control;
            control.TBNazev.Focus();
        }

        /// <summary>
        /// Zvaliduje záložku a nastaví barvu názvu podle výsledku validace
        /// </summary>
        /// <returns></returns>
        private bool Validate()
        {
            bool result = true;

            // Reading Control creates the editor if needed, so validating from a setter also
            // builds the UI.
            control = (SQLlocalCtrl)this.Control;
            // Run calls this from the worker of a later step's RunPreviousActions too. The editor
            // is then validated on the thread that owns it.
            if (control.InvokeRequired)
                return (bool)control.Invoke(new Func<bool>(Validate));
            // Clearing first removes marks from fields that are now valid, before the checks below
            // set new ones.
            control.errorProvider.Clear();

            if (string.IsNullOrEmpty(this.Nazev))
            {
                result = false;
                control.errorProvider.SetError(control.TBNazev, "Název musí být vyplněn!");
            }

            if (string.IsNullOrEmpty(this.SQL))
            {
                result = false;
                control.errorProvider.SetError(control.LBselect, "SQL dotaz musí být vyplněn!");
            }
            else
            {
                string queryType = GetQueryType(SQL);
                // A SELECT needs a target table, while other statements such as UPDATE may leave
                // it empty.
                if (queryType.ToUpper().Equals("SELECT") && string.IsNullOrEmpty(NazevTabulky))
                {
                    result = false;
                    control.errorProvider.SetError(control.TBNazevTabulky, "Název tabulky pro uložení výsledku u SELECT dotazů musí být vyplněn!");
                }
            }

            if (lastValidate != result)
            {
                lastValidate = result;
                NotifyPropertyChanged("Valid");
            }

            return result;
        }

        private string GetQueryType(string query)
        {
            string result = "";
            // Skips leading non-letters, captures the first run of letters and requires a
            // non-letter after it. For example, "  (select * from t" gives "select", while a bare
            // "SELECT" with nothing after does not match and yields an empty string.
            Regex r = new Regex("^[^a-zA-Z]*([a-zA-Z]+)[^a-zA-Z].*$", RegexOptions.Singleline);
            try
            {
                Match m = r.Match(SQL);
                if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success)
                {
                    result = m.Groups[1].Value;
                }
            }
            catch (Exception) { }
            return result;
        }

        #region INotifyPropertyChanged Members

        event System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Explicit accessors store subscribers in the private propertyChangedHandler so that
        /// NotifyPropertyChanged can raise it.
        /// </summary>
        public override event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChangedHandler += value; }
            remove { propertyChangedHandler -= value; }
        }
        private void NotifyPropertyChanged(String propertyName)
        {
            if (propertyChangedHandler != null)
            {
                propertyChangedHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
