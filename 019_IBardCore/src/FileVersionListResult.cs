/*
 * Base for results that hold one page of file versions, wrapping each version and remembering
 * whether this page is the last.
 */
using System.Collections.Generic;
using IBardCore.Communication.WebServices.Wrappers;
using IBardCore.OnlineBackup;

internal abstract class FileVersionListResult : BackupResponseBase
{
    private ICollection<IBardFileVersionWrapper> versions;

    private bool lastPart;

    protected FileVersionListResult(IBardWSError err, FileVersionListPart part) : base(err)
    {
        // On error, versions stays null, lastPart stays false, and part is never read.
        if (ErrorCode == 0)
        {
            versions = new List<IBardFileVersionWrapper>();
            // A null version array yields an empty list.
            if (part.versions != null)
            {
                foreach (FileVersion version in part.versions)
                {
                    versions.Add(new IBardFileVersionWrapper(version));
                }
            }
            lastPart = part.lastPart;
        }
    }

    public ICollection<IBardFileVersionWrapper> GetVersions()
    {
        return versions;
    }

    public bool IsLastPart()
    {
        return lastPart;
    }
}
