using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;
namespace ElriDor
{
  [RunInstaller(true)]
  public partial class ProjectInstaller : Installer
  {
    private IContainer components = null;
    private ServiceProcessInstaller ElriDorInstaller;
    private ServiceInstaller serviceInstaller1;

    public ProjectInstaller()
    {
      InitializeComponent();
    }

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
        ElriDorInstaller = new ServiceProcessInstaller();
        serviceInstaller1 = new ServiceInstaller();
        // 
        // ElriDorInstaller
        // 
        ElriDorInstaller.Account = ServiceAccount.LocalSystem;
        ElriDorInstaller.Password = null;
        ElriDorInstaller.Username = null;
        // 
        // serviceInstaller1
        // 
        serviceInstaller1.Description = "IB24Service";
        serviceInstaller1.DisplayName = "GalraRix";
        serviceInstaller1.ServiceName = "IB24Service";
        // 
        // ProjectInstaller
        // 
        Installers.AddRange(new Installer[] {
            ElriDorInstaller,
            serviceInstaller1});

    }

    #endregion
  }
}
