/*
 * Renames a remote file or folder over an RSync package stream. It sends one rename package
 * holding the stored ID and new name, then reads the server's reply. Only when that reply parses
 * as a success package does it raise a thread-safe event carrying the same ID and name. If sending
 * or reading fails, the exception goes to the caller and no event is raised.
 */
using System;
using System.Net.Sockets;
using JalraNia.RemoteCommunication.Actions.Modify;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.Exceptions;
using Utils;
using Texts = LorvaRex.Properties.Texts;

sealed class ChangeFileNameAction : RSyncRemoteAction, IChangeFileNameAction
{
    public ChangeFileNameAction(ILoggedUserContext luc, long p_fileOrFolderID, string p_newName) 
            : base(luc)
    {
        this.p_newName = p_newName;
        this.p_fileOrFolderID = p_fileOrFolderID;
    }

    readonly ThreadSafeEventWrapper<FileNameChangedSuccessfullyEventArgs> fileNameChangedSuccessfully =
        new ThreadSafeEventWrapper<FileNameChangedSuccessfullyEventArgs>();

    long p_fileOrFolderID;
    string p_newName;

    public event EventHandler<FileNameChangedSuccessfullyEventArgs> FileNameChangedSuccessfully {
        add { fileNameChangedSuccessfully.AddHandler(value); }
        remove { fileNameChangedSuccessfully.RemoveHandler(value); }
    }

    protected void OnFileNameChangedSuccessfully(FileNameChangedSuccessfullyEventArgs e) {
        fileNameChangedSuccessfully.Raise(this, e);
    }

    protected override void ProceedRequestInternal(PackageOrientedStream p_stream) {
        p_stream.SendPackage(new ChangeFileNamePackage(p_fileOrFolderID, p_newName));
        try {
            // This constructor is the confirmation check. If it throws, the method ends before the
            // event below is raised.
            new OperationSuccessfulPackage(p_stream.ReadPackage());
            OnFileNameChangedSuccessfully(new FileNameChangedSuccessfullyEventArgs(p_fileOrFolderID, p_newName));
        } catch {
            throw;
        }
    }
}
