/*
 * Holds one part of a synchronized file list. On error code zero it keeps the part's files and
 * last-part flag, so the part must be non-null then.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Collections.Generic;
using IBardCore.OnlineBackup;

internal class SynchronizedFileListResult : BackupResponseBase
{
    private ICollection<SynchronizedFile> files;
    private bool isLastPart;

    protected SynchronizedFileListResult(IBardWSError error, SynchronizedFileListPart part) : base(error)
    {
        if (base.ErrorCode == 0)
        {
            // A null sFile becomes an empty list; on error Files() returns null.
            if (part.sFile != null)
            {
                files = part.sFile;
            }
            else
            {
                files = new List<SynchronizedFile>();
            }
            isLastPart = part.lastPart;
        }
    }

    public ICollection<SynchronizedFile> Files()
    {
        return files;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }
}
