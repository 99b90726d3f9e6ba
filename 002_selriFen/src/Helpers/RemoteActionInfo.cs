/*
 * Carries the options chosen for a remote content action: the action, result path, encryption
 * type, compression and VSS flags, and the selected filter and schedule. The constructor sets
 * every property.
 */
using JalraNia.FunctionalSubsystems.Crypt;
using selriFen.WPF_ViewModels.ViewModels;


namespace selriFen.Helpers
{
    public class RemoteActionInfo : IRemoteActionInfo
    {
        public RemoteActionInfo(RemoteContentAction remoteAction, string selectedPath, EncryptionType encryptionType,
            bool compressPackages, bool forceVSS, long selectedFilterId, long selectedScheduleId, string selectedScheduleName)
        {
            RemoteAction = remoteAction;
            ResultSelectedPath = selectedPath;
            EncryptionType = encryptionType;
            CompressPackages = compressPackages;
            SelectedFilterId = selectedFilterId;
            SelectedScheduleId = selectedScheduleId;
            SelectedScheduleName = selectedScheduleName;
            ForceVSS = forceVSS;
        }

        public RemoteContentAction RemoteAction { get; set; }

        /// <summary>
        /// The path, the filter id and the schedule id and name have private setters, so they keep
        /// their constructed values; the other four properties can be changed by any holder.
        /// </summary>
        public string ResultSelectedPath { get; private set; }

        public EncryptionType EncryptionType { get; set; }

        public bool CompressPackages { get; set; }

        public long SelectedFilterId { get; private set; }

        public long SelectedScheduleId { get; private set; }

        public string SelectedScheduleName { get; private set; }

        public bool ForceVSS { get; set; }
    }
}
