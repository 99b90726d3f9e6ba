/*
 * Leaner session contract with explicit Create and Close calls around a PackageOrientedStream.
 */
using System;
using System.Net.Sockets;
using RSyncLib;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface INetworkSessionV2 : IDisposable 
    {
        void Create();
        void Close();
        PackageOrientedStream BaseStream
        {
            get;
        }
    }
}
