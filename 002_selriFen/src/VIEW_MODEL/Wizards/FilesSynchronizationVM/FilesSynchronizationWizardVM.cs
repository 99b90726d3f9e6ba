/*
 * Runs a three-step wizard that collects source roots, a remote target and filters into one shared
 * FilesBackupWizardObject, then starts a two-way synchronization in the background. The object is
 * created before base.OnOpen, so every step gets the same instance. Values set afterwards, such as
 * ForceVSS, still reach the steps because they hold that reference.
 */
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using Language;
using ServiceClientCommon;
using System;
using System.Collections.Generic;
using System.Threading;
using Utils;

namespace selriFen.VIEW_MODEL.Wizards.FilesSynchronizationVM
{
  public class FilesSynchronizationWizardVM : WizardVM<FilesBackupWizardObject>
  {
    public string WizardTitle
    {
      get
      {
        return Resource.FilesSynchronizationWizardTitle;
      }
    }
    protected override void InitSteps()
    {
      Steps = new List<WizardStepVM<FilesBackupWizardObject>>() { 
        new FilesSynchronizationVM(), 
        new RemoteLocationSynchronizationVM(),
        new FiltersVM() 
      };
    }

    protected override void OnOpen()
    {
      CommonObject = new FilesBackupWizardObject();
      base.OnOpen();
      var facade = ModelContainer.Resolve<IServiceFacade>();

      // Seeds the VSS flag from the profile default each time the wizard opens.
      CommonObject.ForceVSS = facade.ProfileConfiguration.ForceVSSByDefault;
    }

    protected override void OnFinish()
    {
      // The work item uses this local, so it keeps this instance even if the property is
      // reassigned later.
      var commonObject = CommonObject;
      commonObject.RemoteAction = RemoteContentAction.TwoWaySynchronization;
      var remoteActionsService = ModelContainer.Resolve<RemoteActionsService>();
      // The action runs on a thread-pool thread, and the wizard closes right after OnFinish
      // returns. Failures are logged and shown as a warning instead of escaping the pool thread.
      ThreadPool.QueueUserWorkItem(a =>
      {
        try
        {
          remoteActionsService.DoAction(commonObject, commonObject.Roots, null, commonObject.SynchronizeContent);
        }
        catch (Exception ex)
        {
          Logger.WriteException(ex);
          MessageBoxHelper.ShowWarning(ex.Message);
        }
      });
    }
  }
}
