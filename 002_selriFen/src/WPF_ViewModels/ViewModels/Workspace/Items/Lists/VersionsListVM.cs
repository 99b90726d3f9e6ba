/*
 * Builds the version list of a remote file, newest first, numbering each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.RemoteCommunication;
using WpfUtil.Collections;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    internal class VersionsListVM : ModelObservableCollection<VersionEntryVM>
    {
        public VersionsListVM()
        {
        }

        public VersionsListVM(IEnumerable<IRemoteFileVersionData> versions)
        {
            // Numbers start at 1 after sorting by ServerCreationDate descending, so with three
            // versions the newest is 1 and the oldest is 3. Versions with equal dates keep their
            // input order because OrderByDescending is stable.
            Int32 i = 1;
            IOrderedEnumerable<IRemoteFileVersionData> verEnt =
                versions.OrderByDescending(versionData => versionData.ServerCreationDate);
            foreach (IRemoteFileVersionData version in verEnt)
            {
                var versionEntry = new VersionEntryVM();
                versionEntry.FileVersionData = version;
                versionEntry.VersionNumber = i++;
                AddInternal(versionEntry);
            }
        }
    }
}
