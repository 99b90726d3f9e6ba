/*
 * Wraps a GetDatabaseBackupDetailsByIDResponse. The base keeps the error, and ToWrapper turns the
 * returned DBBackupDetails into a new IBardDatabaseBackupWrapper.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;
using IBardCore.Communication.WebServices.Wrappers;

internal sealed class DatabaseBackupDetailsResult2 : BackupResponseBase
{
    private DBBackupDetails details;

    private DatabaseBackupDetailsResult2(GetDatabaseBackupDetailsByIDResponse response) : base(response.err)
    {
        // The details are stored whatever the error code, so on error ToWrapper wraps whatever the
        // response carried.
        details = response.ret;
    }

    public IBardDatabaseBackupWrapper ToWrapper()
    {
        return new IBardDatabaseBackupWrapper(details);
    }

    public static implicit operator DatabaseBackupDetailsResult2(GetDatabaseBackupDetailsByIDResponse response)
    {
        return new DatabaseBackupDetailsResult2(response);
    }
}
