/*
 * Describes a cached directory: its files and subdirectories as lists, lookup of a child by name
 * or by internal id, and a helper that derives a new file name.
 */
using System;
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IDirectory : IFileSystemElement
    {
        IList<IFile> Files { get; }
        IList<IDirectory> Subdirectories { get; }
        DateTime? LastChildRemovalDate { get; }
        bool IsSpecialType { get; }
        IFileSystemElement GetChildIfExists(string elementName);
        IFileSystemElement GetChildIfExists(ulong internalId);
        string CreateNewFileName(string filename);   // for use in name collisions
    }
}
