/*
 * Wraps one remote file record as a cached file-system element with a local numeric id and a
 * parent link. Most properties read straight through to RemoteData and turn placeholder values
 * into null: Id 0, DateTime.MinValue dates, and a parent that is not specified. The internal path
 * is worked out once, in the constructor, from the parent's path plus this element's id.
 * Properties such as IsSharedWithMeElement and GetVisualRemotePath walk up the chain of parents.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

internal abstract class CachedElement : IFileSystemElement
{
	protected IRemoteFileData RemoteData;
	private readonly ulong mId;
	private readonly CachedDirectoryNode mParent;
	private readonly InternalPath mPath;

	protected readonly FileSystemContext context;

	public abstract void Accept(IFileSystemElementVisitor aVisitor);

	/// <summary>
	/// Takes a fresh id from aContext.NextVersion(), so every element built this way gets the next
	/// value the context hands out.
	/// </summary>
	protected CachedElement(FileSystemContext aContext, CachedDirectoryNode aParent, IRemoteFileData aFileData)
		: this(aContext, aContext.NextVersion(), aParent, aFileData)
	{
	}

	protected CachedElement(FileSystemContext aContext, ulong aId, CachedDirectoryNode aParent, IRemoteFileData aFileData)
	{
		mId = aId;
		mParent = aParent;
		RemoteData = aFileData;
		context = aContext;

		// A parent-less element is a root and gets an empty path. Any other element gets its
		// parent's path extended by its own id, so the parent must be fully built first.
		if (aParent == null)
		{
			mPath = new InternalPath();
		}
		else
		{
			mPath = new InternalPath(aParent.GetInternalPath(), mId);
		}
	}

	internal InternalPath GetInternalPath()
	{
		return this.mPath;
	}

	internal IRemoteFileData GetRemoteData()
	{
		return this.RemoteData;
	}

	/// <summary>
	/// Replaces the record that every read-through property uses. Null is rejected here, though the
	/// constructor does not check it.
	/// </summary>
	internal void SetRemoteData(IRemoteFileData aFileData)
	{
		if (aFileData == null)
		{
			throw new ArgumentNullException(Locale.FSModel_Core_FSElement_Update_ArgumentNullException);
		}
		RemoteData = aFileData;
	}

	public ulong InternalId
	{
		get
		{
			return this.mId;
		}
	}

	public ulong InternalParentId
	{
		get
		{
			// A root reports 0 as its parent's internal id.
			if (mParent == null)
			{
				return 0;
			}
			return mParent.InternalId;
		}
	}

	public long? DatabaseId
	{
		get
		{
			// An Id of 0 means the record is not stored in the database. It maps to null, which
			// also makes IsVirtualElement true.
			return this.RemoteData.Id == 0 ? null : new long?(this.RemoteData.Id);
		}
	}

	public String Name
	{
		get
		{
			return this.RemoteData.Name;
		}
	}

	public long? DatabaseParentId
	{
		get
		{
			// ParentId is reported only when IsParentSpecified is set. With the flag set, a
			// ParentId of 0 is still returned as 0, not null.
			return (this.RemoteData.IsParentSpecified) ? new long?(this.RemoteData.ParentId) : null;
		}
	}

	public FileAttributes Attributes
	{
		get
		{
			return this.RemoteData.Attributes;
		}
	}

	public bool HasParentInDatabase
	{
		get
		{
			return this.DatabaseParentId != null;
		}
	}

	public bool IsVirtualElement
	{
		get
		{
			return this.DatabaseId == null;
		}
	}

	public bool IsSynchronized
	{
		get
		{
			// The checks run in order: a loaded parent settles it first, then a synchronization
			// root flag, and only then the record's own IsSynchronized.
			if (mParent != null)
			{
				if (this.mParent.IsLoaded())
				{
					return true;
				}
			}
			if (this.RemoteData.IsSynchronizationRoot)
			{
				return true;
			}
			return RemoteData.IsSynchronized;
		}
	}

	/// <summary>
	/// The placeholder for "no date". The three date properties below map it to null.
	/// </summary>
	internal static readonly DateTime UnsetDate = DateTime.MinValue;

	public DateTime? AdditionDate
	{
		get
		{
			return this.RemoteData.AdditionDate == UnsetDate ? null : new DateTime?(this.RemoteData.AdditionDate);
		}
	}

	public DateTime? LastModificationDate
	{
		get
		{
			return this.RemoteData.LastModificationDate == UnsetDate ? null : new DateTime?(this.RemoteData.LastModificationDate);
		}
	}

	public DateTime? LocalModificationDate
	{
		get
		{
			if (RemoteData.LocalModificationDate == UnsetDate)
				return null;
			return RemoteData.LocalModificationDate;
		}
	}

	public bool HasWritePrivilege
	{
		get
		{
			return this.RemoteData.HasWritePrivilege;
		}
	}

	public bool IsSharingRoot
	{
		get
		{
			return this.RemoteData.IsSharingRoot;
		}
	}

	public IElementDescriptor GetDescriptor()
	{
		throw new NotSupportedException(Locale.FSModel_Core_FSElement_GetDescriptorNotSupportedEx);
	}

	public JalraNia.FunctionalSubsystems.Crypt.EncryptionType Encryption
	{
		get
		{
			return this.RemoteData.Encryption;
		}
	}

	public bool IsVersioned
	{
		get
		{
			return this.RemoteData.IsVersioned;
		}
	}

	public virtual bool IsSharedWithMeElement
	{
		get
		{
			// Walks up through the parents. It is true as soon as a parent is a SharedRootMarker
			// or SharedChildMarker, and false on reaching the root.
			if (mParent != null)
			{
				if ((mParent is SharedRootMarker) || (mParent is SharedChildMarker))
					return true;

				return this.mParent.IsSharedWithMeElement;
			}
			return false;
		}
	}

	public Int64 Revision
	{
		get
		{
			return this.RemoteData.Revision;
		}
	}

	public virtual bool IsVisible
	{
		get { return true; }
	}

	/// <summary>
	/// The name that FileSystemContext.ResolveRemotePath reads as this element's internal id.
	/// </summary>
	public string InternalName
	{
		// For example, an element with id 42 gets the name "?42".
		get { return "?" + this.mId; }
	}

	public ISharingInfo SharedBy
	{
		get { return this.RemoteData.SharedBy; }
	}

	public ISharedTo SharedTo
	{
		get { return this.RemoteData.SharedTo; }
	}

	public ISharedByLink SharedByLink
	{
		get { return this.RemoteData.SharedByLink; }
	}

	public SpecialFileType FileType
	{
		get { return this.RemoteData.SpecialType; }
	}

	/// <summary>
	/// Appends Name to whatever directory the caller passes, not to this element's own parent.
	/// </summary>
	public IBardVisualRemotePath Combine(IBardVisualRemotePath parentDirectory)
	{
		return parentDirectory.Combine(this.Name);
	}

	/// <summary>
	/// Recurses through mParent, so a parent-less element has to override this.
	/// </summary>
	public virtual IBardVisualRemotePath GetVisualRemotePath()
	{
		return this.mParent.GetVisualRemotePath().Combine(this.Name);
	}
}
