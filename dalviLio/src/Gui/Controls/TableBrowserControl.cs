using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using FastReport;
using FastReport.Design;
using FastReport.Export.OoXML;
using FastReport.Utils;
using dalviLio.Data;
using dalviLio.General;
using dalviLio.Internal;
using dalviLio.Properties;

namespace dalviLio.Gui.Controls
{
  /// <summary>
  /// TableBrowserControl je komponenta systému dalviLio, která implementuje generickou
  /// funkčnost pro zobrazení dat ve formě tabulky a jejich následné odeslání emailem,
  /// případně uložení do datového souboru (XLS,CSV atd.). Možná je i výsledné hlášení vytisknout
  /// a to s přesnou možností uživatelské konfigurace přes Fastreporty.
  /// </summary>
  public partial class TableBrowserControl : UserControl
  {
    /// <summary>
    /// Inicializace security mechanismu, který zamezuje neautorizovanému použití této komponenty.
    /// </summary>
    public TableBrowserControl()
    {
      // GetCallingAssembly names the assembly whose code calls this constructor. It has to be read
      // here, because inside a helper in this assembly it would report this assembly instead. It
      // runs before InitializeComponent, so a caller that is not on the list gets an
      // InvalidOperationException before any child control exists.
      Security.Test(Assembly.GetCallingAssembly().GetName().Name);
      InitializeComponent();
      ConfigureFR();
      BTNodeslat.Visible = false;
    }

    #region Atributy

    /// <summary>
    /// Data tabuklové komponenty.
    /// </summary>
    private DataTable data;
    /// <summary>
    /// Tisk sestavy založen na FastReports
    /// </summary>
    private EnvironmentSettings es;
    /// <summary>
    /// Button visibility follows this value only through the PrintType setter; the initializer does
    /// not touch the buttons.
    /// </summary>
    private TableBrowser.PrintTypes printType = TableBrowser.PrintTypes.Auto;
    /// <summary>
    /// Slovník sloupců. Key – název sloupce v datovém zdroji;
    /// Value – název sloupce při exportu a tisku.
    /// </summary>
    private readonly Dictionary<String, String> sloupce = new Dictionary<String, String>();

    private EventHandler SestavaChangedEvent;
    private SendMailEventHandler SendMailEvent;

    #endregion

    #region Metody

    /// <summary>
    /// Metody a atributy pro práci s fastreportem.
    /// </summary>
    #region Fastreporty
    /// <summary>
    /// Konfigurace fastreportu
    /// </summary>
    private void ConfigureFR()
    {
      // At construction Popis is still empty, so the preview title is completed only when this is
      // called again before print and repair.
      this.es = FastReportHelper.InitFR("cs");        
      // Saving in the designer stores the layout in Sestava through SaveReport instead of a file.
      this.es.CustomSaveReport += this.SaveReport;
      this.es.CustomSaveDialog += this.CustomSaveDialog;
      this.es.CustomOpenDialog += this.CustomOpenDialog;
      //nastaveni identity okna "Design
      this.es.DesignerSettings.Text = Resources.sestava + " ";
      //nastaveni identity okna "Preview"
      this.es.PreviewSettings.Text = Resources.sestava + " " + this.TSLPopis.Text;
    }

    #endregion Fastreporty

    #endregion

    #region Vlastnosti

    /// <summary>
    /// Popis zobrazovaných dat. Nabývá hodnot názvů číselníků nebo asi symbolické
    /// hodnoty pro jiné datameiky.
    /// </summary>
    public String Popis
    {
      get
      {
        return this.TSLPopis.Text;
      }
      set
      {
        this.TSLPopis.Text = value;
      }
    }

    /// <summary>
    /// Data tabulkové komponenty.
    /// </summary>
    public DataTable Data
    {
      get
      {
        return this.data;
      }
      set
      {
        this.data = value;

        this.grid.BeginInit();
        // Headers are cleared first, so reassigning the same table rebuilds every column from the
        // current Sloupce.
        this.grid.Headers[0].Clear();

        if (this.data != null)
        {
          foreach (DataColumn c in this.data.Columns)
          {
            var col = new Column(c.ColumnName);

            if (this.Sloupce.Count > 0 && this.Sloupce.ContainsKey(c.ColumnName))
            {
              col.Name = this.Sloupce[c.ColumnName];
            }

            col.Filter = DapforHelper.FilterByType(c.DataType);
            ((IFilter)col.Filter).FilterUpdated += this.recomputeRows;

            if (c.DataType == typeof(float) || c.DataType == typeof(double))
            {
              // Floating values show up to five decimals without trailing zeros, e.g. 2.50 as
              // "2.5", 3.0 as "3" and 1.234567 as "1.23457".
              col.Format = new Dapfor.Net.Formats.StringFormat("0.#####");
            }

            this.grid.Headers[0].Add(col);
          }
        }

        this.grid.DataSource = this.data;

        this.grid.EndInit();

        if (this.data != null)
        {
          // nastav šířku sloupců pro větší DataTable je zobrazení mnohem zrychleno pokud
          // zakážu auto zobrazení sloupců
          this.grid.Headers[0].AdjustColumns(true, this.data.Rows.Count > 100);

          this.grid.Headers[0].FilterRemoved -= this.recomputeRows;
          this.grid.Headers[0].FilterRemoved += this.recomputeRows;
        }

        // The counter is refreshed even when Data is null.
        this.recomputeRows(null, null);
      }
    }

    /// <summary>
    /// Slovník sloupců. Key - název sloupce v datovém zdroji; Value - název sloupce
    /// při exportu a tisku.
    /// </summary>
    public Dictionary<String, String> Sloupce
    {
      get
      {
        return this.sloupce;
      }
    }

    /// <summary>
    /// FastReport layout string for Manual printing. When it is empty or null, the user is offered
    /// the designer.
    /// </summary>
    public String Sestava { get; set; }

    /// <summary>
    /// Určuje typ tisku.
    /// Automatický - připraví reportu připraven na Fastreports, neupravitelné.
    /// Manuální - prockrá po sestavě a pokud obsahuje nějakou pak ji na spustí v režimu náhldu,
    /// Když se v sestavě nachází nějaká chyba, program Vás zeptá, zda si nechcete sestavu opravit.
    /// </summary>
    public TableBrowser.PrintTypes PrintType
    {
      get
      {
        return this.printType;
      }
      set
      {
        this.printType = value;
        // Any value other than Auto or Manual hides both print and repair.
        this.BTNTisk.Visible = (value == TableBrowser.PrintTypes.Auto || value == TableBrowser.PrintTypes.Manual);
        this.BTNOprava.Visible = (value == TableBrowser.PrintTypes.Manual);
      }
    }

    /// <summary>
    /// Defaultní mail na, který se budou výsledky odesílat.
    /// </summary>
    public String DefaultMail { get; set; }

    /// <summary>
    /// Flag nastavuje zda se bude zobrazovat ikona odeslat.
    /// </summary>
    public Boolean CanSendMail
    {
      get
      {
        return this.BTNodeslat.Visible;
      }
      set
      {
        this.BTNodeslat.Visible = value;
      }
    }

    /// <summary>
    /// Flag pro skrytí a zobrazení ikony pro zavření okna.
    /// </summary>
    public Boolean CloseButtonVisible
    {
      get
      {
        return this.btnZavri.Visible;
      }
      set
      {
        this.btnZavri.Visible = value;
      }
    }
    #endregion

    #region Delegáti a události

    public event EventHandler SestavaChanged
    {
      add
      {
        this.SestavaChangedEvent += value;
      }
      remove
      {
        this.SestavaChangedEvent -= value;
      }
    }

    /// <summary>
    /// Delegát události nového odeslání mailu.
    /// </summary>
    /// <param name="mail">Emailová zpráva</param>
    public delegate void SendMailEventHandler(MailMessage mail);
    
    /// <summary>
    /// Událost nového odeslání mailu.
    /// </summary>
    public event SendMailEventHandler SendMail
    {
      add
      {
        this.SendMailEvent += value;
      }
      remove
      {
        this.SendMailEvent -= value;
      }
    }
    #endregion

    #region Interní metody

    /// <summary>
    /// Metoda pro kontrolu otevření dialogu načtení.<br/> Pokud je hodnota <code>e.Cancel = true</code> pak se dialog nenačte, v opačném případě ano.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void CustomOpenDialog(Object sender, OpenSaveDialogEventArgs e)
    {
      // Always cancelled, so the designer never opens layouts from disk and works only with
      // Sestava.
      e.Cancel = true;
    }

    /// <summary>
    /// Metoda pro kontrolu otevření dialogu uložení.<br/> Pokud je hodnota <code>e.Cancel = true</code> pak se dialog nenačte, v opačném případě ano.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void CustomSaveDialog(Object sender, OpenSaveDialogEventArgs e)
    {
      e.Cancel = false;
    }

    /// <summary>
    /// Metoda pro uložení sestavy.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void SaveReport(Object sender, OpenSaveReportEventArgs e)
    {
      // The layout stays in memory; keeping it is left to SestavaChanged subscribers, which
      // receive null args.
      this.Sestava = e.Report.SaveToString();
      if (this.SestavaChangedEvent != null)
      {
        this.SestavaChangedEvent(this, null);
      }
    }

    /// <summary>
    /// Metoda pro přepočet zobrazeného počtu řádků při aplikování filtru.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="args">Argumenty události</param>
    private void recomputeRows(Object sender, EventArgs args)
    {
      // Counts the grid's rows, not data.Rows, so the number follows the filters.
      this.TSLPocetVetCislo.Text = this.grid.Rows.Count.ToString();
    }

    /// <summary>
    /// Metoda pro uložení dat do tabulky XLS/XLSX
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void BTNUlozit_Click(Object sender, EventArgs e)
    {
      try
      {
        // Without Popis the dialog keeps its previous name, initially "data.xls".
        if (!String.IsNullOrEmpty(this.Popis))
        {
          this.SFDialog.FileName = this.Popis;
        }
        if (Common.Settings.HasValue("exportDir"))
        {
          this.SFDialog.InitialDirectory = Common.Settings.GetValue("exportDir").ToString();
        }
        if (this.SFDialog.ShowDialog() == DialogResult.OK)
        {
          // The grid data is copied on the UI thread before the worker starts. The worker touches
          // only dt, the file name and Sloupce.
          var dt = DapforHelper.GetGridData(this.grid, true);
          var bw = new BackgroundWorker();
          var pw = new PleaseWait(Resources.message34);

          // jedná se o xlsx
          if (Path.GetExtension(this.SFDialog.FileName).ToLower().Equals(".xlsx"))
          {
            bw.DoWork += (s, args) =>
            {
              try
              {
                Export.ToXLSX(this.SFDialog.FileName, dt);
              }
              catch (Exception ex)
              {
                args.Result = ex;
              }
            };
          }
          else
          {
            // Only the XLS branch reports progress to the wait dialog. The XLSX branch writes
            // without progress.
            pw.ReportProgress = bw;
            bw.DoWork += (s, args) =>
            {
              try
              {              
                Export.ToXLS(this.SFDialog.FileName, dt, this.Sloupce, (status, o) => bw.ReportProgress(status));
              }
              catch (Exception ex)
              {
                args.Result = ex;
              }
            };
          }

          bw.RunWorkerCompleted += (s, args) =>
          {
            pw.Close();
            if (args.Result != null)
            {
              MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
              Common.Settings.SetValue("exportDir", Path.GetDirectoryName(this.SFDialog.FileName));
            }
          };

          // Worker exceptions come back through Result, so a non-null Result means failure. Only
          // on success is the folder remembered in exportDir.
          bw.RunWorkerAsync();
          // RunWorkerAsync must come before ShowDialog, which blocks until the completion handler
          // closes pw. In the other order the worker would never start.
          pw.ShowDialog(this.ParentForm);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Metoda pro tisk sestavy
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void BTNTisk_Click(Object sender, EventArgs e)
    {
      // Rerun before each print so the preview title picks up the current Popis.
      this.ConfigureFR();
      if (this.printType == TableBrowser.PrintTypes.Manual)
      {
        
        Report rep = new Report();
        // Layouts refer to the grid data by the name "Data". The source is enabled explicitly so a
        // layout can use it.
        rep.RegisterData(DapforHelper.GetGridData(this.grid, false), "Data");
        rep.GetDataSource("Data").Enabled = true;
        rep.FileName = this.TSLPopis.Text;
        if (!String.IsNullOrEmpty(this.Sestava))
        {
          try
          {
            // If the stored layout fails to load or show, the user is asked whether to design it.
            // Answering No ends without printing.
            rep.LoadFromString(this.Sestava);
            rep.Show(false);
          }
          catch (Exception)
          {
            if (MessageBox.Show(Resources.message21, Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
              rep.Design(false);
              return;
            }
          }
        }
        else
        {
          if (MessageBox.Show(Resources.message21, Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            rep.Design(false);
            return;
          }
        }
        
      }
      else if(this.printType == TableBrowser.PrintTypes.Auto)
      {
        Report rep = new Report();
        rep.Load(new MemoryStream(Resources.ciselnikReport));
        DataTable dt = DapforHelper.GetGridData(this.grid, false);
        rep.RegisterData(dt, "Data");
        rep.GetDataSource("Data").Enabled = true;
        try
        {
          // If the built-in layout has no Text1, or it is not a TextObject, the exception is
          // swallowed and the report shows without the description.
          TextObject text = (TextObject)rep.FindObject("Text1");
          text.Text = this.TSLPopis.Text;
        }
        catch (Exception)
        {
        }
        rep.Show(false);
      }
    }

    /// <summary>
    /// Metoda pro opravu sestavy
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void BTNOprava_Click(Object sender, EventArgs e)
    {
      this.ConfigureFR();
      Report rep = new Report();
      rep.RegisterData(DapforHelper.GetGridData(this.grid, false), "Data");
      rep.GetDataSource("Data").Enabled = true;
      rep.FileName = this.TSLPopis.Text;
      if (!String.IsNullOrEmpty(this.Sestava))
      {
        try
        {
          rep.LoadFromString(this.Sestava);
          // Unlike printing, this goes straight to the designer. Without a usable layout it asks
          // first, then opens an empty designer with the data registered.
          rep.Design(false);
        }
        catch (Exception)
        {
          if (MessageBox.Show(Resources.message21, Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            rep.Design(false);
          }
        }
      }
      else
      {
        if (MessageBox.Show(Resources.message21, Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
          rep.Design(false);
        }
      }
    }

    /// <summary>
    /// Metoda pro reload dat = updatování dat, které se po načtení již nezměnily.
    /// </summary>
    public void Reload()
    {
      // Reassigning the same table rebuilds the columns and the count.
      this.Data = this.data;
    }

    /// <summary>
    /// Metoda pro odeslání emailové zprávy.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void BTNodeslat_Click(Object sender, EventArgs e)
    {
      try
      {
        var mf = new MailForm(this.DefaultMail);
        // The address entered is kept in DefaultMail, so the next dialog is prefilled with it.
        mf.SaveMail += (email) => this.DefaultMail = email;

        if (mf.ShowDialog() == DialogResult.OK)
        {
          var bw = new BackgroundWorker();
          var pw = new PleaseWait("Probíhá odesílání dat");
          var data = DapforHelper.GetGridData(this.grid, true);
          String path = WinFormsHelper.GetTempFilePath("xls");
          pw.ReportProgress = bw;

          bw.DoWork += (s, args) =>
          {
            MailMessage mail = null;
            try
            {
              // Null is passed instead of Sloupce, unlike the save path.
              Export.ToXLS(path, data, null, (status, o) => bw.ReportProgress(status));
              // The entered address is both sender and recipient.
              mail = new MailMessage(mf.Mail, mf.Mail);
              mail.Subject = "Export dat";
              mail.Body = @"Dobrý den,<br/>vámi požadovaný export naleznete v příloze.<br/><br/>Tým NORVATEC";
              mail.IsBodyHtml = true;
              Attachment attach = new Attachment(path);
              // The attachment name is fixed, whatever the temp file is called.
              attach.Name = "export.xls";
              mail.Attachments.Add(attach);
              // Subscribers run on the worker thread, not the UI thread. With no subscriber
              // nothing is sent, but the temp file is still deleted and no error is shown.
              OnSendMail(mail);
            }
            catch (Exception ex)
            {
              args.Result = ex;
            }
            finally
            {
              // Disposing the message also releases the attachment's open file handle, so this
              // must come before File.Delete.
              if (mail != null)
                mail.Dispose();
              File.Delete(path);
            }
          };

          bw.RunWorkerCompleted += (s, args) =>
          {
            pw.Close();
            if (args.Result != null)
            {
              MessageBox.Show(@"Nastala chyba" + Environment.NewLine + ((Exception)args.Result).Message, @"Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          };

          bw.RunWorkerAsync();
          pw.ShowDialog(this.ParentForm);
        }
        mf.Dispose();
      }
      catch (Exception ex)
      {
        MessageBox.Show(@"Nastala chyba" + Environment.NewLine + ex.Message, @"Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Metoda pro zachycení události odeslání mailu.
    /// </summary>
    /// <param name="mail">Emailová zpráva</param>
    private void OnSendMail(MailMessage mail)
    {
      if (this.SendMailEvent != null)
      {
        this.SendMailEvent(mail);
      }
    }

    /// <summary>
    /// Metoda pro zavření okna.
    /// </summary>
    /// <param name="sender">Odesílatel</param>
    /// <param name="e">Argumenty události</param>
    private void btnZavri_Click(Object sender, EventArgs e)
    {
      try
      {
        // ParentForm is null when the control is not hosted in a form; the exception is swallowed.
        this.ParentForm.Close();
      }
      catch (Exception)
      {
      }

    }
    #endregion
  }

}
