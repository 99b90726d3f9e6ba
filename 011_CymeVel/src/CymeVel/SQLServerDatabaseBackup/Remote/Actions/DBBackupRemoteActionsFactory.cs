/*
 * Builds the remote action objects for the database backup feature without running them. Every
 * action receives the logged user context given to the constructor. The file upload action also
 * receives a stream decorator provider looked up by encryption type, and a compression flag from
 * the compression feature.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Upload;
using LorvaRex.RSync.RemoteActions.Synchronization;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Actions
{
    /// <summary>
    /// Actions factory for database backup feature.
    /// </summary>
    internal class DBBackupRemoteActionsFactory : IDBBackupRemoteActionsFactory
    {
        /// <summary>
        /// Set once in the constructor and shared by every action created here.
        /// </summary>
        private IPackageCompressionFeature _compressionFeature;
        private IStreamDecoratorProviderFactory _factory;
        private ILoggedUserContext _userContext;
        /// <summary>
        /// Instance of <see cref="DBBackupRemoteActionsFactory"/>.
        /// </summary>
        /// <param name="context">
        /// Execution context.
        /// </param>
        /// <param name="factory">
        /// Stream decorator provider factory.
        /// </param>
        /// <param name="compressionFeature">
        /// Package compression feature.
        /// </param>
        public DBBackupRemoteActionsFactory(ILoggedUserContext context, IStreamDecoratorProviderFactory factory,
            IPackageCompressionFeature compressionFeature)
        {
            _factory = factory;
            _compressionFeature = compressionFeature;
            _userContext = context;
        }

        /// <inheritdoc/>
        public IAddRemoteAction CreateAddDatabaseBackupAction(long parentId, string fileName, long fileSize,
            DateTime localModificationDate, byte attributes, string contentType, FileStream localFileStream,
            EncryptionType encryptionType, bool compressPackages, long backupInfoIdOnServer, string backupComment,
            DBBackupType type)
        {
            // The provider is obtained from the same encryption type that is passed to the action.
            // The compression flag passed on is the result of EnsureAvaliability(true) on the
            // compression feature.
            return new AddDatabaseBackupFileRemoteAction(_userContext, parentId, fileName, localModificationDate,
                attributes, contentType, localFileStream, encryptionType, _factory.GetProvider(encryptionType), 
                _compressionFeature.EnsureAvaliability(true), backupInfoIdOnServer, backupComment, type);
        }

        /// <inheritdoc/>
        public ISetUpDatabaseBackupRemoteAction CreateSetUpDatabaseBackup(string userSid, string serverName,
            string databaseName, uint maxBackupsAmount, string scheduleName)
        {
            // The server-side id for the new backup task is only known after this action runs; it
            // reads the id from the server's reply.
            return new SetUpNewDatabaseBackupRemoteAction(_userContext, userSid, serverName, databaseName,
                maxBackupsAmount, scheduleName);
        }

        /// <inheritdoc/>
        public IRemoveDatabaseBackupRemoteAction CreateRemoveDatabaseBackup(ulong backupId)
        {
            // These actions carry only the server-side backup id, plus the new limit for the
            // update.
            return new RemoveDatabaseBackupRemoteAction(_userContext, backupId);
        }

        /// <inheritdoc/>
        public IUpdateDatabaseBackupRemoteAction CreateUpdateDatabaseBackup(ulong backupId, uint maxBackupLimit)
        {
            return new UpdateDatabaseBackupRemoteAction(_userContext, backupId, maxBackupLimit);
        }

        public IRemoteAction CreateUpdateDbBackupScheduleAction(ulong dbTaskId, string scheduleName)
        {
            // The id is cast to long. Outside a checked context, ids above long.MaxValue wrap to
            // negative values.
            return new UpdateDbBackupScheduleAction(_userContext, (long)dbTaskId, scheduleName);
        }
    }

}
