/*
 * Installer that install tools find through RunInstaller(true). It registers a service named
 * DrawViewService that runs under the LocalSystem account, so no user name or password is needed.
 * The ServiceName given here must equal the one DrawViewService sets in its InitializeComponent,
 * or the installed entry will not match the running service.
 */
using System.Collections.Generic;

namespace DrawViewService
{
    using System.Configuration.Install;
    using System.ServiceProcess;
    using System.ComponentModel;

    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        /// <summary>
        /// Inside this class, the name DrawViewService refers to this ServiceInstaller field, not
        /// to the service class.
        /// </summary>
        private System.ServiceProcess.ServiceInstaller DrawViewService;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs after the designer container is disposed, so the base Installer cleanup still
            // happens when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.DrawViewService = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // DrawViewService
            // 
            this.DrawViewService.ServiceName = "DrawViewService";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.DrawViewService});

        }

        #endregion
    }

}
