using System;
using System.Collections.Generic;
using System.Threading;
using RalvoRix.Paths;
using IBardCore.Communication.WebServices;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using CFS;
using CFS.Nodes;

sealed class FileSystemContext
{

	private readonly object fSLock = new object ();
	private readonly IRemoteDataProvider remoteDP;
	private readonly Thread housekeepingThread;

	private readonly ManualResetEvent stopSignal = new ManualResetEvent (false);
	private readonly RootFolder rootElement;

	private int lattestHousekeepingSpinId;

	internal ulong version = 5;

	readonly object internalIdLock = new object ();

	public	FileSystemContext (IRemoteDataProvider argRemoteDP)
	{
		remoteDP = argRemoteDP;
		rootElement = new RootFolder (argRemoteDP, this);

		housekeepingThread = new Thread (this.RunHousekeepingInternal);
		housekeepingThread.Name = Language.Resource.This;
		housekeepingThread.IsBackground = true;
		housekeepingThread.Priority = ThreadPriority.BelowNormal;

		housekeepingThread.Start ();
	}

	internal	ulong NextVersion ()
	{
		ulong result;

		lock (internalIdLock) {

			try {
				result = checked(version++);
			} catch (OverflowException ex) {
				throw new OverflowException (Language.Resource.FSE_OverflowException, ex);
			}

		}

		return result;
	}

	internal	RootFolder GetRootFolder ()
	{
		return rootElement;
	}

	public void	MarkSubtreeObsolete (InternalPath argUpdatedDirectoryPath)
	{
	    CachedDirectoryNode	dir;

		lock (fSLock) {

	            try {

	            	ElementType objElementType;
	                IFileSystemElement elem = FindElement (argUpdatedDirectoryPath, out objElementType);

					if (objElementType == ElementType.FileEntry)
						return;
					dir = (CachedDirectoryNode)elem;

	            }
	            catch (FileSystemElementNotFoundException) {
	                return;
	            }

			    var queue = new Queue<CachedDirectoryNode> ();
			    queue.Enqueue (dir);

			    while (queue.Count > 0) {

			        var toUpdate = queue.Dequeue ();
			        toUpdate.SetCachingStatus (CachingStatus.Obsolete);
			        toUpdate.SetDepth (lattestHousekeepingSpinId);

			        lock(toUpdate.GetStructureLock ())
			        {
					        foreach (IDirectory d in toUpdate.GetSubdirectories ())
					            queue.Enqueue ((CachedDirectoryNode)d);
			        }

			    }
			}

	}

	internal object GetSyncRoot ()
	{
		return fSLock;
	}

	public InternalPath ResolveRemotePath (IBardVisualRemotePath argPath)
	{
		var splitPath = ((IBardPath)argPath).Split ();

		CachedDirectoryNode current;
		List<ulong> internalPath;

		lock (fSLock) {

			current = rootElement;
			internalPath = new List<ulong> ();
			int nameCounter = 0;

			while (nameCounter < splitPath.Length) {

					CachedDirectoryNode temp; lock (current.GetStructureLock ()) {

	            		var currentSeg = splitPath [nameCounter];
	            		ulong internalID = 0;
			            bool isLast = (nameCounter == splitPath.Length - 1);

						if (currentSeg [0] == '?') {
			                // "?udir" is the user's own tree (IBardVisualRemotePath names every path's first
			                // segment so); RootFolder gives the user's root internal id 5.
			                if (currentSeg.Substring (1) == IBardVisualRemotePath.SpecialUserDir)
			                    internalID = 5;
			                else if (!UInt64.TryParse (currentSeg.Substring (1), out internalID))
			                    throw new ArgumentException (Language.Resource.FSE_NotInternalPath);
			                currentSeg = null;
						}

				        var searchResultType = ElementType.Invalid;
			            IFileSystemElement searchResult = null;

			            foreach (IDirectory d in current.GetSubdirectories ()) {

			                if (Check (d, currentSeg, internalID)) {
			                    searchResult = d;
			                    searchResultType = ElementType.DirectoryEntry;
			                    break;
			                }
			            }

			            if (searchResult == null) {

			                foreach (IFile f in current.Files) {

			                    if (Check (f, currentSeg, internalID)) {

									if (!isLast)
										throw new ArgumentException(Language.Resource.FSE_FileEntryExpected);

			                        searchResult = f;
			                        searchResultType = ElementType.FileEntry;
			                        break;
			                    }
			                }
			            }

			            CachedDirectoryNode ad = null;
			            if (searchResult == null) {

			                if (internalID != 0)
			                    throw new ArgumentException (Language.Resource.FSE_NotInternalPath);

			                try {

                				var result = current.FindChild (currentSeg);
			                    var lifeSignsDestination = new ParentCaptureVisitor (isLast, ad);
			                    result.Accept (lifeSignsDestination);
			                    ad = (CachedDirectoryNode)lifeSignsDestination.GetCapturedDirectory ();

			                    searchResult = result;
			                    internalPath.Add (searchResult.InternalId);

						    } catch (ArgumentException) {
			                    throw;
			                }
            			}
			            else {

			                internalPath.Add (searchResult.InternalId);

			                if (searchResultType == ElementType.DirectoryEntry) {
			                    ad = (CachedDirectoryNode)searchResult;

			                    if (ad.GetCachingStatus () == CachingStatus.Obsolete)
			                        ad.SetCachingStatus (CachingStatus.NotObsolete);
			                }
			            }

			            temp = ad;
			           }
						current = temp;
					nameCounter++;
			}

			return new InternalPath (internalPath);
		}
	}

	public CachedDirectoryNode GetDirectory (InternalPath argDir)
	{
		try {
			return (CachedDirectoryNode)ResolveElement (argDir);
		} catch (InvalidCastException ex) {
			throw new FileSystemElementIsNotDirectory (argDir.Last, ex);
		}
	}

	public CachedFile GetFile (InternalPath argFile)
	{
		try {
			return (CachedFile)ResolveElement (argFile);
		} catch (InvalidCastException ex) {

			throw new FileSystemElementIsNotFile (argFile.Last, ex);
		}
	}

	public	IFileSystemElement ResolveElement (InternalPath argPath)
	{
		CFS.ElementType objElementType;
		return FindElement (argPath, out objElementType);
	}

	public	IFileSystemElement FindElement (InternalPath argPath, out CFS.ElementType argElementType)
	{
		Action<IFileSystemElement> action = delegate {
		};
		return RetrieveElement (argPath, action, out argElementType);
	}

	public	IBardVisualRemotePath ToRemotePath (InternalPath argPath)
	{
		var result = new IBardVisualRemotePath ();

		RetrieveElement (argPath, delegate (IFileSystemElement elem) {
			if (!(elem is RootFolder)) {
				result = result.Combine (elem.Name);
			}
		});

		return result;
	}

	public	ICollection<CachedDirectoryNode> GetAllDirectories ()
	{
		lock (fSLock) {
			var list = new List<CachedDirectoryNode> ();

			CollectChildren (GetRootFolder (), list);

			return list;
		}
	}

	public	IFileSystemElement GetChildElement (InternalPath argParent, string argChildName)
	{
		IFileSystemElement result;

try
{
			CachedDirectoryNode parent = GetDirectory (argParent);

			IRemoteFileData child = remoteDP.GetChild ((long)parent.DatabaseId, argChildName, false);

			if (child == null) {
				result = null;
			}
			else {
					if(child.IsFolder)
		                result = new CachedDirectory (remoteDP, this, parent, child, false, true).CreateSnapshot ();
					else
				        result = new CachedFile (this, parent, child);
		}

}catch(WebServiceFileNotFoundException){

	result = null;
}catch(CannotRetrieveFolderDataException){

	result = null;
}catch(Exception){
throw;
}

			return result;
	}

	public void SignalWorker ()
	{
		this.stopSignal.Set ();
	}

    bool Check(IFileSystemElement entry, string name, ulong internalIdCheck)
    {
        if (name != null)
            return (string.Compare (entry.Name, name, ignoreCase: true) == 0);
        else
            if (internalIdCheck != 0)
                return (entry.InternalId == internalIdCheck);

        return true;
    }

    IFileSystemElement RetrieveElement(InternalPath argPath, Action<IFileSystemElement> action)
    {
		CFS.ElementType objElementType;
        return RetrieveElement(argPath, action, out objElementType);
    }

    IFileSystemElement RetrieveElement(InternalPath argPath, Action<IFileSystemElement> action, out CFS.ElementType argElementType)
    {

        lock(fSLock)
        {
            argElementType = ElementType.DirectoryEntry;

            CachedDirectoryNode currentElement = rootElement;

            action(currentElement);

            for (int idIndex = 0; idIndex < argPath.IdPath.Count; idIndex++)
            {
                ulong idSegment = argPath.IdPath[idIndex];

                var directory = currentElement.GetChildIndex().TryGetSubdirectoryLocked(idSegment);

                if (directory != null)
                {
                    currentElement = (CachedDirectoryNode)directory;
					action(currentElement);
                }
                else
                {

                    bool isLastElement = (idIndex == argPath.IdPath.Count - 1);
                    if (!isLastElement)
                        throw new FileSystemElementNotFoundException(Language.Resource.FSE_NotFound);

                    var file = currentElement.GetChildIndex().TryGetFileLocked(idSegment);
                    if (file == null)
                        throw new FileSystemElementNotFoundException(Language.Resource.FSE_NotFound);

                    action(file);
                    argElementType = ElementType.FileEntry;

                    return file;
                }
            }

            return currentElement;
        }

    }

	private void CollectChildren (CachedDirectoryNode current, List<CachedDirectoryNode> list)
	{
		lock (current.GetStructureLock ()) {

			foreach (CachedDirectoryNode d in current.GetSubdirectories ()) {

				if (d.IsValid ())
					list.Add (d);
				CollectChildren (d, list);
			}

		}
	}

	private bool Housekeep(CachedDirectoryNode current)
	{
		bool result = true;

		lock (current.GetStructureLock ()) {

			foreach (CachedDirectoryNode d in current.GetSubdirectories ()) {
				var r = Housekeep (d);

				if (!r)
					result = false;
			}

					if (current.GetCachingStatus () == CachingStatus.Obsolete) {

						if (result && (lattestHousekeepingSpinId - current.GetDepth () > 180)) {
							current.ClearIfObsolete ();
							return true;
						}
					}

		}

		return false;
	}

	private void RunHousekeepingInternal ()
	{
		while (!stopSignal.WaitOne (5000, false)) {

			Interlocked.Increment (ref lattestHousekeepingSpinId);

			lock (fSLock) {
				Housekeep (rootElement);
			}

		}
	}

	private sealed class ParentCaptureVisitor : IFileSystemElementVisitor
	{
		bool lastInPath;
		IDirectory result;

		public ParentCaptureVisitor (bool argLastInPath, IDirectory argStartingDirectory)
		{
			this.lastInPath = argLastInPath;

			result = argStartingDirectory;
		}

		public void Visit (IFile argFile)
		{
  			if(!lastInPath)
				throw new ArgumentException(Language.Resource.FSE_NotFolder);
		}

		public void Visit (IDirectory argDirectory)
		{
			result = argDirectory;
		}

		public IDirectory GetCapturedDirectory ()
		{
			return result;
		}

	}
}
