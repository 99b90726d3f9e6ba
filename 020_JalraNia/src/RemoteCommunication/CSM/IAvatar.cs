/*
 * Read-only avatar data as raw bytes, paired with its last modification time.
 */
using System;

namespace JalraNia.RemoteCommunication.CSM
{
    public interface IAvatar 
    {
        Byte[] Data { get; }
        DateTime LastModified { get; }
    }
}
