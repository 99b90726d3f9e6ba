/*
 * Brings a folder's contents in line with a list of remote file records. SyncFromRemote fetches
 * the records while holding both folder locks. UpdateDirList then removes each subdirectory and
 * file whose DatabaseId matches no remote Id, and UpdateChildren processes the same records. The
 * result is true if either step changed something.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;

internal abstract class FileDirectoryBase : FolderElement
{
	protected FileDirectoryBase(IRemoteDataProvider aDataProvider, FileSystemContext aContext, CachedDirectoryNode aParent, string aName)
		: base(aDataProvider, aContext, aParent, aName)
	{
	}

	protected abstract ICollection<IRemoteFileData> FetchRemoteFiles();

	/// <summary>
	/// Virtual elements have a null DatabaseId, and null never equals a long, so they are always
	/// removed. Matching compares every child against every record.
	/// </summary>
	private bool UpdateDirList(ICollection<IRemoteFileData> aRemoteData)
	{
		IDirectory directoryFromIteration;
		bool found;
		bool result = false;
		ICollection<IDirectory> directoriesToDelete = new List<IDirectory>();
		foreach (IDirectory directory in GetSubdirectories())
		{
			found = false;
			directoryFromIteration = directory;
			foreach (IRemoteFileData fileData in aRemoteData)
			{
				if (directoryFromIteration.DatabaseId == fileData.Id)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				directoriesToDelete.Add(directory);
				result = true;
			}

		}
		foreach (IDirectory directory in directoriesToDelete)
		{
			RemoveSubdirectory(directory);
		}

		ICollection<IFile> fileToDelete = new List<IFile>();
		foreach (IFile file in GetFiles())
		{
			found = false;
			foreach (IRemoteFileData fileData in aRemoteData)
			{
				if (file.DatabaseId == fileData.Id)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				fileToDelete.Add(file);
				result = true;
			}
		}
		foreach (IFile file in fileToDelete)
		{
			RemoveFile(file);
		}

		return result;
	}

	protected override bool SyncFromRemote()
	{
		ICollection<IRemoteFileData> remoteData;
		// Locks are taken in the order structureLock, then stateLock, and the remote fetch happens
		// inside both.
		lock (structureLock)
		{
			lock (stateLock)
			{
				remoteData = FetchRemoteFiles();
				bool result = this.UpdateDirList(remoteData);
				// UpdateChildren runs even when nothing was removed, and its result is OR-ed into
				// the return value.
				if (UpdateChildren(remoteData))
				{
					result = true;
				}
				return result;
			}
		}
	}
}
