/*
 * A Kutil step that runs a SELECT through the main DAL and copies the result into a named table of
 * the local DAL through SQLTableCreator. Its name, target table and SQL are serialized as
 * DataMembers, while the editor control is built on first access and bound to those three
 * properties. Validate runs on each setter and on Valid, marks empty or non-SELECT input on the
 * editor's error provider, and raises PropertyChanged for Valid only when the result flips. Run
 * returns a NicVysledek whether or not it copied anything.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using dalviLio.Data;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Internal.Model.Kutil.Vysledky;
using dalviLio.General;
using dalviLio.Internal.Interfaces;
using System.Data;

namespace dalviLio.Internal.Model.Kutil.Akce {
    [DataContract]
    internal class SQLmainAkce : AKutilAkce {

        /// <summary>
        /// Not serialized; a deserialized or cloned step builds a fresh editor on demand.
        /// </summary>
        SQLmainCtrl control;

        [DataMember]
        private string nazev;
        [DataMember]
        private string nazevTabulky;
        [DataMember]
        private string sql;

        /// <summary>
        /// Starts true, so the first failed validation raises a Valid change.
        /// </summary>
        private bool lastValidate = true;

        public SQLmainAkce(Kutil kutil) : base(kutil) { }

        public override string Nazev {
            get { return nazev; }
            // Only Nazev raises its own change; NazevTabulky and SQL just revalidate.
            set { nazev = value; NotifyPropertyChanged("Nazev"); }
        }

        public override Control Control {
            get {
                if (control == null) {
                    control = new SQLmainCtrl();
                    
                    // With OnPropertyChanged, each edit in a text box writes straight through to
                    // the property, which triggers validation.
                    control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
                    control.TBNazevTabulky.DataBindings.Add("Text", this, "NazevTabulky", true, DataSourceUpdateMode.OnPropertyChanged);
                    control.TBSelect.DataBindings.Add("Text", this, "SQL", true, DataSourceUpdateMode.OnPropertyChanged);
                }
                return control;
            }
        }

        public override Kutil.TypAkce Typ {
            get { return Kutil.TypAkce.SQLmain; }
        }

        public override Image Icon {
            get { return Properties.Resources.imgSQLR; }
        }

        public override bool Valid {
            get { return Validate(); }
        }

        public string NazevTabulky {
            get { return nazevTabulky; }
            // Validating here builds the editor if it does not exist yet.
            set { nazevTabulky = value; Validate(); }
        }

        public string SQL {
            get { return sql; }
            set { sql = value; Validate(); }
        }

        /// <summary>
        /// When the step is invalid, nothing is queried or copied.
        /// </summary>
        public override IKutilVysledek Run() {
            if (Valid) {
                DataTable result = kutil.DAL.Query(SQL);
                SQLTableCreator SQLCreator = new SQLTableCreator(kutil.DALlocal);
                SQLCreator.Copy(NazevTabulky, result);
            }
            return new NicVysledek(this);
        }

        public override object Clone(Kutil kutil) {
            // The copy gets no editor and a fresh lastValidate; only the three serialized values
            // carry over.
            return new SQLmainAkce(kutil) { nazev = this.Nazev, nazevTabulky = this.NazevTabulky, sql = this.SQL };
        }

        public override void FocusNazev() {
            control = (SQLmainCtrl)Control;
            control.TBNazev.Focus();
        }

        private bool Validate() {
            bool valid = true;
            control = (SQLmainCtrl)Control;
            // Run calls this from the worker of a later step's RunPreviousActions too. The editor
            // is then validated on the thread that owns it.
            if (control.InvokeRequired)
                return (bool)control.Invoke(new Func<bool>(Validate));
            control.errorProvider.Clear();
            if (String.IsNullOrEmpty(Nazev)) {
                valid = false;
                control.errorProvider.SetError(control.TBNazev, "Název musí být vyplněn!");
            }
            if (String.IsNullOrEmpty(NazevTabulky)) {
                valid = false;
                control.errorProvider.SetError(control.TBNazevTabulky, "Název tabulky pro uložení výsledku musí být vyplněn!");
            }
            if (String.IsNullOrEmpty(SQL)) {
                valid = false;
                control.errorProvider.SetError(control.LBselect, "SQL dotaz musí být vyplněn!");
            } else {
                string firstWord = "";
                // Leading non-letters are skipped and the first run of letters is captured, which
                // must be followed by a non-letter: "  (select x" gives select, while a bare
                // "SELECT" with nothing after it does not match and leaves the word empty.
                Regex fWreg = new Regex(@"^[^a-zA-Z]*([a-zA-Z]+)[^a-zA-Z].*$", RegexOptions.Singleline);
                try {
                    Match m = fWreg.Match(SQL);
                    if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success) {
                        firstWord = m.Groups[1].Value;
                    }
                } catch (Exception) { }

                // The comparison ignores case; an empty word also fails and shows in the message
                // as ''.
                if (!firstWord.ToUpper().Equals("SELECT")) {
                    valid = false;
                    control.errorProvider.SetError(control.LBselect, "Povoleny jsou pouze SELECT dotazy, váš dotaz začíná příkazem '" + firstWord + "'");
                }
            }

            // Raising only on a change keeps repeated setter calls from re-notifying bound views.
            if (valid != lastValidate) {
                lastValidate = valid;
                NotifyPropertyChanged("Valid");
            }
            return valid;
        }       

        public override event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
