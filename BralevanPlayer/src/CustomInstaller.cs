using System;
using System.Configuration.Install;
using System.Reflection;
using System.IO;

namespace Bralevan.Player
{
    [System.ComponentModel.RunInstaller(true)]
    public class CustomInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public CustomInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The copy runs in Commit, only after the installation itself succeeded.
        /// </summary>
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);
            try
            {
                // An empty location makes the copy step skip itself rather than build a relative
                // path.
                string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(assemblyLocation))
                {
                    FileInfo assemblyLocationInfo = new FileInfo(assemblyLocation);
                    string applicationDirectory = assemblyLocationInfo.DirectoryName;
                    if (!string.IsNullOrEmpty(applicationDirectory))
                    {
                        //look for the archive packaged in the installation folder and copy that to the AppData directory
                        string sourceLocation = Path.Combine(applicationDirectory, "Bralevan.zip");
                        // The archive goes into the roaming application data folder of the user
                        // running the installer.
                        string destLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bralevan.zip");
                        // A missing archive is skipped; File.Copy without overwrite throws if the
                        // destination exists, and that error is then swallowed.
                        if (File.Exists(sourceLocation))
                            File.Copy(sourceLocation, destLocation);
                    }
                }
            }
            catch
            {
                //nothing to do
            }
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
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
