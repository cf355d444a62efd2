using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace dalviLio.Gui
{
    /// <summary>
    /// Čekací okno se zprávou a ukazatelem průběhu. Zobrazuje se modálně po spuštění práce
    /// na pozadí a zavírá ho volající po jejím dokončení.
    /// </summary>
    public partial class PleaseWait : Form
    {
        /// <summary>
        /// Čekací okno se zadanou zprávou.
        /// </summary>
        /// <param name="message">text zobrazený nad ukazatelem průběhu</param>
        public PleaseWait(string message)
        {
            InitializeComponent();
            LBzprava.Text = message;
        }

        /// <summary>
        /// Styl ukazatele průběhu (Marquee - neurčitý, Blocks - po procentech).
        /// </summary>
        public ProgressBarStyle ProgressStyle
        {
            set { progressBar.Style = value; }
        }

        /// <summary>
        /// Průběh v procentech (0-100).
        /// </summary>
        public int ProgressValue
        {
            set { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); }
        }

        /// <summary>
        /// Text zprávy.
        /// </summary>
        public string Message
        {
            set { LBzprava.Text = value; }
        }

        /// <summary>
        /// Worker, jehož hlášení průběhu okno zobrazuje. Volající hlásí průběh přes
        /// ReportProgress, proto se zde hlášení průběhu zapíná.
        /// </summary>
        public BackgroundWorker ReportProgress
        {
            set
            {
                value.WorkerReportsProgress = true;
                progressBar.Style = ProgressBarStyle.Blocks;
                value.ProgressChanged += (s, args) => ProgressValue = args.ProgressPercentage;
            }
        }
    }
}
