/*
 * Remote action exposing a file hash as a string.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface IGetFileChecksumAction : IDisposable, IRemoteAction
    {
        String FileHash { get; }
    }
}
