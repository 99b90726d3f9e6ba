/*
 * Carries one element's metadata as nullable size and timestamps, file attributes, capability
 * flags and the encryption algorithm; IFileSystemElement.GetDescriptor returns it.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IElementDescriptor
    {
        long? FileSize { get; }
        DateTime? CreationTime { get; }
        DateTime? LastWriteTime { get; }
        DateTime? LastAccessTime { get; }
        FileAttributes Attributes { get; }
        bool IsDownloadable { get; }
        bool IsWritable { get; }
        bool IsShared { get; }
        bool IsDamaged { get; }
        bool IsSpecialFolder { get; }
        bool IsVersioned { get; }
        EncryptionType EncryptionAlgorithm { get; }
    }
}
