/*
 * Shows the photos of one tree one at a time, with buttons to step between them, print the current
 * image or open the file in another program. Load queries the T_STROM_FOTKA rows for the tree and,
 * when a photo directory is configured, adds files there whose names begin with the arbo tag. It
 * then starts at the first photo whose file exists. ShowCurrent looks for the file in the photo
 * directory first and then at its stored path. OpenPath decodes the file and rotates it by its
 * EXIF orientation, or shows a link when decoding fails. The image on screen is disposed whenever
 * another is shown and when the form is disposed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Data;
using System.Drawing.Printing;

namespace dorneTix
{
    public partial class PhotoBrowser : Form
    {
        /// <summary>
        /// This is the EXIF orientation tag id, used to look up the property item in a decoded
        /// image.
        /// </summary>
        public const int OrientationId = 0x0112;
        DataSet photos;
        /// <summary>
        /// Zero-based position of the shown photo among the rows of photos.Tables[0].
        /// </summary>
        int index;
        public PhotoBrowser()
        {
            InitializeComponent();
        }

        public void Load(string stromId, string arboTag)
        {
            string idValue = stromId ?? "";
            long numericId;
            // A numeric id goes into the SQL bare; any other id is quoted with its single quotes
            // doubled. For example, "12" gives STROM_ID=12 and "A'1" gives STROM_ID='A''1'. A null
            // id becomes "", which is not numeric and so gives ''.
            if (!long.TryParse(idValue, out numericId)) idValue = "'" + idValue.Replace("'", "''") + "'";
            photos = DbHandler.RunQuery("SELECT * FROM T_STROM_FOTKA WHERE STROM_ID="+idValue);
            if (Program.photoDir != null) photos=checkPhotoDir(photos, arboTag);
            index = getStartingIndex();
            ShowCurrent();
        }

        /// <summary>
        /// Disables both arrows and disposes the previous image before anything else. An empty set
        /// shows "0/0" and message10, and returns with both buttons disabled.
        /// </summary>
        void ShowCurrent()
        {
            buttonL.Enabled = false;
            buttonR.Enabled = false;
            descriptionLabel.Text = null;
            if (pictureBox1.Image != null)
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
            }
            if (photos.Tables[0].Rows.Count==0)
            {
                photoCountLabel.Text = "0/0";
                statusLabel.Text = Properties.Resources.message10;
                return;
            }
            if (index>0) buttonL.Enabled=true;
            // With 3 rows and index 0, only the right button is enabled and the label reads "1/3".
            if (index<photos.Tables[0].Rows.Count-1) buttonR.Enabled=true;
            photoCountLabel.Text = (index+1) + "/" + photos.Tables[0].Rows.Count;
            descriptionLabel.Text = photos.Tables[0].Rows[index]["POPIS"].ToString();
            statusLabel.Text = null;
            string absPath1 = photos.Tables[0].Rows[index]["ZDROJ"].ToString();
            string absPath2 = null;
            string fn=Program.ExtractFilename(absPath1);
            // The copy in the photo directory with the same file name takes precedence over the
            // stored ZDROJ path.
            if (Program.photoDir != null) absPath2 = Program.photoDir + "\\" + fn;
            if (absPath2 != null && File.Exists(absPath2))
            {
                OpenPath(absPath2);
            }
            else if (File.Exists(absPath1))
            {
                OpenPath(absPath1);
            }
            else
            {
                // When neither file exists, the status lists every path tried, printing is
                // disabled, and both the picture and the link are hidden.
                statusLabel.Text = Properties.Resources.message11 + " " + absPath1;
                if (absPath2 != null) statusLabel.Text += ", " + absPath2;
                button1.Enabled = false;
                pictureBox1.Visible = false;
                LLOpenExternal.Visible = false;
            }
        }

        /// <summary>
        /// On failure, the path is kept in the link's Tag for LLOpenExternal_LinkClicked. On
        /// success, the picture is shown and printing is enabled. In both cases the status shows
        /// the path.
        /// </summary>
        private void OpenPath(string path)
        {
            Image img = null;
            try
            {
                // Any load or rotation failure is swallowed. The file is then offered through the
                // link to open in an external program.
                // Read through the managed file layer, which maps the backslash paths on Mono.
                img = AutoOrientImage(Image.FromStream(new MemoryStream(File.ReadAllBytes(path))));
            }
            catch (Exception)
            {

            }
            if (img == null)
            {
                button1.Enabled = false;
                pictureBox1.Visible = false;
                LLOpenExternal.Visible = true;
                LLOpenExternal.Text = string.Format(Properties.Resources.openExternal, path);
                LLOpenExternal.Tag = path;
            }
            else
            {
            LLOpenExternal.Visible = false;
                pictureBox1.Visible = true;
                pictureBox1.Image = img;
                button1.Enabled = true;
            }
            statusLabel.Text = path;
        }

        /// <summary>
        /// Adds a row for each file in the photo directory named arboTag + "-*" whose extracted
        /// file name is not already in ZDROJ. For example, with tag "T5", "T5-1.jpg" is added
        /// unless some row's ZDROJ yields that same name. Only ZDROJ is set on the new rows, so
        /// their POPIS is empty. The DataSet passed in is changed and returned.
        /// </summary>
        private DataSet checkPhotoDir(DataSet data, string arboTag)
        {
            string[] fns=Directory.GetFiles(Program.photoDir, arboTag+"-*");
            foreach (string fn in fns)
            {
                if (!isInSet(data.Tables[0].Rows, "ZDROJ", Program.ExtractFilename(fn)))
                {
                    DataRow dr=data.Tables[0].NewRow();
                    dr["ZDROJ"] = fn;
                    data.Tables[0].Rows.Add(dr);
                }
            }
            return data;
        }

        /// <summary>
        /// A linear scan with case-sensitive Equals on each row's extracted file name.
        /// </summary>
        private bool isInSet(DataRowCollection rows, string columnName, string search)
        {
            foreach (DataRow dr in rows)
            {
                if (Program.ExtractFilename(dr[columnName].ToString()).Equals(search)) return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same two-path lookup as ShowCurrent. When no file exists, it returns 0, and
        /// ShowCurrent then reports the missing paths.
        /// </summary>
        int getStartingIndex()
        {
            for (int i = 0; i < photos.Tables[0].Rows.Count; i++)
            {
                string absPath1 = photos.Tables[0].Rows[i]["ZDROJ"].ToString();
                string absPath2 = null;
                string fn = Program.ExtractFilename(absPath1);
                if (Program.photoDir != null) absPath2 = Program.photoDir + "\\" + fn;
                if (absPath2 != null && File.Exists(absPath2))
                {
                    return i;
                }
                if (File.Exists(absPath1))
                {
                    return i;
                }
            }
            return 0;
        }

        static RotateFlipType ImageOrientation(Image img)
        {
            int indexId = Array.IndexOf(img.PropertyIdList, OrientationId);
            // Images without the orientation property are left unchanged.
            if (indexId < 0) return RotateFlipType.RotateNoneFlipNone;
            var item = img.GetPropertyItem(OrientationId);
            // Only the first byte of the value is read. Values 1 to 8 map to the matching rotate
            // and flip, and any other value means no change.
            switch (item.Value[0])
            {
                case 1:
                    return RotateFlipType.RotateNoneFlipNone;
                case 2:
                    return RotateFlipType.RotateNoneFlipX;
                case 3:
                    return RotateFlipType.Rotate180FlipNone;
                case 4:
                    return RotateFlipType.Rotate180FlipX;
                case 5:
                    return RotateFlipType.Rotate90FlipX;
                case 6:
                    return RotateFlipType.Rotate90FlipNone;
                case 7:
                    return RotateFlipType.Rotate270FlipX;
                case 8:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    return RotateFlipType.RotateNoneFlipNone;
            }
        }

        /// <summary>
        /// Rotates the given image in place and returns the same instance.
        /// </summary>
        static Image AutoOrientImage(Image img)
        {
            RotateFlipType fr = ImageOrientation(img);
            img.RotateFlip(fr);
            return img;
        }

        private void PhotoBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the program's static reference to this browser before the form disposes
            // itself.
            Program.photoBrowser = null;
            Dispose();
        }

        private void buttonL_Click(object sender, EventArgs e)
        {
            if (index>0)
            {
                index--;
                ShowCurrent();
            }
        }

        private void buttonR_Click(object sender, EventArgs e)
        {
            if (index < photos.Tables[0].Rows.Count-1)
            {
                index++;
                ShowCurrent();
            }
        }

        /// <summary>
        /// Prints only when an image is loaded. A wider-than-tall image sets the page to landscape,
        /// and the selection and page-range options are turned off.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                PrintDialog pd = new PrintDialog();
                PrintDocument doc = new PrintDocument();
                doc.DocumentName = "iSiLite photo";
                doc.PrintPage += doc_PrintPage;
                if (pictureBox1.Image.Width>pictureBox1.Image.Height)
                {
                    doc.DefaultPageSettings.Landscape = true;
                }
                pd.Document = doc;
                pd.AllowSelection = false;
                pd.AllowSomePages = false;
                if (pd.ShowDialog() == DialogResult.OK)
                    doc.Print();
            }
        }

        private void doc_PrintPage(object o, PrintPageEventArgs e)
        {
            // The image is drawn at the top-left corner of the page margins, scaled to the margin
            // size; the scaled copy is released once drawn.
            using (Image scaled = Program.ScaleImage(pictureBox1.Image, e.MarginBounds.Size))
                e.Graphics.DrawImage(scaled, e.MarginBounds.Location);
        }

        private void LLOpenExternal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The stored path is handed to Process.Start, and the form is minimized once it
                // starts. Any failure is ignored.
                System.Diagnostics.Process.Start(LLOpenExternal.Tag.ToString());
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The shown image is disposed whatever the value of disposing.
            if (pictureBox1.Image != null) pictureBox1.Image.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
