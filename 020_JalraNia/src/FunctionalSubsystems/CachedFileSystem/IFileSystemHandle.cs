/*
 * Gives disposable access to one cached element, with reads that can refresh it first. The
 * GetContents and GetElement overloads take a RefreshPriority, and one also takes a date
 * condition. Refresh returns a bool, while RefreshAsync returns a WaitHandle for the caller to
 * wait on.
 */
using System;
using System.Threading;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IFileSystemHandle : IDisposable
    {
        IFileSystemElement GetChildIfExists(string elementName);
        InternalPath GetInternalPath();
        IBardVisualRemotePath GetRemotePath();
        IDirectory GetContents();
        IDirectory GetContents(RefreshPriority priority);
        IDirectory GetContents(RefreshPriority priority, DateTime? refreshCondition);
        IFileSystemElement GetElement();
        IFileSystemElement GetElement(RefreshPriority priority);
        bool Refresh(RefreshPriority priority);
        WaitHandle RefreshAsync(RefreshPriority priority);
        void Close();
        void Accept(IFileSystemElementVisitor visitor);
    }
}
