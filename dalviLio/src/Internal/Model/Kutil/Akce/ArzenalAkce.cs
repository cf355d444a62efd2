/*
 * Kutil step that runs a saved Arzenál query on the main DAL and hands the resulting table to
 * SQLTableCreator, which stores it under a chosen name in the local database. Only the three names
 * are serialized; the Dotaz object and the editor control are rebuilt lazily from them. The
 * editor's text boxes are bound to the properties, so edits run Validate. Validate marks errors in
 * the editor and raises PropertyChanged("Valid") only when validity flips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.Gui.Private;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil.Vysledky;

namespace dalviLio.Internal.Model.Kutil.Akce {
  /// <summary>
  /// Dotaz do hlavní databáze pomocí Arzenálu: uložený dotaz (ARZ_QUERY) se spustí nad hlavní
  /// databází a výsledek se uloží do lokální tabulky. Ukládá se název akce, tabulky a dotazu.
  /// </summary>
  [DataContract]
  internal class ArzenalAkce : AKutilAkce {

    private ArzenalCtrl control;
    /// <summary>
    /// Holds the query found under nazevDotazu and is reset to null whenever that name changes.
    /// </summary>
    private Dotaz dotaz;

    [DataMember]
    private string nazev;
    [DataMember]
    private string nazevTabulky;
    [DataMember]
    private string nazevDotazu;

    /// <summary>
    /// The last reported validity, kept so that the Valid change event fires only on a transition.
    /// </summary>
    private bool lastValidate = true;

    public ArzenalAkce(Kutil kutil) : base(kutil) { }

    public override string Nazev {
      get { return nazev; }
      set { nazev = value; NotifyPropertyChanged("Nazev"); }
    }

    public string NazevTabulky {
      get { return nazevTabulky; }
      set { nazevTabulky = value; Validate(); }
    }

    public string NazevDotazu {
      get { return nazevDotazu; }
      // Dropping the cached query makes the Dotaz getter look it up again under the new name.
      set { nazevDotazu = value; dotaz = null; Validate(); }
    }

    /// <summary>
    /// Uložený dotaz z plochy kutila (načte se při prvním čtení)
    /// </summary>
    public Dotaz Dotaz {
      get {
        // Stays null while the name is empty or there is no DAL, and Validate reports that as a
        // missing query.
        if (dotaz == null && !String.IsNullOrEmpty(nazevDotazu) && kutil.DAL != null)
          dotaz = Dotaz.Get(kutil.DAL, kutil.Plocha, nazevDotazu);
        return dotaz;
      }
    }

    public override Control Control {
      get {
        if (control == null) {
          control = new ArzenalCtrl();
          // OnPropertyChanged writes each keystroke into the property, so the setters, and with
          // them Validate, run while the user types.
          control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
          control.TBNazevTabulky.DataBindings.Add("Text", this, "NazevTabulky", true, DataSourceUpdateMode.OnPropertyChanged);
          control.TBdotaz.DataBindings.Add("Text", this, "NazevDotazu", true, DataSourceUpdateMode.OnPropertyChanged);
          control.BTNfind.Click += new EventHandler(BTNfind_Click);
        }
        return control;
      }
    }

    public override Kutil.TypAkce Typ {
      get { return Kutil.TypAkce.ArzenalDotaz; }
    }

    public override System.Drawing.Image Icon {
      get { return Properties.Resources.imgSQL; }
    }

    public override bool Valid {
      get { return Validate(); }
    }

    public override IKutilVysledek Run() {
      if (Valid) {
        // Hodnoty parametrů vyplnil MachineGun před spuštěním.
        Dotaz d = Dotaz;
        string sql = d.SQLdotazExec;
        // The query runs on the main DAL; only the copy into NazevTabulky uses the local one.
        DataTable result = kutil.DAL.Query(sql, d.SQLparametry);
        SQLTableCreator creator = new SQLTableCreator(kutil.DALlocal);
        creator.Copy(NazevTabulky, result);
      }
      // An empty result is returned even when validation failed and nothing ran.
      return new NicVysledek(this);
    }

    public override object Clone(Kutil kutil) {
      // Only the serialized names are copied. The clone builds its own control and looks up the
      // query through the new kutil.
      return new ArzenalAkce(kutil) { nazev = this.nazev, nazevTabulky = this.nazevTabulky, nazevDotazu = this.nazevDotazu };
    }

    public override void FocusNazev() {
      control = (ArzenalCtrl)Control;
      control.TBNazev.Focus();
    }

    void BTNfind_Click(object sender, EventArgs e) {
      if (kutil.DAL == null)
        return;
      List<IDotaz> dotazy = new List<IDotaz>();
      foreach (Dotaz d in Dotaz.GetAll(kutil.DAL, kutil.Plocha))
        dotazy.Add(d);
      using (FormHledejDotaz f = new FormHledejDotaz(dotazy)) {
        if (f.ShowDialog() == DialogResult.OK && f.SelectedDotaz != null) {
          // NazevDotazu raises no PropertyChanged, so the binding would not refresh the text box;
          // the text is therefore set by hand.
          NazevDotazu = f.SelectedDotaz.Nazev;
          control.TBdotaz.Text = NazevDotazu;
        }
      }
    }

    private bool Validate() {
      bool valid = true;
      // Validation writes into the editor, so the control is created here if it does not exist
      // yet.
      control = (ArzenalCtrl)Control;
      // Run calls this from the worker of a later step's RunPreviousActions too. The editor is
      // then validated on the thread that owns it.
      if (control.InvokeRequired)
        return (bool)control.Invoke(new Func<bool>(Validate));
      // Clearing first removes the marks from fields that have since become valid.
      control.errorProvider.Clear();
      if (String.IsNullOrEmpty(Nazev)) {
        valid = false;
        control.errorProvider.SetError(control.TBNazev, "Název musí být vyplněn!");
      }
      if (String.IsNullOrEmpty(NazevTabulky)) {
        valid = false;
        control.errorProvider.SetError(control.TBNazevTabulky, "Název tabulky pro uložení výsledku musí být vyplněn!");
      }
      if (Dotaz == null) {
        valid = false;
        control.errorProvider.SetError(control.LBdotaz, "Dotaz z Arzenálu musí být vybrán!");
      }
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
