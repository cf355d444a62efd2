using System;
using System.IO;
using System.Configuration.Install;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;

namespace InstallCustomAction
{
	
	[System.ComponentModel.RunInstaller(true)]
	public class CustomInstaller : System.Configuration.Install.Installer
	{
		const string filePref = "file:\\";
		private string appPath;
		private Exception startError;
		private System.ComponentModel.IContainer components;

		public CustomInstaller()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Execute admin tool in the custom install action
		/// </summary>
		public override void  Commit(System.Collections.IDictionary savedState)
		{
			base.Commit(savedState);
            // The App Paths default value holds the full path of ceappmgr.exe; a missing key means
            // no sync software is installed.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\microsoft\windows\currentversion\app paths\ceappmgr.exe");
			if (key != null)
			{
				object value = key.GetValue(null);
				appPath = value != null ? value.ToString() : null;
				key.Close();
				// If the key has no default value, nothing is installed and no error is raised.
				if (appPath != null)
				{
					// We will wait to finish because we should like to have the prereqs installed before installing the admin app
					AutoResetEvent ev = new AutoResetEvent(false);
					string[] strIniFiles = { "NETCFv35.ini", "SQL.ini", "iSiMobile.ini" };
					CustomInstaller.InstallParams p = new CustomInstaller.InstallParams(ev, strIniFiles);
					System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(RunInstallerTask), p);
					// Blocks Commit until the worker signals that the app manager has exited, so
					// setup does not finish while the packages are still being installed.
					ev.WaitOne();
					// A failed start of the app manager ends the commit with that error.
					if (startError != null)
					{
						throw new InstallException("The installation cannot be continued because the application manager could not be started.", startError);
					}
				}
			}
			else
			{
				// Windows with a major version above 5 needs Windows Mobile Device Center; older
				// Windows needs ActiveSync.
				if (Environment.OSVersion.Version.Major>5)
				{
					System.Diagnostics.Process.Start("http://www.microsoft.com/download/en/details.aspx?id=14");
					throw new InstallException("The installation cannot be continued due to missing Microsoft Windows Mobile Device Center. Your browser should open the download page now.");
				}
				else
				{
					System.Diagnostics.Process.Start("http://www.microsoft.com/download/en/details.aspx?id=15");
					throw new InstallException("The installation cannot be continued due to missing Microsoft Active Sync. Your browser should open the download page now.");
				}
			}
		}

		private void RunInstallerTask(object iparam)
		{
			const int TIMEOUT = 1000;
			InstallParams p = iparam as InstallParams;
			AutoResetEvent ev = p.Reset;
			string strPath = "";
			string strDir = System.IO.Path.Combine(Context.Parameters["targetdir"], "iSiMobile");
			// Collapses doubled backslashes, e.g. "C:\App\\iSiMobile" becomes "C:\App\iSiMobile".
			strDir = strDir.Replace("\\\\", "\\");
			for (int i = 0; i < p.IniFiles.Length; i++)
			{
				string fp = System.IO.Path.Combine(strDir, p.IniFiles[i]);
				// Drops a leading "file:\" so the app manager gets a plain path.
				if (fp.StartsWith(filePref))
				{
					fp = fp.Substring(filePref.Length);
				}
				// Quotes each path so folders with spaces stay one argument; the paths are
				// separated by spaces.
				strPath += "\"" + fp + "\" ";
			}

			Process installerProc = new Process();
			installerProc.StartInfo.FileName = appPath;
			installerProc.StartInfo.Arguments = strPath;
			try
			{
				installerProc.Start();
				while (!installerProc.HasExited)
				{
					Thread.Sleep(TIMEOUT);
				}
			}
			catch (Exception e)
			{
				// Handed to Commit, so the event is still set and Commit does not wait for ever.
				startError = e;
			}
			ev.Set();
		}
	
		public class InstallParams
		{
			private readonly AutoResetEvent reset;
			private string[] strIniFiles;
	

			public InstallParams(AutoResetEvent ev, string[] ini_files)
			{
				if (ev == null)
				{
					throw new Exception("Null reset event");
				}
				reset = ev;
				this.strIniFiles = ini_files;
			}

			public AutoResetEvent Reset
			{
				get { return reset; }
			}

			public string[] IniFiles
			{
				get{return strIniFiles;}
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
