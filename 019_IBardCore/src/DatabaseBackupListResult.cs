/*
 * Wraps one page of database backup descriptors, keeping the error, the descriptors and whether
 * this page is the last.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using IBardCore.OnlineBackup;

internal sealed class DatabaseBackupListResult : BackupResponseBase
{
    private ICollection<DBBackupDescriptor> descriptors;
    private bool isLastPart;

    private DatabaseBackupListResult(GetDatabaseBackupDetailsListResponse response) : base(response.Error)
    {
        // Descriptors is read without checking the error, so the response needs a non-null
        // Descriptors part even on error.
        isLastPart = response.Descriptors.lastPart;
        // A null backupDetails array becomes an empty list, so Descriptors() never returns null.
        descriptors = (response.Descriptors.backupDetails != null ? response.Descriptors.backupDetails.ToList() : new List<DBBackupDescriptor>());
    }

    public ICollection<DBBackupDescriptor> Descriptors()
    {
        return descriptors;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }

    public static implicit operator DatabaseBackupListResult(GetDatabaseBackupDetailsListResponse response)
    {
        return new DatabaseBackupListResult(response);
    }
}
