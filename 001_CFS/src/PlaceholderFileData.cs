/*
 * Supplies fixed remote metadata for a folder known only by its name. Ids and revision are 0 and
 * the dates are CachedElement.UnsetDate. The item reports itself as a directory that is neither
 * synchronized nor versioned, with no write privilege, null sharing information and the special
 * type VirtualSharedWithMeRoot.
 */
using Language;
using System;
using IFile = JalraNia.FunctionalSubsystems.CachedFileSystem.IFile;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Exceptions;
using Utils;

internal sealed class PlaceholderFileData : JalraNia.RemoteCommunication.IRemoteFileData {
    private readonly string name;

    public PlaceholderFileData(string name) {
        this.name = name;
    }

    /// <summary>
    /// Every placeholder returns id 0, so two placeholders cannot be told apart in an id-keyed
    /// index such as the childIndex lookup in UpdateChildren.
    /// </summary>
    public long Id {
        get {
            return 0;
        }
    }

    public long ParentId {
        get {
            return 0;
        }
    }

    public bool IsParentSpecified {
        get {
            return false;
        }
    }

    public DateTime? LastChildRemovalDate {
        get {
            return null;
        }
    }

    public string Name {
        get {
            return name;
        }
    }

    public DateTime AdditionDate {
        get {
            return CachedElement.UnsetDate;
        }
    }

    public DateTime LastModificationDate {
        get {
            return CachedElement.UnsetDate;
        }
    }

    /// <summary>
    /// Returns UnsetDate rather than null, so HasValue is true for a placeholder.
    /// </summary>
    public DateTime? LocalModificationDate {
        get {
            return CachedElement.UnsetDate;
        }
    }

    public System.IO.FileAttributes Attributes {
        get {
            return System.IO.FileAttributes.Directory;
        }
    }

    /// <summary>
    /// A placeholder has no size: reading this property always throws InvalidOperationException, so
    /// callers must not read Size from a placeholder.
    /// </summary>
    public long Size {
        get {
            throw new InvalidOperationException();
        }
    }

    public bool IsFolder {
        get {
            return true;
        }
    }

    public bool IsSynchronized {
        get {
            return false;
        }
    }

    public bool IsSynchronizationRoot {
        get {
            return false;
        }
    }

    public bool HasWritePrivilege {
        get {
            return false;
        }
    }

    public bool IsSharingRoot {
        get {
            return false;
        }
    }

    public DatabaseFileRecoveryState RecoveryState {
        get {
            return DatabaseFileRecoveryState.NoRecoveryMechanism;
        }
    }

    public JalraNia.FunctionalSubsystems.Crypt.EncryptionType Encryption {
        get {
            return JalraNia.FunctionalSubsystems.Crypt.EncryptionType.DatabaseEncryption;
        }
    }

    public bool IsVersioned {
        get {
            return false;
        }
    }

    public long Revision {
        get {
            return 0;
        }
    }

    /// <summary>
    /// A placeholder is shared with no one.
    /// </summary>
    public ISharingInfo SharedBy {
        get {
            return null;
        }
    }

    public ISharedTo SharedTo {
        get {
            return null;
        }
    }

    public ISharedByLink SharedByLink {
        get {
            return null;
        }
    }

    /// <summary>
    /// A directory built on this data reports IsSpecialType as true, because this value is not
    /// SpecialFileType.Null.
    /// </summary>
    public SpecialFileType SpecialType {
        get {
            return SpecialFileType.VirtualSharedWithMeRoot;
        }
    }
}
