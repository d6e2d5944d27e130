/*
 * Registers the ElviZa Windows service when installutil runs this assembly. The constructor calls
 * InitializeComponent, which sets up a LocalSystem process installer and a service installer with
 * the name, automatic start and dependencies, then adds both to Installers.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;


namespace Agilent.TMFramework.Connectivity
{
	///	<summary>
    /// Installer class for using installutil.exe on the compiled binary 'ElviZa.exe'
	/// </summary>
	/// <remarks>
	/// It turns out that installutil.exe needs this marked as a RunInstaller, and specific to the binary 'ElviZa.exe'
	/// </remarks>
    [RunInstaller(true)]
    public class AgilentIOLibrariesServcieInstaller : Installer
    {
		private System.ComponentModel.IContainer components = null;
        private ServiceProcessInstaller ElviZaProcessInstaller;
        private ServiceInstaller ElviZaInstaller;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The service installer gets its run account from the process installer in the same
        /// Installers collection, so both must be added.
        /// </summary>
        private void InitializeComponent()
        {
            this.ElviZaProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.ElviZaInstaller = new System.ServiceProcess.ServiceInstaller();

			this.ElviZaProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.ElviZaProcessInstaller.Password = null;
            this.ElviZaProcessInstaller.Username = null;

            this.ElviZaInstaller.Description = "Provides system level services needed by the Agilent IO Libraries ";
			this.ElviZaInstaller.DisplayName = "Agilent IO Libraries Service";
            this.ElviZaInstaller.ServiceName = "ElviZa";
            this.ElviZaInstaller.ServicesDependedOn = new string[] {"seclogon", "eventlog", "rpcss"};
			this.ElviZaInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;

            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.ElviZaProcessInstaller,
            this.ElviZaInstaller});
        }

		public AgilentIOLibrariesServcieInstaller()
        {
            InitializeComponent();
        }
    }
}
