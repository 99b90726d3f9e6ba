/*
 * Adds the part's syncDir flag to a file list result, read only on error code zero with a part
 * present; otherwise IsSyncDir() returns false.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal abstract class FileListResultBase : FileV2ListResultBase
{
    private readonly bool isSyncDir;

    protected FileListResultBase(IBardWSError error, FileV2ListPart part) : base(error, part)
    {
        if (base.ErrorCode == 0 && part != null)
        {
            isSyncDir = part.syncDir;
        }
    }

    public bool IsSyncDir()
    {
        return isSyncDir;
    }
}
