using System.Globalization;
using System.Resources;

namespace CymeVel.SQLServerDatabaseBackup
{
    /// <summary>
    /// The names of the local database's tables and columns that the SQL of this part is built
    /// from (the scripts in ResourceStrings.resx create them).
    /// </summary>
    internal static class SQLStatementCategory
    {
        internal static class DatabaseBackup
        {
            public const string Database_Backup_Schedule_Table = "database_backup_schedule";
            public const string Database_Backup_Schedule_min_backup_interval_Column = "min_backup_interval";
        }
    }

    /// <summary>
    /// Texts of this part's errors. The texts are lost: the table is empty, so they are null.
    /// </summary>
    internal static class St
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("CymeVel.SQLServerDatabaseBackup.Properties.St", typeof(St).Assembly);
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ProgramDatabaseNotExistsError
        {
            get { return ResourceManager.GetString("ProgramDatabaseNotExistsError", Culture); }
        }
    }

    /// <summary>
    /// Texts of argument errors. The texts are lost (the table is empty): a missing argument is
    /// then named by itself.
    /// </summary>
    internal static class StringsResource
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("CymeVel.SQLServerDatabaseBackup.Properties.StringsResource", typeof(StringsResource).Assembly);
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ctorParameterCannotBeNull(string parameterName)
        {
            string text = ResourceManager.GetString("ctorParameterCannotBeNull", Culture);
            return text == null ? parameterName : string.Format(text, parameterName);
        }

        internal static string dbBackupUploadTTIsNotHiderable
        {
            get { return ResourceManager.GetString("dbBackupUploadTTIsNotHiderable", Culture); }
        }
    }
}

namespace RalvoRix.ErrorNotification
{
    /// <summary>
    /// Keys of error texts.
    /// </summary>
    internal static class LocalizationKeys
    {
        internal static class Implementation
        {
            internal static class SqlServerDBBackup
            {
                public const string DatabaseBackupTaskShouldntBeNull = "Implementation.SqlServerDBBackup.DatabaseBackupTaskShouldntBeNull";
            }
        }
    }
}

namespace RalvoRix.Resources
{
    /// <summary>
    /// Texts of the crash-recovery factories. The texts are lost: the table is empty, so they are
    /// null.
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("RalvoRix.Resources.Strings", typeof(Strings).Assembly);
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string UploaderRecoveryFactory_Exception_ImposibruioInitializeRecoveryInfoWithState
        {
            get { return ResourceManager.GetString("UploaderRecoveryFactory_Exception_ImposibruioInitializeRecoveryInfoWithState", Culture); }
        }
    }
}

namespace CymeVel.SQLServerDatabaseBackup
{
    /// <summary>
    /// Codes that the transfer group's log takes with a logged exception.
    /// </summary>
    internal static class CommonErrorCode
    {
        public const int NoErrorSpecified = 0;
    }
}
