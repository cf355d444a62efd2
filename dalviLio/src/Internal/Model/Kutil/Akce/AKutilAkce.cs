using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Internal.Model.Kutil.Akce {
  /// <summary>
  /// Základ akcí (kroků) kutila. Akce se ukládají DataContractem jako BindingList&lt;AKutilAkce&gt;,
  /// proto jsou zde vyjmenovány všechny typy akcí. Kutil ani ovládací prvek se neukládají.
  /// </summary>
  [DataContract]
  [KnownType(typeof(ArzenalAkce))]
  [KnownType(typeof(SQLmainAkce))]
  [KnownType(typeof(SQLlocalAkce))]
  [KnownType(typeof(ShowTableAkce))]
  [KnownType(typeof(ReportAkce))]
  [KnownType(typeof(KontTabAkce))]
  [KnownType(typeof(VlozeniTabulekAkce))]
  public abstract class AKutilAkce : INotifyPropertyChanged {

    /// <summary>
    /// Kutil, do kterého akce patří
    /// </summary>
    protected Kutil kutil;

    protected AKutilAkce(Kutil kutil) {
      this.kutil = kutil;
    }

    /// <summary>
    /// Pořadí akce v kutilovi (index v seznamu akcí)
    /// </summary>
    public int Poradi {
      get { return kutil.Akce.IndexOf(this); }
    }

    public abstract string Nazev { get; set; }
    public abstract Control Control { get; }
    public abstract Kutil.TypAkce Typ { get; }
    public abstract System.Drawing.Image Icon { get; }
    public abstract bool Valid { get; }
    public abstract IKutilVysledek Run();
    public abstract object Clone(Kutil kutil);
    public abstract void FocusNazev();
    public abstract event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Název akce (text v seznamu akcí kutila)
    /// </summary>
    public override string ToString() {
      return Nazev;
    }
  }
}
