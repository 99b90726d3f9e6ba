/*
 * Holds the choices that the wizard steps share and that the remote action service receives when a
 * wizard finishes; each wizard creates one instance and gives it to every step.
 */
using selriFen.Helpers;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using IBardClient.WPF_Model.Objects;
using JalraNia.FunctionalSubsystems.Crypt;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs
{
  public class FilesBackupWizardObject : IRemoteActionInfo
  {
    public bool ForceVSS { get; set; }

    public bool CompressPackages { get; set; }

    public string ResultSelectedPath { get; set; }

    public string[] Roots { get; set; }

    public FilterVM SelectedFilter { get; set; }

    public ScheduleDescriptorVM SelectedSchedule { get; set; }

    public RemoteContentAction RemoteAction { get; set; }

    public long SelectedFilterId
    {
      // Reads through SelectedFilter, so a filter must be chosen first; the schedule getters
      // likewise need SelectedSchedule.
      get { return SelectedFilter.ProfileId; }
    }

    public long SelectedScheduleId
    {
      get { return SelectedSchedule.ProfileId; }
    }

    public string SelectedScheduleName
    {
      get { return SelectedSchedule.Name; }
    }

    public EncryptionType EncryptionType { get; set; }

    public bool SynchronizeContent { get; set; }
  }
}
