/*
 * Generic crash-recovery factory that claims recovery records of exactly type T. It initialises
 * each one with the SQL Server backup feature given to the constructor.
 */
namespace CymeVel.SQLServerDatabaseBackup.CrashRecovery.Factories
{
    using System;
    using JalraNia.CrashRecovery;
    using JalraNia.FunctionalSubsystems.DatabaseBackup;
    using JalraNia.FunctionalSubsystems.TransferTasksManagement;
    using RalvoRix.Resources;

    /// <summary>
    /// The class constraint is what lets Initialize cast with as.
    /// </summary>
    public class SQLServerDatabaseBackupRecoveryFactory<T> : ICrashRecoveryFactory 
        where T : class, ISQLBackupOperationInfo
    {
        #region Fields
        /// <summary>
        /// Protected so that subclasses overriding Initialize can reach the feature.
        /// </summary>
        protected readonly ISQLServerBackupFeature _sqlServerBackupFeature;
        #endregion

        #region Constructors

        public SQLServerDatabaseBackupRecoveryFactory(ISQLServerBackupFeature sqlServerBackupFeature)
        {
            if(sqlServerBackupFeature == null)
            {
                throw new ArgumentNullException("sqlServerBackupFeature");
            }
            
            _sqlServerBackupFeature = sqlServerBackupFeature;
        }
        #endregion

        #region ICrashRecoveryFactory Members

        public bool CanHandleType(Type t)
        {
            return t.Equals(typeof(T));
        }

        /// <summary>
        /// Virtual so a subclass can add steps. A null record or one that is not a T throws
        /// InvalidOperationException rather than being skipped.
        /// </summary>
        public virtual void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            if (crashRecoveryInfo is T)
            {
                T recoveryInfo = (crashRecoveryInfo as T);

                recoveryInfo.InitializeInfo(_sqlServerBackupFeature);
            }
            else
            {
                throw new InvalidOperationException(Strings.UploaderRecoveryFactory_Exception_ImposibruioInitializeRecoveryInfoWithState);
            }
        }

        #endregion
    }
}
