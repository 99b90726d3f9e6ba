/*
 * Read-only metadata of a remote file or folder. It holds ids, name, dates, size, System.IO file
 * attributes, synchronization and sharing flags, revision, encryption, special type and recovery
 * state.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteFileData 
    {
        Int64 Id { get; }
        Int64 ParentId { get; }
        /// <summary>
        /// ParentId is an Int64 that cannot be null, so IsParentSpecified carries whether a parent
        /// was given at all.
        /// </summary>
        bool IsParentSpecified { get; }
        /// <summary>
        /// LastChildRemovalDate and LocalModificationDate are nullable DateTime, while AdditionDate
        /// and LastModificationDate always hold a value.
        /// </summary>
        DateTime? LastChildRemovalDate { get; }
        String Name { get; }
        DateTime AdditionDate { get; }
        DateTime LastModificationDate { get; }
        DateTime? LocalModificationDate { get; }
        FileAttributes Attributes { get; }
        Int64 Size { get; }
        Boolean IsFolder { get; }
        Boolean IsSynchronized { get; }
        Boolean IsSynchronizationRoot { get; }
        Boolean HasWritePrivilege { get; }
        Boolean IsSharingRoot { get; }
        Boolean IsVersioned { get; }
        Int64 Revision { get; }
        ISharingInfo SharedBy { get; }
        DatabaseFileRecoveryState RecoveryState { get; }
        EncryptionType Encryption { get; }
        SpecialFileType SpecialType { get; }
        ISharedTo SharedTo { get; }
        ISharedByLink SharedByLink { get; }
    }
}
