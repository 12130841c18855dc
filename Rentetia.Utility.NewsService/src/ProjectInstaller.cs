using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Rentetia.Utility.NewsService
{
    /// <summary>
    /// RunInstaller(true) makes installation tools pick up this class when the assembly is
    /// installed.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// The service runs as LocalSystem, so no user name or password is set. It is registered to
        /// start automatically with Windows.
        /// </summary>
        private ServiceProcessInstaller newsServiceProcessInstaller;
        private ServiceInstaller newsServiceInstaller;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            newsServiceProcessInstaller = new ServiceProcessInstaller();
            newsServiceInstaller = new ServiceInstaller();

            newsServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            newsServiceProcessInstaller.Password = null;
            newsServiceProcessInstaller.Username = null;

            newsServiceInstaller.Description = "Rentetia News Service";
            newsServiceInstaller.DisplayName = "Rentetia News Service";
            newsServiceInstaller.ServiceName = "Rentetia News Service";
            newsServiceInstaller.StartType = ServiceStartMode.Automatic;


            this.Installers.AddRange(new Installer[] { newsServiceProcessInstaller, newsServiceInstaller });
        }

        #endregion
    }
}
