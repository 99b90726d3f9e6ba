/*
 * Brings a folder's subdirectories in line with a list of names. Subdirectories whose names are
 * missing from the list are removed first. Then each listed name that has no subdirectory gets a
 * child, built by the subclass's CreateChild.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

internal abstract class DirectoryBase : FolderElement
{
	protected DirectoryBase(JalraNia.RemoteCommunication.IRemoteDataProvider aDataProvider, FileSystemContext aContext, ulong aId, CachedDirectoryNode aParent, string aName)
		: base(aDataProvider, aContext, aId, aParent, aName)
	{
	}

	protected abstract FolderElement CreateChild(string aName);

	/// <summary>
	/// Collects the removals before making them, so nothing is removed during the enumeration.
	/// Returns true if anything was removed.
	/// </summary>
	private bool UpdateList(ICollection<String> aNames)
	{
		bool result = false;
		List<IDirectory> directoriesToDelete = new List<IDirectory>();
		foreach (IDirectory directory in GetSubdirectories())
		{
			if (!aNames.Contains(directory.Name))
			{
				directoriesToDelete.Add(directory);
				result = true;
			}
		}
		foreach (IDirectory directory in directoriesToDelete)
		{
			RemoveSubdirectory(directory);
		}
		return result;
	}

	protected bool AddMissingDirectories(ICollection<String> aSubDirNames)
	{
		bool result = UpdateList(aSubDirNames);
		foreach (String name in aSubDirNames)
		{
			// Reads the subdirectories again for each name and matches on exact, case-sensitive
			// string equality.
			List<IDirectory> tmpList = GetSubdirectories();
			if (tmpList.Find(item => item.Name.Equals(name)) == null)
			{
				AddSubdirectory(CreateChild(name));
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// Adds the child without checking whether a subdirectory with that name already exists.
	/// </summary>
	public override CachedElement AddChild(String aName)
	{
		FolderElement directoryMock = CreateChild(aName);
		AddSubdirectory(directoryMock);
		return directoryMock;
	}
}
