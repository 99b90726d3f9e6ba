/*
 * Defines the network backup wizard object, which adds a source path and credentials, and a
 * four-step wizard that fills it and starts a backup in the background. OnOpen creates an
 * SmbBackupWizardObject before base.OnOpen hands it to the steps. This is what lets the source
 * step and OnFinish cast CommonObject to that type.
 */
using System;
using System.Collections.Generic;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using Language;
using System.Threading;
using selriFen.Helpers;
using RalvoRix.Paths;
using selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs;
using Utils;

namespace selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs
{
  public class SmbBackupWizardObject : FilesBackupWizardObject
  {
    public IBardLocalPath SourcePath
    {
      get;
      set;
    }
    public bool UseCredentials
    {
      get;
      set;
    }
    public string UserName
    {
      get;
      set;
    }
    public string Password
    {
      get;
      set;
    }
  }

  public class NetworkBackupWizardVM : WizardVM<FilesBackupWizardObject>
  {
    public string WizardTitle
    {
      get
      {
        return Resource.SMB_WizardTitle;
      }
    }
    protected override void InitSteps()
    {
      Steps = new List<WizardStepVM<FilesBackupWizardObject>>() { 
        new SmbBackupLocationStepVM(), 
        new RemoteLocationVM(), 
        new SchedulesVM(),
        new FiltersVM() 
      };
    }

    protected override void OnFinish()
    {
      // The action type is set on the shared object just before it is handed to the service.
      CommonObject.RemoteAction = RemoteContentAction.Backup;
      var remoteActionsService = ModelContainer.Resolve<RemoteActionsService>();
      ThreadPool.QueueUserWorkItem(a =>
      {
        try
        {
          // The cast holds only because OnOpen created the subtype. The source path typed in the
          // first step is passed together with the object, and failures are logged and shown as a
          // warning.
          remoteActionsService.DoAction(CommonObject, ((SmbBackupWizardObject)CommonObject).SourcePath);
        }
        catch (Exception ex)
        {
          Logger.WriteException(ex);
          MessageBoxHelper.ShowWarning(ex.Message);
        }
      });
    }

    protected override void OnOpen()
    {
      CommonObject = new SmbBackupWizardObject();
      base.OnOpen();
    }
  }
}
