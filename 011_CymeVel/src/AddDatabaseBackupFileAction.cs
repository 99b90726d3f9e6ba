using System;
using System.IO;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;
using LorvaRex.RSync.RemoteActions.Upload;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages;

sealed class AddDatabaseBackupFileAction : AddFileRemoteAction
{
    private long _backupInfoId;
    private string _backupHash;
    private AddDatabaseBackupFilePackage.DatabaseBackupType _dbType;

    public AddDatabaseBackupFileAction(Utils.ILoggedUserContext loggedUserContext, long parentId, string fileName, DateTime modificationDate, byte attributes, string contentType, FileStream fileStream, RemoteFileDescription remoteFileDescription, StreamDecoratorProvider decoratorProvider, long backupInfoId, string backupHash, DBBackupType dbType)
        : base(loggedUserContext, parentId, fileName, modificationDate, attributes, false, contentType, fileStream, remoteFileDescription, decoratorProvider)
    {
        // The hash is sent in the init package, so it must be present before the upload starts.
        if (backupHash == null)
        {
            throw new ArgumentNullException("backupHash cannot be null");
        }

        // Only Full and Diff map to a package type. Any other DBBackupType fails here, before any
        // package is built.
        switch (dbType)
        {
            case DBBackupType.Full:
                DBType = AddDatabaseBackupFilePackage.DatabaseBackupType.Full;
                break;
            case DBBackupType.Diff:
                DBType = AddDatabaseBackupFilePackage.DatabaseBackupType.Diff;
                break;
            default:
                throw new ArgumentException("backup type is not valid");
        }

        BackupInfoId = backupInfoId;
        BackupHash = backupHash;            
    }

    private long BackupInfoId
    {
        get
        {
            return _backupInfoId;
        }
        set
        {
            _backupInfoId = value;
        }
    }

    private string BackupHash
    {
        get
        {
            return _backupHash;
        }
        set
        {
            _backupHash = value;
        }
    }

    private AddDatabaseBackupFilePackage.DatabaseBackupType DBType
    {
        get
        {
            return _dbType;
        }
        set
        {
            _dbType = value;
        }
    }

    protected override UploadRequestPackage GenerateInitPackage()
    {
        // Encryption is narrowed to a byte for the package, so the enum's values must fit in 0 to
        // 255.
        return new AddDatabaseBackupFilePackage(ParentId, FileName, FileSize,
            _localModificationDate, _attributes, _contentType, (byte)RemoteFileDescription.Encryption, BackupInfoId, DBType, BackupHash);
    }
}
