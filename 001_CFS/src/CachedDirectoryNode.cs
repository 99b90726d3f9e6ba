/*
 * Keeps a cached, in-memory picture of one remote directory: its child files and subdirectories
 * sit in two lists mirrored by an ElementIndex keyed by id, alongside a validation time and a
 * caching status. Subclasses supply InitializeChildren, and Refresh runs it, then stamps the
 * validation time and marks the node Valid unless it is already Obsolete; a CacheLoadException
 * marks it Obsolete instead. UpdateChildren merges fetched remote entries into the lists by id,
 * and ClearIfObsolete later drops every child of an Obsolete node. structureLock guards the child
 * collections and stateLock the status; code here that needs both takes structureLock first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using IFileSystemElement = JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemElement;
using IDirectory = JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory;
using IFile = JalraNia.FunctionalSubsystems.CachedFileSystem.IFile;
using IFileSystemElementVisitor = JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemElementVisitor;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Exceptions;
using RalvoRix.Paths;
using Utils;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Language;

/// <summary>
/// Reprezentuje katalog serwera.
/// </summary>
internal abstract class CachedDirectoryNode : CachedElement, IDirectory, IFileSystemElement {

    private IRemoteDataProvider dataProvider;
    /// <summary>
    /// Starts at DateTime.MinValue, so a node that was never refreshed counts as expired for any
    /// non-negative validity; DateTime.MaxValue means it never expires.
    /// </summary>
    private DateTime lastValidated;
    private int depth;
    /// <summary>
    /// The two lists and childIndex must change together; the Add and Remove methods below update
    /// all of them in one call.
    /// </summary>
    private List<IDirectory> subdirectories;
    private List<IFile> files;
    private readonly ElementIndex childIndex;
    private bool loaded;
    protected CFS.Nodes.CachingStatus cachingStatus;

    /// <summary>
    /// When both locks are needed, take structureLock before stateLock, as CreateSnapshot, Refresh
    /// and ClearIfObsolete do; nesting them the other way round in new code could deadlock against
    /// those methods.
    /// </summary>
    protected object structureLock = new object();
    protected object stateLock = new object();

    /// <summary>
    /// Konstruktor nowego katalogu.
    /// </summary>
    /// <param name="dataProvider">Udostpnia programowi interfejs komunikacji zdalnej.</param>
    /// <param name="parent">Katalog nadrzdny (null, je-li katalog nie posiada przodka).</param>
    protected CachedDirectoryNode(IRemoteDataProvider dataProvider, FileSystemContext context, CachedDirectoryNode parent, IRemoteFileData remoteData)
        : base(context, parent, remoteData) {
        Initialize(dataProvider);
        childIndex = new ElementIndex(this);
    }

    protected CachedDirectoryNode(IRemoteDataProvider dataProvider, FileSystemContext context, ulong id, CachedDirectoryNode parent, IRemoteFileData remoteData)
        : base(context, id, parent, remoteData) {
        Initialize(dataProvider);
        childIndex = new ElementIndex(this);
    }

    /// <summary>
    /// Maksymalny termin waniji dla danych katalogu.
    /// </summary>
    internal static readonly DateTime UnsetDate2 = DateTime.MaxValue;

    internal object GetStructureLock() {
        return structureLock;
    }

    internal ElementIndex GetChildIndex() {
        return childIndex;
    }

    internal List<IDirectory> GetSubdirectories() {
        return subdirectories;
    }

    internal List<IFile> GetFiles() {
        return files;
    }

    /// <summary>
    /// Moment utworzenia i ewentualnej ostatniej akceptacji katalogu.
    /// </summary>
    public DateTime GetLastValidated() {
        return lastValidated;
    }

    /// <summary>
    /// Ustawia moment ostatniej akceptacji katalogu. Data akceptacji nie moe by wczeniejsza ni moment stworzenia.
    /// </summary>
    public void SetLastValidated(DateTime date) {
        // The date can only move forward. The first call accepts any date because the start value
        // is MinValue. Once the date is MaxValue, as RootFolder sets it, only MaxValue passes.
        if (date < lastValidated)
            throw new ArgumentException("userAedTimeShouldbeAfterCreationDate");

        lastValidated = date;
    }

    public bool IsLoaded() {
        return loaded;
    }

    protected void SetLoaded(bool value) {
        loaded = value;
    }

    /// <summary>
    /// Example: validated at 10:00 with a validity of 5 minutes, the node reports expired from
    /// 10:05 on; a MaxValue date skips the addition, which would overflow, and never expires.
    /// </summary>
    public bool IsExpired(TimeSpan validity) {
        if (GetLastValidated() != DateTime.MaxValue)
            return GetLastValidated() + validity <= DateTime.Now;

        return false;
    }

    public bool IsValid() {
        return GetCachingStatus() == CFS.Nodes.CachingStatus.Valid;
    }

    internal int GetDepth() {
        return depth;
    }

    internal void SetDepth(int value) {
        depth = value;
    }

    /// <summary>
    /// Zwraca status obsolete directory.
    /// </summary>
    public virtual CFS.Nodes.CachingStatus GetCachingStatus() {
        lock (stateLock) {
            CFS.Nodes.CachingStatus status = cachingStatus;

            return status;
        }
    }

    public virtual void SetCachingStatus(CFS.Nodes.CachingStatus status) {
        lock (stateLock) {
            cachingStatus = status;
        }
    }

    protected IRemoteDataProvider GetDataProvider() {
        return dataProvider;
    }

    /// <summary>
    /// Shared by both constructors: it leaves the node empty, unvalidated (MinValue), at depth 0
    /// and NotObsolete, which is neither Valid nor Obsolete.
    /// </summary>
    private void Initialize(IRemoteDataProvider provider) {
        dataProvider = provider;
        subdirectories = new List<IDirectory>();
        files = new List<IFile>();
        lastValidated = DateTime.MinValue;
        SetDepth(0);
        cachingStatus = CFS.Nodes.CachingStatus.NotObsolete;
    }

    /// <summary>
    /// Zwraca pliki zawarte w katalogu.
    /// </summary>
    public IList<IFile> Files {
        get {
            return GetFiles();
        }
    }

    /// <summary>
    /// Zwraca katalogi zawarte w katalogu.
    /// </summary>
    public IList<IDirectory> Subdirectories {
        get {
            return GetSubdirectories();
        }
    }

    public bool IsSpecialType {
        get {
            return RemoteData.SpecialType != SpecialFileType.Null;
        }
    }

    public IFileSystemElement GetChildIfExists(string name) {
        throw new NotSupportedException("userThisIsntUsed");
    }

    public IFileSystemElement GetChildIfExists(ulong id) {
        throw new NotSupportedException("userThisIsntUsed");
    }

    public DateTime? LastChildRemovalDate {
        get {
            return GetRemoteData().LastChildRemovalDate;
        }
    }

    /// <summary>
    /// Konstruuje now nazw pliku po nazwie przesanej jako argument.
    /// </summary>
    public string CreateNewFileName(string fileName) {
        // Example: "report.txt" becomes ChangeExtension("report.txt", "userCopy0.txt"), giving
        // "report.userCopy0.txt"; "notes", which has no extension, gives "notes.userCopy0".
        string filename;
        int i = 0;

        do {
            filename = Path.ChangeExtension(fileName, "userCopy" + i.ToString() + Path.GetExtension(fileName));
            ++i;
        } while (context.GetChildElement(GetInternalPath(), filename) != null);

        return filename;
    }

    /// <summary>
    /// These four methods keep the list and childIndex in step and take no lock themselves;
    /// RootFolder.InitializeChildren calls them while holding structureLock.
    /// </summary>
    internal void AddSubdirectory(IDirectory directory) {
        GetSubdirectories().Add(directory);
        GetChildIndex().AddDirectory(directory);
    }

    internal void AddFile(IFile file) {
        GetFiles().Add(file);
        GetChildIndex().AddFile(file);
    }

    internal void RemoveSubdirectory(IDirectory directory) {
        GetSubdirectories().Remove(directory);
        GetChildIndex().RemoveDirectory(directory);
    }

    internal void RemoveFile(IFile file) {
        GetFiles().Remove(file);
        GetChildIndex().RemoveFile(file);
    }

    /// <summary>
    /// Konstruuje obiekt migawki katalogu (elementy dyskowe).
    /// </summary>
    public IDirectory CreateSnapshot() {
        // Holds both locks so the children and the status are captured together; true asks the
        // snapshot for the child elements, while CreateStateSnapshot passes false and locks only
        // the state.
        lock (structureLock) {
            lock (stateLock) {
                CFS.Nodes.Snapshots.DirectorySnapshot ds = new CFS.Nodes.Snapshots.DirectorySnapshot(this, true);

                return ds;
            }
        }
    }

    /// <summary>
    /// Konstruuje obiekt migawki katalogu (sam katalog).
    /// </summary>
    public IDirectory CreateStateSnapshot() {
        lock (stateLock) {
            CFS.Nodes.Snapshots.DirectorySnapshot ds = new CFS.Nodes.Snapshots.DirectorySnapshot(this, false);

            return ds;
        }
    }

    private bool NameChanged(IRemoteFileData current, IRemoteFileData updated) {
        // string.Equals is ordinal and case-sensitive, so a rename from "Docs" to "docs" counts as
        // a change.
        if (current.Name.Equals(updated.Name)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Aktualizuje pliki i katalogi we wewntrznej reprezentacji systemu dyskowego.
    /// </summary>
    protected bool UpdateChildren(ICollection<IRemoteFileData> remoteFiles) {
        // Matches each remote entry to a child by Id through childIndex. An unknown id creates and
        // adds a new child; a known id has its remote data replaced. Returns true if anything was
        // added or renamed; for example, one new folder plus a file renamed from a.txt to b.txt
        // gives true, while only a size change gives false. Children absent from remoteFiles are
        // left in place.
        IRemoteFileData temp = default(IRemoteFileData);
        bool l = false;

        foreach (IRemoteFileData kv in remoteFiles) {
            temp = kv;

            if (temp.IsFolder) {
                long id = temp.Id;

                IDirectory node = (IDirectory)GetChildIndex().FindElement(id);

                if (node == null) {
                    // The new child receives this node's IsSharedWithMeElement value.
                    CachedDirectory directory = new CachedDirectory(GetDataProvider(), context, this, temp, IsSharedWithMeElement, true);

                    AddSubdirectory(directory);
                    l = true;
                } else {
                    CachedDirectory kod = (CachedDirectory)node;

                    if (NameChanged(kod.GetRemoteData(), temp))
                        l = true;

                    // The remote data is replaced even when the name is unchanged, so fields such
                    // as dates and size follow the server.
                    kod.SetRemoteData(temp);
                }
            } else {
                long id = temp.Id;

                IFile node = (IFile)GetChildIndex().FindElement(id);

                if (node == null) {
                    CachedFile node2 = new CachedFile(context, this, temp);

                    AddFile(node2);
                    l = true;
                } else {
                    CachedFile node2 = node as CachedFile;

                    if (NameChanged(node2.GetRemoteData(), temp))
                        l = true;

                    node2.SetRemoteData(temp);
                }
            }
        }

        return l;
    }

    /// <summary>
    /// InitializeChildren runs before any lock is taken here; its result, which says whether the
    /// children changed, is what Refresh returns on success.
    /// </summary>
    public virtual bool Refresh() {
        try {
            bool l = InitializeChildren();
            lock (structureLock) {
                lock (stateLock) {
                    SetLastValidated(DateTime.Now);

                    // Refresh never clears Obsolete; only ClearIfObsolete moves a node from
                    // Obsolete back to NotObsolete.
                    if (GetCachingStatus() != CFS.Nodes.CachingStatus.Obsolete)
                        SetCachingStatus(CFS.Nodes.CachingStatus.Valid);
                }
            }
            return l;
        } catch (CacheLoadException) {
            // Only the status changes here; the old children stay until ClearIfObsolete removes
            // them.
            SetCachingStatus(CFS.Nodes.CachingStatus.Obsolete);
            return false;
        }
    }

    protected abstract bool InitializeChildren();

    public override void Accept(IFileSystemElementVisitor visitor) {
        visitor.Visit(this);
    }

    public void ClearIfObsolete() {
        lock (structureLock) {
            // Resets to NotObsolete, not Valid, so the node needs another Refresh to become Valid;
            // lastValidated and the loaded flag keep their values.
            if (GetCachingStatus() == CFS.Nodes.CachingStatus.Obsolete) {
                GetFiles().Clear();
                GetSubdirectories().Clear();
                SetCachingStatus(CFS.Nodes.CachingStatus.NotObsolete);
                GetChildIndex().Clear();
            }
        }
    }


    public abstract CachedElement FindChild(string name);
}
