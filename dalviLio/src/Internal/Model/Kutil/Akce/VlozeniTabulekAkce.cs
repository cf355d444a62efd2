/*
 * Kutil step that appends the rows of one local table to another local table through DAL.CopyData.
 * Only the action name and the two table names are serialized. The first read of Control builds
 * the editor in code: three labelled text boxes bound to the properties, plus an ErrorProvider
 * that Validate fills. Validation checks only that the names are filled in, and it raises
 * PropertyChanged("Valid") when the result flips.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil.Vysledky;

namespace dalviLio.Internal.Model.Kutil.Akce {
  /// <summary>
  /// Vložení tabulky do druhé: řádky jedné lokální tabulky se připojí k jiné lokální tabulce
  /// (sloupce se párují podle názvu).
  /// </summary>
  [DataContract]
  internal class VlozeniTabulekAkce : AKutilAkce {

    [DataMember]
    private string nazev;
    [DataMember]
    private string zdrojovaTabulka;
    [DataMember]
    private string cilovaTabulka;

    /// <summary>
    /// Control creates this lazily together with the text boxes and errorProvider, and those fields
    /// are null until then.
    /// </summary>
    private UserControl control;
    private TextBox TBNazev, TBzdroj, TBcil;
    private ErrorProvider errorProvider;
    private bool lastValidate = true;

    public VlozeniTabulekAkce(Kutil kutil) : base(kutil) { }

    public override string Nazev {
      get { return nazev; }
      set { nazev = value; NotifyPropertyChanged("Nazev"); }
    }

    public string ZdrojovaTabulka {
      get { return zdrojovaTabulka; }
      set { zdrojovaTabulka = value; Validate(); }
    }

    public string CilovaTabulka {
      get { return cilovaTabulka; }
      set { cilovaTabulka = value; Validate(); }
    }

    public override Control Control {
      get {
        if (control == null) {
          // The fields are placed 50 pixels apart: labels at y 10, 60 and 110, and boxes 17 pixels
          // below them at 27, 77 and 127.
          control = new UserControl() { Size = new System.Drawing.Size(500, 400) };
          // NeverBlink keeps the error icons steady while Validate sets them again on each edit of
          // a table name.
          errorProvider = new ErrorProvider() { ContainerControl = control, BlinkStyle = ErrorBlinkStyle.NeverBlink };
          TBNazev = PridejPole("Název akce", 10);
          TBzdroj = PridejPole("Vkládaná tabulka", 60);
          TBcil = PridejPole("Cílová tabulka", 110);
          TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
          TBzdroj.DataBindings.Add("Text", this, "ZdrojovaTabulka", true, DataSourceUpdateMode.OnPropertyChanged);
          TBcil.DataBindings.Add("Text", this, "CilovaTabulka", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        return control;
      }
    }

    public override Kutil.TypAkce Typ {
      get { return Kutil.TypAkce.VlozeniTabulkyDoDruhe; }
    }

    public override System.Drawing.Image Icon {
      get { return Properties.Resources.imgMerge; }
    }

    public override bool Valid {
      get { return Validate(); }
    }

    public override IKutilVysledek Run() {
      if (Valid) {
        // The target query's WHERE 1=2 returns no rows, which gives CopyData the target's columns
        // without reading its data. The table names are put in square brackets exactly as entered.
        DAL.CopyData(kutil.DALlocal, "SELECT * FROM [" + ZdrojovaTabulka + "]", kutil.DALlocal, "SELECT * FROM [" + CilovaTabulka + "] WHERE 1=2");
      }
      // An empty result is returned even when validation failed and nothing was copied.
      return new NicVysledek(this);
    }

    public override object Clone(Kutil kutil) {
      // Copies only the serialized names, and the clone builds its own editor.
      return new VlozeniTabulekAkce(kutil) { nazev = this.nazev, zdrojovaTabulka = this.zdrojovaTabulka, cilovaTabulka = this.cilovaTabulka };
    }

    public override void FocusNazev() {
      // The text boxes exist only after Control has run, so Control is called first.
      if (control == null) control = (UserControl)Control;
      TBNazev.Focus();
    }

    /// <summary>
    /// Adds a label at x 4 and, 17 pixels lower at x 6, a 250 by 20 text box. For example, y 60
    /// puts the box at y 77.
    /// </summary>
    private TextBox PridejPole(string popis, int y) {
      control.Controls.Add(new Label() { Text = popis, AutoSize = true, Location = new System.Drawing.Point(4, y) });
      TextBox tb = new TextBox() { Location = new System.Drawing.Point(6, y + 17), Size = new System.Drawing.Size(250, 20) };
      control.Controls.Add(tb);
      return tb;
    }

    private bool Validate() {
      bool valid = true;
      // Validate needs the text boxes and errorProvider, and only Control creates them.
      if (control == null) control = (UserControl)Control;
      // Run calls this from the worker of a later step's RunPreviousActions too. The editor is
      // then validated on the thread that owns it.
      if (control.InvokeRequired)
        return (bool)control.Invoke(new Func<bool>(Validate));
      errorProvider.Clear();
      if (String.IsNullOrEmpty(Nazev)) {
        valid = false;
        errorProvider.SetError(TBNazev, "Název musí být vyplněn!");
      }
      if (String.IsNullOrEmpty(ZdrojovaTabulka)) {
        valid = false;
        errorProvider.SetError(TBzdroj, "Vkládaná tabulka musí být vyplněna!");
      }
      if (String.IsNullOrEmpty(CilovaTabulka)) {
        valid = false;
        errorProvider.SetError(TBcil, "Cílová tabulka musí být vyplněna!");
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
