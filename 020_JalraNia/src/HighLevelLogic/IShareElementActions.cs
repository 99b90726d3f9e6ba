/*
 * Sharing operations bound to one element, exposed as SharingElement and RemotePath. They grant a
 * user read and write flags, revoke one user or all, and list current privileges.
 * IUserActionsFacade.GetSharingInfo returns it, and as it is IDisposable the caller disposes it.
 */
using System;
using System.Collections.Generic;

using RalvoRix.Paths;

using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;

namespace JalraNia.HighLevelLogic
{
    public interface IShareElementActions : IDisposable
    {
        void ShareWithUser(String userLogin, Boolean read, Boolean write);
        void UnshareFileWithAllUsers();
        void UnshareFileWithUser(String userLogin);
        ICollection<ISharingPrivileges> GetSharingInfo();

        IFileSystemElement SharingElement { get; }

        IBardVisualRemotePath RemotePath { get; }
    }
}
