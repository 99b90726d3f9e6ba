/*
 * Remote action exposing the element id and the hash sum it sent.
 */
using System;



namespace JalraNia.RemoteCommunication.Actions.Upload
{
    public interface IUploadRemoteAction : IDisposable, IRemoteAction 
    {
        long Id { get; }
        String SentHashSum { get; }
    }
}
