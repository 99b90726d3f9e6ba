/*
 * Shows one stored version of a remote file. Setting FileVersionData copies the version's size,
 * server creation date and local modification date into bindable properties, with the dates
 * converted to strings. VersionNumber is not taken from that data and must be set separately.
 */
using selriFen.Infrastructure;
using selriFen.MODEL;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using RalvoRix;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    using JalraNia.FunctionalSubsystems;
    using RalvoRix.Paths;

    internal class VersionEntryVM : BaseViewModel
    {
        private long _versionNumber, _versionSize;
        private string _creationTime, _modificationTime;
        private IRemoteFileVersionData _fileVersionData;

        public long VersionNumber
        {
            get { return _versionNumber; }
            set
            {
                _versionNumber = value;
                OnPropertyChanged("VersionNumber");
            }
        }

        public long VersionSize
        {
            get { return _versionSize; }
            set
            {
                _versionSize = value;
                OnPropertyChanged("VersionSize");
            }
        }

        public string CreationTime
        {
            get { return _creationTime; }
            set
            {
                _creationTime = value;
                OnPropertyChanged("CreationTime");
            }
        }

        public string ModificationTime
        {
            get { return _modificationTime; }
            set
            {
                _modificationTime = value;
                OnPropertyChanged("ModificationTime");
            }
        }

        /// <summary>
        /// Assigning null keeps the previously shown size and dates, and no change notification is
        /// raised for FileVersionData itself.
        /// </summary>
        public IRemoteFileVersionData FileVersionData
        {
            get { return _fileVersionData; }
            set
            {
                _fileVersionData = value;
                if (value != null)
                {
                    VersionSize = value.Size;
                    // ToString formats the dates with the current culture, so the displayed text
                    // follows the user's regional settings.
                    CreationTime = value.ServerCreationDate.ToString();
                    ModificationTime = value.LocalModificationDate.ToString();
                }
            }
        }
    }
}
