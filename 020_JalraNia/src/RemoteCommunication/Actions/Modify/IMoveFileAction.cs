/*
 * Remote action exposing an event that reports a moved file.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Modify
{
    public interface IMoveFileAction : IDisposable, IRemoteAction
    {
        event EventHandler<FileMovedEventArgs> FileMoved;
    }
}
