using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using LorvaRex.RSync.RemoteActions.Upload;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote
{
    /// <summary>
    /// Remote action for adding of database backup file.
    /// </summary>
    internal class AddDatabaseBackupFileRemoteAction : AddFileRemoteAction
    {
        /// <summary>
        /// These three values are passed on only through the init package built in
        /// GenerateInitPackage.
        /// </summary>
        private long BackupInfoId { get; set; }
        private string BackupComment { get; set; }
        private AddDatabaseBackupFilePackage.DatabaseBackupType Type { get; set; }
        /// <summary>
        /// Instance of <see cref="AddDatabaseBackupFileRemoteAction"/>
        /// </summary>
        /// <param name="context">
        /// Execution context.
        /// </param>
        /// <param name="parentId">
        /// Parent id (-1 if first level in project).
        /// </param>
        /// <param name="fileName">
        /// File name.
        /// </param>
        /// <param name="localModificationDate">
        /// Last modification date (or <see cref="DateTime.MinValue"/> if unknown).
        /// </param>
        /// <param name="attributes">
        /// File attributes.
        /// </param>
        /// <param name="contentType">
        /// Content type.
        /// </param>
        /// <param name="localFileStream">
        /// Local file data input stream.
        /// </param>
        /// <param name="encryptionType">
        /// Decides what encryption will be applied to file on server.
        /// </param>
        /// <param name="streamDecoratorProvider">
        /// Stream decorator provider (!IMPORTANT).
        /// </param>
        /// <param name="compressPackages">
        /// If 'true' - package compression will be used.
        /// </param>
        public AddDatabaseBackupFileRemoteAction(ILoggedUserContext context, long parentId, string fileName,
            DateTime localModificationDate, byte attributes, string contentType, FileStream localFileStream,
            EncryptionType encryptionType, StreamDecoratorProvider streamDecoratorProvider, bool compressPackages,
            long backupInfoId, string backupComment, DBBackupType backupType)
            : base(context, parentId, fileName, localModificationDate, attributes, false, contentType, localFileStream,
            encryptionType, streamDecoratorProvider, compressPackages)
        {
            // A null comment is rejected, but an empty one is allowed; DoBackup always supplies an
            // empty comment.
            if (backupComment == null)
                throw new ArgumentNullException("backupComment");

            // The core backup type is mapped to the package's own enum; values other than Full and
            // Incremental are rejected before any upload starts.
            switch (backupType)
            {
                case DBBackupType.Full:
                    Type = AddDatabaseBackupFilePackage.DatabaseBackupType.Full;
                    break;

                case DBBackupType.Incremental:
                    Type = AddDatabaseBackupFilePackage.DatabaseBackupType.Incremental;
                    break;
                default:
                    throw new ArgumentException("Unknown backup type");
            }

            // The server backup id is taken as given and is not checked here.
            BackupInfoId = backupInfoId;
            BackupComment = backupComment;
        }

        /// <inheritdoc/>
        protected override RSyncLib.DataPackages.InitTaskPackages.UploadRequestPackage GenerateInitPackage()
        {
            // The encryption type travels to the server as one byte, so its enum values must fit
            // in a byte.
            return new AddDatabaseBackupFilePackage(ParentId, FileName, FileSize, _localModificationDate,
                _attributes, _contentType, (byte)_encryptionType, BackupInfoId, Type, BackupComment);
        }
    }
}
