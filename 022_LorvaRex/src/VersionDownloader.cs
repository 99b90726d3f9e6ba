/*
 * ValueEventArgs carries one int that is fixed at construction. DownloadPreviousVersionAction asks
 * for a specific earlier version of a file by file id and version id. It then receives the data
 * through the base class, which takes the local path, open mode and encryption settings.
 */
using System;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication.Actions;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

sealed class ValueEventArgs : EventArgs {
  readonly int value;
  public ValueEventArgs(int eventValue) {
    value = eventValue;
  }
  public int GetValue() {
    return value;
  }
}

sealed class DownloadPreviousVersionAction : FileDownloadRemoteAction {
  readonly long versionId;
  public DownloadPreviousVersionAction(ILoggedUserContext userContext, long fileId, long previousVersionId, string localPath, DownloadActionFileOpenMode openMode, EncryptionType encryptionType, StreamDecoratorProvider decoratorProvider)
    : base(userContext, fileId, localPath, openMode, encryptionType, decoratorProvider) {
    versionId = previousVersionId;
  }
  protected override void ProceedRequestInternal(PackageOrientedStream stream) {
    long fileId = GetFileId();
    // The version request must be sent before ReceiveFile reads the incoming data.
    stream.SendPackage(new DownloadPreviousFileVersionPackage(fileId, versionId));
    ReceiveFile(stream);
  }
}
