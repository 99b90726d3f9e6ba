/*
 * Declares the members that every cached file or directory exposes. It gives two identities: an
 * InternalId pair of ulongs and a nullable DatabaseId pair. It also carries names, dates, sharing
 * data, encryption and flags. Combine builds a remote path from a parent directory's path.
 */
using System;
using System.IO;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IFileSystemElement
    {
        ulong InternalId { get; }
        ulong InternalParentId { get; }
        string InternalName { get; }
        /// <summary>
        /// Nullable, so an element can exist with no database id; HasParentInDatabase sits beside
        /// DatabaseParentId for the parent side.
        /// </summary>
        long? DatabaseId { get; }
        string Name { get; }
        long? DatabaseParentId { get; }
        bool HasParentInDatabase { get; }
        FileAttributes Attributes { get; }
        bool IsSynchronized { get; }
        DateTime? AdditionDate { get; }
        DateTime? LastModificationDate { get; }
        DateTime? LocalModificationDate { get; }
        bool HasWritePrivilege { get; }
        bool IsSharingRoot { get; }
        /// <summary>
        /// Returns an IElementDescriptor, which repeats Attributes and IsVersioned under the same
        /// names as this interface.
        /// </summary>
        IElementDescriptor GetDescriptor();
        bool IsVirtualElement { get; }
        bool IsSharedWithMeElement { get; }  // root nodes of directories shared with me
        ISharingInfo SharedBy { get; }
        ISharedTo SharedTo { get; }
        ISharedByLink SharedByLink { get; }
        /// <summary>
        /// Implementations call the Visit overload that matches their own kind, IFile or
        /// IDirectory.
        /// </summary>
        void Accept(IFileSystemElementVisitor visitor);
        EncryptionType Encryption { get; }
        bool IsVersioned { get; }
        long Revision { get; }
        bool IsVisible { get; }
        SpecialFileType FileType { get; }
        IBardVisualRemotePath Combine(IBardVisualRemotePath parentDirectory);
    }
}
