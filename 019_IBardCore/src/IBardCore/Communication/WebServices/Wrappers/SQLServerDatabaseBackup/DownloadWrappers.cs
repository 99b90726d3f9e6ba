/*
 * Builds the request objects for the backup-detail and backup-file download calls from plain
 * arguments. Each wrapper fills its request once in the constructor, and its implicit conversion
 * returns that same instance, so repeated conversions of one wrapper share a single request
 * object.
 */
using IBardCore.OnlineBackup;

namespace IBardCore.Communication.WebServices.Wrappers.SQLServerDatabaseBackup
{
    public class GetDatabaseBackupDetailsByIDWrapper
    {

        private GetDatabaseBackupDetailsByID _ctx;

        public GetDatabaseBackupDetailsByIDWrapper(long backupId)
        {
            _ctx = new GetDatabaseBackupDetailsByID();
            _ctx.backupId = backupId;
            // Sets the flag paired with backupId, following the XmlSerializer pattern in which an
            // optional value-type field is sent only when its Specified flag is true.
            _ctx.backupIdSpecified = true;
        }

        public static implicit operator GetDatabaseBackupDetailsByID(GetDatabaseBackupDetailsByIDWrapper wrapper)
        {
            return wrapper._ctx;
        }

    }
    public class GetDatabaseBackupDetailsByNamesWrapper
    {

        private GetDatabaseBackupDetailsByNames _ctx;

        public GetDatabaseBackupDetailsByNamesWrapper(string servName, string dbName)
        {
            _ctx = new GetDatabaseBackupDetailsByNames();
            _ctx.servName = servName;
            _ctx.dbName = dbName;
        }

        public static implicit operator GetDatabaseBackupDetailsByNames(GetDatabaseBackupDetailsByNamesWrapper wrapper)
        {
            return wrapper._ctx;
        }

    }


    public class GetDatabaseBackupFileByIdWrapper
    {

        private GetDatabaseBackupFile _ctx;

        /// <summary>
        /// The file id is stored in the request's backupId field.
        /// </summary>
        public GetDatabaseBackupFileByIdWrapper(long fileID)
        {

            _ctx = new GetDatabaseBackupFile();
            _ctx.backupId = fileID;

        }

        public static implicit operator GetDatabaseBackupFile(GetDatabaseBackupFileByIdWrapper wrapper)
        {
            return wrapper._ctx;
        }

    }
}
