using JalraNia.FunctionalSubsystems.Crypt;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// What is done with the remote folder chosen in the remote content window or a wizard.
    /// </summary>
    public enum RemoteContentAction
    {
        Backup,
        CopyToIBard,
        TwoWaySynchronization,
        AddFolderSelection,
        FolderSelectionOnly,
        // The files-backup tab names the copy action so.
        Copy = CopyToIBard
    }

    /// <summary>
    /// The choices made for a remote action (RemoteActionsService.DoAction): the action, the remote
    /// folder, and the options of the tasks it makes.
    /// </summary>
    public interface IRemoteActionInfo
    {
        RemoteContentAction RemoteAction { get; set; }

        string ResultSelectedPath { get; }

        EncryptionType EncryptionType { get; set; }

        bool CompressPackages { get; set; }

        bool ForceVSS { get; set; }

        long SelectedFilterId { get; }

        long SelectedScheduleId { get; }

        string SelectedScheduleName { get; }
    }
}
