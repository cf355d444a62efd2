/*
 * Shows a small dialog with an instruction label and one text box. The caller sets Instructions,
 * WindowText and optionally TextInput, shows the form, and reads TextInput after DialogResult.OK.
 * Save sets OK and closes, and Cancel sets Cancel and closes. When AllowEmpty is false, pressing
 * Save with an empty box shows a warning and keeps the dialog open.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace dalviLio.Gui
{
    /// <summary>
    /// Malé okno s textboxem, vrací zadaný text uživatelem.
    /// </summary>
    public partial class TextBoxWindow : Form
    {
        /// <summary>
        /// Malé okno s textboxem, vrací zadaný text uživatelem.
        /// </summary>
        public TextBoxWindow()
        {
            // The calling assembly's name is passed to Internal.Security.Test before any control
            // is created.
            Internal.Security.Test(Assembly.GetCallingAssembly().GetName().Name);

            InitializeComponent();
            Icon = Properties.Resources.norvatec32;
            // Empty input is accepted unless the caller turns AllowEmpty off before showing the
            // dialog.
            AllowEmpty = true;
        }

        public string Instructions
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public string WindowText
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string TextInput
        {
            get { return TB.Text; }
            set { TB.Text = value; }
        }

        public bool AllowEmpty { get; set; }

        private void BTNok_Click(object sender, EventArgs e)
        {
            // Only the empty string is rejected; text made only of spaces has length above zero
            // and passes.
            if (!AllowEmpty && TextInput.Length < 1)
            {
                MessageBox.Show(Properties.Resources.message13, Properties.Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void BTNcancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void TextBoxWindow_Shown(object sender, EventArgs e)
        {
            // Focus goes to the text box once the form is visible, so typing can start at once,
            // and Enter and Esc reach Save and Cancel through AcceptButton and CancelButton.
            TB.Focus();
        }
    }
}
