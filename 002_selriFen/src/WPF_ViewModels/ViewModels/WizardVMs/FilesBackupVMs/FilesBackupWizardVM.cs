using System;
using System.Collections.Generic;
using System.Threading;
using Language;
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using ServiceClientCommon;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs
{
  /// <summary>
  /// Files backup wizard: local folders, remote folder, schedule, then filters; on finish the
  /// backup tasks are added through RemoteActionsService.
  /// </summary>
  public class FilesBackupWizardVM : WizardVM<FilesBackupWizardObject>
  {
    public string WizardTitle
    {
      get { return Resource.FilesBackupWizardTitle; }
    }

    protected override void InitSteps()
    {
      Steps = new List<WizardStepVM<FilesBackupWizardObject>>() {
        new LocalLocationVM(),
        new RemoteLocationVM(),
        new SchedulesVM(),
        new FiltersVM()
      };
    }

    protected override void OnOpen()
    {
      CommonObject = new FilesBackupWizardObject();
      base.OnOpen();
      CommonObject.ForceVSS = ModelContainer.Resolve<IServiceFacade>().ProfileConfiguration.ForceVSSByDefault;
    }

    protected override void OnFinish()
    {
      var commonObject = CommonObject;
      commonObject.RemoteAction = RemoteContentAction.Backup;
      var remoteActionsService = ModelContainer.Resolve<RemoteActionsService>();
      ThreadPool.QueueUserWorkItem(a =>
      {
        try
        {
          remoteActionsService.DoAction(commonObject, commonObject.Roots, null, false);
        }
        catch (Exception ex)
        {
          Logger.WriteException(ex);
          MessageBoxHelper.ShowWarning(ex.Message);
        }
      });
    }
  }

  /// <summary>
  /// Step that picks the local files and folders (CommonObject.Roots); at least one is needed.
  /// </summary>
  public class LocalLocationVM : WizardStepVM<FilesBackupWizardObject>
  {
    public override string Title
    {
      get { return Resource.SelectFilesToBackup; }
    }

    public string[] Roots
    {
      get { return CommonObject.Roots; }
      set
      {
        CommonObject.Roots = value;
        OnPropertyChanged("Roots");
        Validate();
      }
    }

    protected override void InitValidation()
    {
      AddValidationRule("Roots", () => Roots == null || Roots.Length == 0 ? Resource.SelectFilesToBackup : null);
    }
  }
}
