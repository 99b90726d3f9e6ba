/*
 * These are shared helpers that package saved credentials as base64-encoded JSON, act on a
 * finished or cancelled download task, compare and trim path strings, and tie a release action to
 * disposal. The transfer-task runner subscribes to a task's Updated event and keeps a flag under a
 * lock, so its launch step happens at most once. The resource keeper runs its acquire delegate in
 * the constructor and its release delegate on the first Dispose. The file item types at the end
 * declare accessors and setters for item data, with no logic of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security;
using System.Text;
using System.Web.Services;
using RalvoRix;
using RalvoRix.Paths;
using IBardCore.Communication.Shell;
using JalraNia;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using Language;
using Newtonsoft.Json;
using Utils;

namespace IBardCore
{
    [Serializable]
    public class SSOSavedCredentials
    {
        [JsonProperty] public string SSOHash { get; private set;}
        [JsonProperty] public string Alt { get; private set; }
        [JsonProperty] public string OldAlt { get;  private set; }

        /// <summary>
        /// This reverses ToString: base64 to bytes, bytes to a UTF-8 JSON string, then JSON to an
        /// object. The JsonProperty attributes let Newtonsoft fill the private setters. Text that
        /// is not valid base64 makes Convert.FromBase64String throw.
        /// </summary>
        public static SSOSavedCredentials Create(string encoded)
        {
            return JsonConvert.DeserializeObject<SSOSavedCredentials>(Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
        }
        /// <summary>
        /// The output can be given back to Create to rebuild an equal object.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this)));
        }
    }
    public class TaskCompletionProcessRunner : MarshalByRefObject, ITaskCompletionProcessRunner
        /*
         * sets a file to read-only before running it when the task is finished.
         */
    {
        private readonly string fileToRunPath;
        private bool isPerformedBefore;
        private readonly IGuiProvider guiProvider;
        private readonly object monitor = new object(); //lock monitor

        public TaskCompletionProcessRunner(string fileToRunPath, IGuiProvider guiProvider)
        {
            this.guiProvider = guiProvider;
            this.fileToRunPath = fileToRunPath;
        }


        /// <summary>
        /// The task must be a local-execute download, or an ArgumentException is thrown before
        /// anything is subscribed.
        /// </summary>
        public void AttachTo(ITransferTask task)
        {
            if (task.Action != TransferAction.ExecuteLocally)
                throw new ArgumentException(Resource.FEM_TaskExecuteLocally);
            else if (task.Direction != TransferDirection.Download)
                throw new ArgumentException(Resource.FEM_TaskDownload);
            task.Updated += task_Updated;
            // If the task has already finished, the handler is called directly with a null sender,
            // so the launch does not wait for another Updated event.
            if (task.Status == TransferStatus.Finished)
                task_Updated(null, new TransferTaskUpdatedEventArgs(task));
        }

        public void task_Updated(object sender, TransferTaskUpdatedEventArgs e)
        {
            // The lock and the isPerformedBefore flag make sure the file is started only once.
            // This holds even when Finished is reported both from AttachTo and from the event, or
            // on several threads.
            lock (monitor)
            {
                TransferStatus status = e.Task.Status;
                if (status == TransferStatus.Finished && !isPerformedBefore)
                {
                    isPerformedBefore = true;
                    // SetAttributes replaces the file's existing attributes with exactly ReadOnly
                    // and Temporary.
                    File.SetAttributes(fileToRunPath,
                        FileAttributes.ReadOnly | FileAttributes.Temporary);
                    try
                    {
                        Process.Start(fileToRunPath);
                    }catch(Win32Exception ex)
                    {
                        // Only Win32Exception is turned into a message; any other exception from
                        // Process.Start propagates to the caller.
                        guiProvider.ShowMessage(ex.Message);
                    }
                }
                else if (status == TransferStatus.Cancelled)
                {
                    try
                    {
                        // A cancelled task removes the whole folder that holds the file,
                        // recursively, and ignores any failure. This runs on every Cancelled
                        // update, not just the first.
                        new FileInfo(fileToRunPath).Directory.Delete(true);
                    } catch {}
                }
            }
        }

    }
    
}

namespace IBardCore.Utils
{
    public class General
    {
        /// <summary>
        /// Is elementPath a path inside (possibly a grandparent) of maybeParentPath
        /// </summary>
        /// <param name="elementPath"></param>
        /// <param name="maybeParentPath"></param>
        /// <returns></returns>
        public static bool IsPathParent(string elementPath, string maybeParentPath)
        {
            // The match ignores case. The prefix counts as a parent only at a separator boundary.
            // For example, "C:\a\b" under "C:\a" is true because the next character is '\'.
            // "C:\ab" under "C:\a" is false. "C:\a\x" under "C:\a\" is true because the parent
            // ends with a separator. An element shorter than the parent is always false.
            if (elementPath.Equals(maybeParentPath, StringComparison.OrdinalIgnoreCase))
                return true;
            else if(elementPath.Length > maybeParentPath.Length)
            {
                if (elementPath.Substring(0, maybeParentPath.Length).Equals(maybeParentPath, StringComparison.OrdinalIgnoreCase))
                    return (maybeParentPath[maybeParentPath.Length - 1] == Path.DirectorySeparatorChar)  || (elementPath[maybeParentPath.Length] == Path.DirectorySeparatorChar);
            }
            return false;
        }

        /// <summary>
        /// Trimps a <see paramref="prefix"/> from string, 
        /// throws an an exception if the string does not start with the specified prefix.
        /// </summary>
        /// <param name="s">String to trim</param>
        /// <param name="prefix">Prefix to trim</param>
        /// <returns></returns>
        public static string TrimPrefix(string s, string prefix)
        {
            // StartsWith without a comparison argument uses culture-sensitive matching. An empty
            // prefix returns s unchanged.
            if(!s.StartsWith(prefix))
                throw new Exception(StringResolver.GetString(627444748));
            return s.Substring(prefix.Length);
        }

        public static void OpenUrl(string url)
        {
            try
            {
                // The url is passed to Process.Start, and any exception it throws is discarded.
                Process.Start(url);
            }
            catch
            {
                // Starting a browser is really non-critical, so fail
                // silently...
                return;
            }
        }
    }
    public class ResourceKeeper : IDisposable
    {
        public delegate void ResourceOperation();
        private readonly ResourceOperation resourceReleaser;
        /// <summary>
        /// The releaser runs only when CheckFirstTime returns true, so a second Dispose call does
        /// nothing.
        /// </summary>
        private readonly ThreadSafeDisposeController disposeController = new ThreadSafeDisposeController();


        /// <summary>
        /// The releaser is stored before acquisition runs. If the acquire delegate throws, no
        /// instance is returned, so there is nothing to dispose and release never runs.
        /// </summary>
        public ResourceKeeper(ResourceOperation resourceAcquisitor, ResourceOperation resourceReleaser)
        {
            this.resourceReleaser = resourceReleaser;
            resourceAcquisitor();
        }

        public void Dispose()
        {

            if (disposeController.CheckFirstTime())
                resourceReleaser();
        }

    }

}

/// <summary>
/// Each member here returns one piece of a file item's data: shell ID data, index, kind, label,
/// offset, handle value and several internal paths.
/// </summary>
internal interface IFileItemData
{
    PidlData GetPidl();

    int GetIndex();

    uint GetCookie();

    byte GetKind();

    string GetLabel();

    bool IsPinned();

    long GetOffset();

    ulong GetHandleValue();

    InternalPath GetInternalPath();

    FileSystemHandleReference GetHandleReference();

    InternalPath GetPath();

    InternalPath CorrespondingTargetFolderInternalPath { get; }
}

/// <summary>
/// The error is passed to the BackupResponseBase constructor, and subclasses supply every item
/// property through the abstract methods below.
/// </summary>
internal abstract class FileItemBase : BackupResponseBase
{
    protected FileItemBase(IBardCore.OnlineBackup.IBardWSError error) : base(error) { }

    public abstract long GetSizeInBytes();

    public abstract string GetName();

    public abstract DateTime GetExpiryDate();

    public abstract string GetFullPath();

    public abstract string GetDisplayName();

    public abstract bool IsReadOnly();

    public abstract bool IsHidden();

    public abstract bool IsFolder();

    public abstract string GetParentPath();

    public abstract string GetExtension();

    public abstract bool CanRead();

    public abstract bool CanWrite();

    public abstract bool IsPartner();

    public abstract bool IsShared();

    public abstract bool IsSynchronized();

    public abstract bool IsLocked();

    public abstract bool IsOnline();

    public abstract bool IsApiEnabled();

    public abstract long GetRevision();

    public abstract int GetPriority();

    public abstract short GetFlags();

    public abstract string[] GetTags();

    public abstract string[] GetAliases();

    public abstract string[] GetChildNames();

    public abstract string[] GetPathSegments();

    public abstract IDictionary<string, string> GetComputers();

    public abstract IBardVisualRemotePath GetRemotePath();
}

/// <summary>
/// These setters fill in item fields and correspond to several getters declared on IFileItemData.
/// </summary>
internal interface IItemWriter
{
    void SetPidl(PidlData pidl);

    void SetInternalPath(InternalPath path);

    void SetIndex(int index);

    void SetKind(byte kind);

    void SetData(byte[] data);

    void SetState(byte state);

    void SetLength(long length);

    void SetLabel(string label);
}
