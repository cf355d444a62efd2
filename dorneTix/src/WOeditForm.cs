using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using dalviLio.Data;

namespace dorneTix
{
    /// <summary>
    /// Creates a work order or edits one. The form saves the T_WO_PRIKAZ row itself when OK is
    /// pressed; the work-order manager only reloads afterwards. An order that was locked when it was
    /// printed keeps its number, date, contractor and account; only the invoice fields stay editable.
    /// </summary>
    public partial class WOeditForm : Form
    {
        private DAL dal;
        private long woid;
        private bool isNew;

        public WOeditForm()
        {
            this.dal = new DAL(DbHandler.ConnString);
            InitializeComponent();
            LoadContractors();

            this.isNew = true;
            // A new order takes the next free id; an empty table starts at 1.
            this.woid = Math.Max(this.dal.Max("T_WO_PRIKAZ", "WO_ID"), 0) + 1;
            this.woNumberTB.Text = this.woid.ToString();
            this.dateDTP.Value = DateTime.Today;
            this.invoiceDateDTP.Checked = false;
        }

        public WOeditForm(long woid, bool locked)
        {
            this.dal = new DAL(DbHandler.ConnString);
            InitializeComponent();
            LoadContractors();

            this.isNew = false;
            this.woid = woid;

            DataTable wo = this.dal.Query("SELECT * FROM T_WO_PRIKAZ WHERE WO_ID={0}", new Parameters("WO_ID", woid));
            if (wo.Rows.Count == 1)
            {
                DataRow r = wo.Rows[0];
                this.woNumberTB.Text = r["WORKSORDERNO"].ToString();
                if (r["DATE"] != DBNull.Value) this.dateDTP.Value = (DateTime)r["DATE"];
                this.contractorCB.Text = r["CONTRACTOR"].ToString();
                this.accountTB.Text = r["ACCOUNT"].ToString();
                this.invoiceNrTB.Text = r["INVOICE_NUMBER"].ToString();
                this.invoiceAmountTB.Text = r["INVOICED_AMOUNT"] == DBNull.Value ? "" : Convert.ToDouble(r["INVOICED_AMOUNT"]).ToString(CultureInfo.CurrentCulture);
                this.invoiceDateDTP.Checked = r["INVOICE_DATE"] != DBNull.Value;
                if (r["INVOICE_DATE"] != DBNull.Value) this.invoiceDateDTP.Value = (DateTime)r["INVOICE_DATE"];
            }

            // The printed order must not change; invoicing goes on after printing.
            this.woNumberTB.ReadOnly = locked;
            this.dateDTP.Enabled = !locked;
            this.contractorCB.Enabled = !locked;
            this.accountTB.ReadOnly = locked;
        }

        private void LoadContractors()
        {
            foreach (DataRow r in this.dal.Query("SELECT NAME FROM C_CONTRACT ORDER BY NAME").Rows)
            {
                if (r["NAME"] != DBNull.Value) this.contractorCB.Items.Add(r["NAME"].ToString());
            }
        }

        private void okBTN_Click(object sender, EventArgs e)
        {
            object amount = DBNull.Value;
            if (this.invoiceAmountTB.Text.Trim().Length > 0)
            {
                double d;
                if (!double.TryParse(this.invoiceAmountTB.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                {
                    this.invoiceAmountTB.Focus();
                    return;
                }
                amount = d;
            }

            // Placeholders follow the order in which the parameters are added.
            var param = new Parameters("WO_ID", this.woid);
            param.Add("WORKSORDERNO", this.woNumberTB.Text);
            param.Add("DATE", this.dateDTP.Value.Date);
            param.Add("CONTRACTOR", this.contractorCB.Text);
            param.Add("ACCOUNT", this.accountTB.Text);
            param.Add("INVOICE_NUMBER", this.invoiceNrTB.Text);
            param.Add("INVOICED_AMOUNT", amount);
            param.Add("INVOICE_DATE", this.invoiceDateDTP.Checked ? (object)this.invoiceDateDTP.Value.Date : DBNull.Value);

            if (this.isNew)
                this.dal.QueryNoResult("INSERT INTO T_WO_PRIKAZ (WO_ID, WORKSORDERNO, [DATE], CONTRACTOR, ACCOUNT, INVOICE_NUMBER, INVOICED_AMOUNT, INVOICE_DATE) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})", param);
            else
                this.dal.QueryNoResult("UPDATE T_WO_PRIKAZ SET WORKSORDERNO={1}, [DATE]={2}, CONTRACTOR={3}, ACCOUNT={4}, INVOICE_NUMBER={5}, INVOICED_AMOUNT={6}, INVOICE_DATE={7} WHERE WO_ID={0}", param);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
