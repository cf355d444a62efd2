/*
 * Downloads a fixed list of demo files one at a time into a freshly emptied per-user folder, then
 * extracts any downloaded zip in the background. The constructor fills the queue, sets up the web
 * client and optional proxy, and clears the old folder. Showing the form starts the chain, and
 * each completed download either starts the next one or begins extraction. The fields file, dest
 * and the queue carry state between these asynchronous callbacks. Success sets ToOpen and Photos,
 * while a failure shows a message and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

using dalviLio.General;

namespace dorneTix
{
	public partial class DemodataForm : Form
	{
		/// <summary>
		/// A trailing slash on this address keeps Path.Combine from inserting a backslash before
		/// each file name.
		/// </summary>
		readonly string PATH = System.Configuration.ConfigurationManager.AppSettings["demodataUrl"] ?? "http://download.example/isiman/isilite/Demodata/";

		WebClient client;
		
		/// <summary>
		/// Files still waiting. finished collects the full local paths of completed downloads, and
		/// totalItems is fixed when the form is shown so progress can be scaled.
		/// </summary>
		Queue<string> files = new Queue<string>();
		List<string> finished = new List<string>();
		int totalItems;
		
		/// <summary>
		/// Name of the file currently downloading, read back by the completion handler.
		/// </summary>
		string file;
		string dest;

		public DemodataForm()
		{
			InitializeComponent();

			ToOpen = null;
			Photos = null;

			client = new WebClient();
			client.DownloadProgressChanged += client_DownloadProgressChanged;
			client.DownloadFileCompleted += client_DownloadFileCompleted;
			
			// A proxy is configured only when both address and port are set, and credentials only
			// when a username or password is present.
			if (!(string.IsNullOrEmpty((string)Program.settings.GetValue("proxyAddress", "")) || string.IsNullOrEmpty(Program.settings.GetValue("proxyPort", "").ToString())))
			{
				client.Proxy = new WebProxy((string)Program.settings.GetValue("proxyAddress", ""), (int)Program.settings.GetValue("proxyPort", 0));
				if (((string)Program.settings.GetValue("proxyUsername", "")).Length > 0 || ((string)Program.settings.GetValue("proxyPassword", "")).Length > 0)
					client.Proxy.Credentials = new NetworkCredential((string)Program.settings.GetValue("proxyUsername", ""), (string)Program.settings.GetValue("proxyPassword", ""));
			}

			files.Enqueue("DATASDF.SDF");
			files.Enqueue("isiphotos.zip");

			dest = Path.Combine(WinFormsHelper.GetUserDataDir(), "demodata\\");

			// Any earlier demo data is removed so each run starts empty.
			if (Directory.Exists(dest))
				Directory.Delete(dest, true);
		}

		void DemodataForm_Shown(object sender, EventArgs e)
		{
			totalItems = files.Count;

			if(totalItems > 0)
				DownloadNext();
		}

		public string ToOpen
		{
			get; set;
		}
		public string Photos
		{
			get; set;
		}

		void DownloadNext()
		{
			// Recreated here because the constructor deleted it.
			if (!Directory.Exists(dest))
				Directory.CreateDirectory(dest);
			
			if(files.Count > 0)
			{
				file = files.Dequeue();
				
				client.DownloadFileAsync(new Uri(Path.Combine(PATH,file)), Path.Combine(dest,file));
			}
		}

		void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// Cancellation closes silently, and only a real error shows a message first.
			if(!e.Cancelled && e.Error == null)
			{
				if (file.ToLower().EndsWith(".sdf"))
					ToOpen = Path.Combine(dest, file);
				
				finished.Add(Path.Combine(dest,file));
				
				if(files.Count > 0)
				{
					DownloadNext();
				}
				else
				{
					Downloaded();
				}
				return;
			}
			if(e.Error != null)
			{
				MessageBox.Show(e.Error.Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Close();
		}

		void client_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			// With 2 files and the second one at 40%, done is 1, giving 50*1 + 40/2 = 70.
			int done = totalItems - files.Count - 1;
			SetProgress((100/totalItems) * done + e.ProgressPercentage / totalItems);
		}
		
		void Downloaded()
		{
			// Each zip gets its own worker, and its completion handler finishes the form.
			foreach (string zip in finished)
			{
				if (zip.ToLower().EndsWith(".zip"))
				{
					BackgroundWorker bw = new BackgroundWorker();
					bw.WorkerReportsProgress = true;

					bw.DoWork += (object s, DoWorkEventArgs args) =>
					{
						try
						{
							string dest = Path.Combine(this.dest, "isiphotos");
							// A single trailing separator stops the prefix test from matching a
							// sibling such as isiphotos2.
							string destRoot = Path.GetFullPath(dest).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
							using (Ionic.Zip.ZipFile zipFile = Ionic.Zip.ZipFile.Read(zip))
							{
								int extracts = 0;
								foreach (Ionic.Zip.ZipEntry zipEnt in zipFile)
								{
									if (IsInside(destRoot, dest, zipEnt.FileName))
										zipEnt.Extract(dest, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
									// Skipped entries still count, so progress reaches 100.
									extracts++;
									
									bw.ReportProgress(100 * extracts / zipFile.Count);
								}
							}
						}
						catch(Exception e)
						{
							// The exception is handed to RunWorkerCompleted instead of escaping
							// the worker thread.
							args.Result = e;
						}
					};

					bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
					{
						if (args.Result != null)
						{
							MessageBox.Show(((Exception)args.Result).Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
							Close();
							return;
						}

						Photos = Path.Combine(dest, "isiphotos");
						
						// OK is reported only when the downloaded database file actually exists.
						if (File.Exists(ToOpen))
							DialogResult = DialogResult.OK;
						
						Dispose();
					};

					bw.ProgressChanged += (object s, ProgressChangedEventArgs args) =>
					{
						SetProgress(args.ProgressPercentage);
					};

					// The bar stays marquee until the first progress report switches it to blocks.
					progressBar1.Style = ProgressBarStyle.Marquee;
					label1.Text = Properties.Resources.extracting;
					bw.RunWorkerAsync();
				}
			}
		}
		
		/// <summary>
		/// Resolves the entry against baseDir, normalizing any ".." parts, and accepts it only when
		/// the result still begins with root. Empty names are rejected.
		/// </summary>
		static bool IsInside(string root, string baseDir, string entryName)
		{
			if (string.IsNullOrEmpty(entryName))
				return false;
			string target = Path.GetFullPath(Path.Combine(baseDir, entryName.Replace('/', Path.DirectorySeparatorChar)));
			return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		void SetProgress(int value)
		{
			progressBar1.Style = ProgressBarStyle.Blocks;
			// The value must lie within 0–100, or ProgressBar throws.
			progressBar1.Value = value;
		}

		#region Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemodataForm));
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// progressBar1
			// 
			this.progressBar1.ForeColor = System.Drawing.Color.Red;
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.MarqueeAnimationSpeed = 50;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.progressBar1);
			this.panel1.Controls.Add(this.label1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// DemodataForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(1)))));
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DemodataForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Shown += new System.EventHandler(this.DemodataForm_Shown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Stays null unless the designer adds components, which is why Dispose checks it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Panel panel1;
		#endregion
	}
}
