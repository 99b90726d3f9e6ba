/*
 * Describes the result of a remote directory-children request: each child's file data, and whether
 * the directory is synchronized.
 */
using System.Collections.Generic;

namespace JalraNia.RemoteCommunication
{
    interface IRemoteGetDirectoryChildrenData
    {
        ICollection<IRemoteFileData> FileData
        {
            get;
        }

        bool SynchronizedDirectory
        {
            get;
        }
    }
}
