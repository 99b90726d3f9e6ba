using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using WpfUtil.Collections;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    /// <summary>
    /// VM for the list of per-user privileges with which the remote file can be shared.
    /// </summary>
    internal class ShareUserListVM : ModelObservableCollection<ShareUserEntryVM>
    {
        /// <summary>
        /// One entry per user. Each entry starts with read allowed and write denied, the defaults
        /// of ShareUserEntryVM for an IUser.
        /// </summary>
        public ShareUserListVM(ICollection<IUser> users)
        {
            foreach (IUser user in users)
            {
                AddInternal(new ShareUserEntryVM(user));
            }
        }

        public ShareUserListVM()
        {
        }
    }
}
