/*
 * Describes an element on the remote side: its path, name, modification date, revision and the
 * status of its last transfer.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface IRemoteElement 
    { 
        IBardVisualRemotePath RemotePath { get; }
        DateTime ModificationDate { get; } 
        string Name { get; } 
        long Revision { get; }
        LastTransferStatus LastTransferStatus { get; }
    }
}
