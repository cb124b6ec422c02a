using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Transactions;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace DORDELIO
{
	/// <summary>
	/// Lets installer tooling find and run this class.
	/// </summary>
	[RunInstaller(true)]
	public class VALBEVEXInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}          

		private void InitializeComponent() {
			this.components= new System.ComponentModel.Container();
		}    

		public VALBEVEXInstaller() : base() {
            InitializeComponent();
            this.Committing += new System.Configuration.Install.InstallEventHandler(this.ALADINInstallerClass_Committing);
            this.Committed += new System.Configuration.Install.InstallEventHandler(this.ALADINInstallerClass_Committed);
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.ALADINInstallerClass_Install);
			this.BeforeRollback += new System.Configuration.Install.InstallEventHandler(this.ALADINInstallerClass_RollBack);
            this.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.ALADINInstallerClass_Uninstall);
		}

		private void ALADINInstallerClass_Committing(object sender, System.Configuration.Install.InstallEventArgs e)
        {
		}

		private void ALADINInstallerClass_Committed(object sender, System.Configuration.Install.InstallEventArgs e)
        {
		}

        private void ALADINInstallerClass_Install(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            //Installierungsordner
			try
			{
	            // Both values come from the installer context parameters, and an absent key gives
	            // null. A null source makes Path.Combine throw, which leads to the dialog below.
	            string TargetDirectory = Context.Parameters["target"];
                string SourcePath = Context.Parameters["source"];

                try
                {
                    SourcePath = Path.Combine(SourcePath, "resourceVALBEVEX.vdt");
                    FastZip fastZip = new FastZip();
                    // An empty file filter extracts every entry. The archive is opened as a zip
                    // even though its extension is .vdt.
                    fastZip.ExtractZip(SourcePath, TargetDirectory, "");
                }
                catch (Exception copyException)
                {
                    // Errors are shown here and then swallowed, and the outer catch swallows the
                    // rest. A missing or broken archive therefore never aborts or rolls back the
                    // installation.
                    MessageBox.Show("File-Copy-Error:" + Environment.NewLine + copyException.Message, "File-Copy-Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

			}
			catch{}
		}

		private void ALADINInstallerClass_RollBack(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            string TargetDirectory = Context.Parameters["target"];
            DeleteResources(TargetDirectory);
		}

		private void ALADINInstallerClass_Uninstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
            string TargetDirectory = Context.Parameters["target"];
            DeleteResources(TargetDirectory);
		}

        #region Files With Directories
        /// <summary>
        /// Removes the target folder with the files and subfolders that the install put there.
        /// A folder that is not there, e.g. after a File-Copy-Error, leaves nothing to remove.
        /// </summary>
        private void DeleteResources(string folder)
        {
            try
            {
                Directory.Delete(folder, true);
            }
            catch (DirectoryNotFoundException)
            {
            }
        }
        #endregion
    }
}
