using System;
using System.Data;
using System.IO;
using IBardSQLServerRestoreTool.Exceptions;
using IBardSQLServerRestoreTool.ViewModel;
using Microsoft.SqlServer.Management.Smo;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// Checks the backup files on the target server before anything is restored: each file can be
    /// opened and is of the expected type (RESTORE HEADERONLY), its version is one the server can
    /// restore, it verifies (RESTORE VERIFYONLY), and a differential one belongs to the same family
    /// as the full one and is based on that very full backup (its differential base LSN is the full
    /// backup's checkpoint LSN).
    /// </summary>
    class VerifyBackupFilesAction : BaseAction
    {
        readonly Server _server;

        public VerifyBackupFilesAction(Server server)
            : base(Properties.Resources.BackupFilesValidationInProgress)
        {
            _server = server;
        }

        protected override void Execute()
        {
            var source = VMsContainer.GetVM<SourceSelectionStepVM>();
            DataRow full = Verify(source.FullBackup, BackupType.Full);
            Progress = 50;
            if (source.UseDifferential && !string.IsNullOrEmpty(source.DiffBackup))
            {
                DataRow diff = Verify(source.DiffBackup, BackupType.Differential);
                if (!Equals(diff[(int)RestoreBackupHeaderColumns.FamilyGUID], full[(int)RestoreBackupHeaderColumns.FamilyGUID]))
                {
                    throw new IncompatibleFamilyException(null);
                }
                if (!Equals(diff[(int)RestoreBackupHeaderColumns.DifferentialBaseLSN], full[(int)RestoreBackupHeaderColumns.CheckpointLSN])
                    || !Equals(diff[(int)RestoreBackupHeaderColumns.DifferentialBaseGUID], full[(int)RestoreBackupHeaderColumns.BackupSetGUID]))
                {
                    throw new GivenDiffFileNotApplicableException();
                }
            }
        }

        /// <summary>Returns the header of the file's backup set.</summary>
        DataRow Verify(string path, BackupType expectedType)
        {
            try
            {
                File.OpenRead(path).Dispose();
            }
            catch (UnauthorizedAccessException e)
            {
                throw new NoPrivilagesToOpenFileException(e);
            }

            var restore = new Restore();
            restore.Devices.AddDevice(path, DeviceType.File);
            DataRow header = restore.ReadBackupHeader(_server).Rows[0];
            if (Convert.ToInt32(header[(int)RestoreBackupHeaderColumns.BackupType]) != (int)expectedType)
            {
                throw new WrongBackupFileTypeException();
            }
            int backupMajor = Convert.ToInt32(header[(int)RestoreBackupHeaderColumns.SoftwareVersionMajor]);
            if (backupMajor > _server.VersionMajor)
            {
                string backupVersion = string.Format("{0}.{1}.{2}", backupMajor,
                    header[(int)RestoreBackupHeaderColumns.SoftwareVersionMinor], header[(int)RestoreBackupHeaderColumns.SoftwareVersionBuild]);
                throw new BackupVersionNotCompatibleException(backupVersion, _server.VersionString);
            }
            string errorMessage;
            if (!restore.SqlVerify(_server, out errorMessage))
            {
                throw new BackupFileVerificationFailedException(errorMessage);
            }
            return header;
        }
    }
}
