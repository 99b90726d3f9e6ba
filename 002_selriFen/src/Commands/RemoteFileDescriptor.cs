using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace selriFen.Commands
{
    /// <summary>
    /// The state of one remote element that the commands decide on, read once from the service.
    /// </summary>
    public class RemoteFileDescriptor
    {
        public RemoteFileDescriptor(IUserQueriesFacade userQueriesFacade, IBardVisualRemotePath path)
        {
            Path = path;
            using (var handle = userQueriesFacade.ObtainFileSystemHandle(path))
            {
                IFileSystemElement element = handle.GetElement();
                var directory = element as IDirectory;
                IsFolder = directory != null;
                IsVirtualFolder = IsFolder && element.IsVirtualElement;
                IsSpecialFolder = IsFolder && directory.IsSpecialType;
                IsSpecial = element.FileType != SpecialFileType.NotApplicable;
                IsWritable = element.HasWritePrivilege;
                IsSynchronized = element.IsSynchronized;
                IsVersioned = element.IsVersioned;
            }
            using (var root = userQueriesFacade.GetUserRootHandle())
            {
                IsUserRoot = root.GetRemotePath().Equals(path);
            }
            IsSynchronizationRoot = userQueriesFacade.IsSynchronizationRoot(path);
            TwoWayStatus twoWay = userQueriesFacade.GetTwoWayStatus(path);
            IsTwoWayOrDescendant = twoWay == TwoWayStatus.TwoWayRoot || twoWay == TwoWayStatus.TwoWayDescendant;
        }

        public IBardVisualRemotePath Path { get; private set; }
        public bool IsFolder { get; private set; }
        public bool IsVirtualFolder { get; private set; }
        public bool IsSpecialFolder { get; private set; }
        public bool IsSpecial { get; private set; }
        public bool IsWritable { get; private set; }
        public bool IsSynchronized { get; private set; }
        public bool IsSynchronizationRoot { get; private set; }
        public bool IsVersioned { get; private set; }
        public bool IsUserRoot { get; private set; }
        public bool IsTwoWayOrDescendant { get; private set; }

        /// <summary>
        /// Virtual folders (the sharing lists and their users) hold nothing to download.
        /// </summary>
        public bool CanBeDownloaded
        {
            get { return !IsVirtualFolder; }
        }
    }

    /// <summary>
    /// The descriptors of the elements a command is asked about, the one clicked among them, and
    /// what all of them have in common.
    /// </summary>
    public class RemoteFileGroupDescriptor
    {
        public RemoteFileGroupDescriptor(RemoteFileDescriptor parentDesc, IEnumerable<RemoteFileDescriptor> itemsDesc, RemoteFileDescriptor clickedItemDesc)
        {
            ParentDesc = parentDesc;
            ItemsDesc = itemsDesc.ToList();
            ClickedItemDesc = clickedItemDesc;
            AllItemsDesc = new CommonDescriptor(ItemsDesc);
        }

        public RemoteFileDescriptor ParentDesc { get; private set; }
        public IList<RemoteFileDescriptor> ItemsDesc { get; private set; }
        public RemoteFileDescriptor ClickedItemDesc { get; private set; }
        public CommonDescriptor AllItemsDesc { get; private set; }

        public int Count
        {
            get { return ItemsDesc.Count; }
        }

        /// <summary>
        /// Each value is the items' common value, or null when they differ (or there are none).
        /// </summary>
        public class CommonDescriptor
        {
            public CommonDescriptor(IList<RemoteFileDescriptor> items)
            {
                IsUserRoot = Common(items, d => d.IsUserRoot);
                IsSpecial = Common(items, d => d.IsSpecial);
                IsSynchronized = Common(items, d => d.IsSynchronized);
                CanBeDownloaded = Common(items, d => d.CanBeDownloaded);
            }

            private static bool? Common(IList<RemoteFileDescriptor> items, System.Func<RemoteFileDescriptor, bool> value)
            {
                if (items.Count == 0)
                    return null;
                bool first = value(items[0]);
                return items.All(d => value(d) == first) ? first : (bool?)null;
            }

            public bool? IsUserRoot { get; private set; }
            public bool? IsSpecial { get; private set; }
            public bool? IsSynchronized { get; private set; }
            public bool? CanBeDownloaded { get; private set; }
        }
    }
}
