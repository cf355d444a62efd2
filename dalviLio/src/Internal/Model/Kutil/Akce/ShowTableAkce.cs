/*
 * Edits and runs a workflow action that shows the result of a SELECT query against the owning
 * Kutil's local database. The editor control is built on first access to Control, and its name and
 * SQL boxes are bound to Nazev and SQL. Every SQL change reruns Validate, which marks errors on
 * that control and raises a Valid change when the verdict flips. A table combo box can fill the
 * SQL box with a generated query; when it lists no tables, the refresh button can rerun the
 * earlier actions on a background worker to create them first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Gui;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil.Vysledky;

namespace dalviLio.Internal.Model.Kutil.Akce {
  [DataContract()]
  internal class ShowTableAkce : AKutilAkce {

    #region Data members

    private ShowTableCtrl control;

    [DataMember()]
    private string nazev;
    [DataMember()]
    private string sql;

    #endregion

    /// <summary>
    /// Last result of Validate, so that a "Valid" change is raised only when the result flips; it
    /// starts true, so the first failing check raises one.
    /// </summary>
    bool lastValidate = true;

    #region Events

    public override event PropertyChangedEventHandler PropertyChanged;

    void NotifyPropertyChanged(String propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region C-tor

    public ShowTableAkce(Kutil kutil)
      : base(kutil) {

    }

    #endregion

    #region Public members

    public override string Nazev {
      get { return this.nazev; }
      set { 
        this.nazev = value;
        NotifyPropertyChanged("Nazev");
      }
    }

    /// <summary>
    /// control is assigned before RefreshTables because that method does nothing while control is
    /// null. With OnPropertyChanged each keystroke is written to Nazev or SQL, so SQL edits
    /// revalidate as the user types.
    /// </summary>
    public override Control Control {
      get {
        if (control == null) {
          control = new ShowTableCtrl();
          RefreshTables();

          control.CBtabulky.SelectedIndexChanged += new EventHandler(CBtabulky_SelectedIndexChanged);
          control.BTNrefresh.Click += new EventHandler(BTNrefresh_Click);

          control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
          control.TBSelect.DataBindings.Add("Text", this, "SQL", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        return control; 
      }
    }

    public override Kutil.TypAkce Typ {
      get { return Kutil.TypAkce.ZobrazeniTabulky; }
    }

    public override System.Drawing.Image Icon {
      get { return Properties.Resources.imgTable; }
    }

    public override bool Valid {
      get { return Validate(); }
    }

    /// <summary>
    /// Validate reads Control, so setting SQL also creates the editor if it does not exist yet.
    /// </summary>
    public string SQL {
      get { return this.sql; }
      set {
        this.sql = value;
        Validate();
      }
    }

    public override IKutilVysledek Run() {
      if (Valid) {
        DataTable queryResult = kutil.DALlocal.Query(this.SQL);
        return new ZobrazTabulkuVysledek(this, queryResult);
      }
      else {
        return new NicVysledek(this);
      }
    }

    /// <summary>
    /// Fields are copied directly rather than through the setters, so the copy runs no validation
    /// and builds no control until it is first shown.
    /// </summary>
    public override object Clone(Kutil kutil) {
      return new ShowTableAkce(kutil) { nazev = Nazev, sql = SQL };
    }

    public override void FocusNazev() {
      this.control = (ShowTableCtrl)Control;
      this.control.TBNazev.Focus();
    }

    #endregion

    #region Private members

    /// <summary>
    /// Clears earlier error marks, then requires a filled name and a filled SQL whose first word is
    /// SELECT in any letter case; every failed check is marked before the result is returned.
    /// </summary>
    private bool Validate() {
      bool valid = true;
      this.control = (ShowTableCtrl)Control;
      control.errorProvider.Clear();

      if (string.IsNullOrEmpty(Nazev)) {
        valid = false;
        control.errorProvider.SetError(control.TBNazev, "Název musí být vyplněn!");
      }

      if (string.IsNullOrEmpty(SQL)) {
        valid = false;
        control.errorProvider.SetError(control.LBselect, "SQL dotaz musí být vyplněn!");
      } 
      else {
        string dotazAction = "";

        // Skips leading non-letters and captures the first run of letters, which must be followed
        // by a non-letter: "  select * from T" gives "select" and passes, while "WITH x AS ..."
        // gives "WITH" and fails.
        Regex re = new Regex(@"^[^a-zA-Z]*([a-zA-Z]+)[^a-zA-Z].*$", RegexOptions.Singleline);
        try {
          Match m = re.Match(SQL);
          if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success) {
            dotazAction = m.Groups[1].Value;
          }
        }
        catch (Exception) {
        }

        if (!dotazAction.ToUpper().Equals("SELECT")) {
          valid = false;
          control.errorProvider.SetError(control.LBselect, "Povoleny jsou pouze SELECT dotazy, váš dotaz začíná příkazem '" + dotazAction + "'");
        }
      }

      if (valid != lastValidate) {
        lastValidate = valid;
        NotifyPropertyChanged("Valid");
      }

      return valid;
    }

    /// <summary>
    /// Fills the combo box with the local tables plus a blank first row, so index 0 means no table.
    /// With no tables no blank row is added, and BTNrefresh_Click takes the empty list as its cue
    /// to offer rerunning earlier actions.
    /// </summary>
    private void RefreshTables() {
      if (this.control != null) {
        DataTable t = kutil.DALlocal.GetAllTables();
        if (t.Rows.Count > 0) {
          DataRow r = t.NewRow();
          r[0] = "";
          t.Rows.InsertAt(r, 0);
        }
        this.control.CBtabulky.DisplayMember = "NAME";
        this.control.CBtabulky.DataSource = t;
        if (this.control.CBtabulky.Items.Count > 0) {
          this.control.CBtabulky.SelectedIndex = 0;
        }
      }
    }

    /// <summary>
    /// Runs actions up to the one at index Poradi - 1, and returns silently if any of them is
    /// invalid. A BackgroundWorker does the work while a modal wait dialog blocks the form until
    /// the completed handler closes it.
    /// </summary>
    private void RunPreviousActions() {
      if(Poradi == 0){
        return;
      }

      AKutilAkce posledniAkce = kutil.Akce[Poradi - 1];

      AKutilAkce invalidAction = kutil.ValidateAkce(posledniAkce.Poradi);
      if (invalidAction != null) {
        return;
      }

      BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true };
      PleaseWait pw = new PleaseWait("") { ProgressStyle = ProgressBarStyle.Blocks };

      bw.DoWork += (s, args) => {
        try {

          int actionCounter = posledniAkce.Poradi + 1;
          // 100 / actionCounter is integer division; with three actions each step is 33.
          double step = (100 / actionCounter);
          double percentage = 0;

          foreach (AKutilAkce akce in kutil.Akce) {

            // Each action reports twice: once with a message before it runs, and once with only
            // the new percentage, which leaves the message unchanged.
            bw.ReportProgress((int)Math.Ceiling(percentage), Properties.Resources.zpracovavam + ": " + akce.Nazev + " (" + (akce.Poradi + 1) + "/" + actionCounter + ")");

            //přeskakují se akce typu tisk, zobrazení tabulky a vložení tabulky
            if ((akce.Typ != Kutil.TypAkce.Tisk) && (akce.Typ != Kutil.TypAkce.ZobrazeniTabulky)
                && (akce.Typ != Kutil.TypAkce.VlozeniTabulkyDoDruhe)) {
              akce.Run();
            }

            percentage += step;
            bw.ReportProgress((int)Math.Ceiling(percentage));

            if (akce == posledniAkce) {
              break;
            }
          }
        }
        catch (Exception ex) {
          // An exception stops the remaining actions and reaches RunWorkerCompleted through
          // Result.
          args.Result = ex;
        }
      };



      bw.RunWorkerCompleted += (s, args) => {
        pw.Close();

        if (args.Result != null) {
          MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else {

          RefreshTables();
          if (control.CBtabulky.Items.Count > 0) {
            control.CBtabulky.DroppedDown = true;
          }
        }
      };

      bw.ProgressChanged += (s, args) => {
        pw.ProgressValue = args.ProgressPercentage;
        if (args.UserState != null) {
          pw.Message = (string)args.UserState;
        }
      };

      bw.RunWorkerAsync();
      pw.ShowDialog(control.FindForm());
      pw.Dispose();
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Index 0 is the blank row, so choosing it leaves the SQL untouched. Any other table replaces
    /// it with a generated query, which the binding writes back to SQL.
    /// </summary>
    private void CBtabulky_SelectedIndexChanged(object sender, EventArgs e) {
      if (this.control != null && this.control.CBtabulky.SelectedIndex > 0) {
        this.control.TBSelect.Text = DALHelper.GenerateSelectForTable(kutil.DALlocal, this.control.CBtabulky.Text);
      }
    }

    private void BTNrefresh_Click(object sender, EventArgs e) {
      RefreshTables();

      if (this.control != null) {
        if (this.control.CBtabulky.Items.Count > 0) {
          control.CBtabulky.DroppedDown = true;
        }
        else {
          // The first action has no earlier actions to run, so the offer is made only for later
          // ones.
          if (Poradi > 0) {
            if (MessageBox.Show(Properties.Resources.message53, Properties.Resources.otazka, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
              RunPreviousActions();
            }
          }
        }
      }
    }

    #endregion
  }
}
