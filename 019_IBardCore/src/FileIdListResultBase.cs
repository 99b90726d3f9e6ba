/*
 * Base for paged file id results: it keeps the error, the ids of one part and whether that part is
 * the last.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Collections.Generic;
using IBardCore.OnlineBackup;

internal abstract class FileIdListResultBase : BackupResponseBase
{
    private ICollection<long> fileIds;
    private bool isLastPart;

    protected FileIdListResultBase(IBardWSError error, FileIdListPart part) : base(error)
    {
        // A missing part is allowed only with a nonzero error code; FileIds() then returns null
        // and IsLastPart() returns false.
        if (part == null)
        {
            if (error.code == 0)
            {
                throw new ArgumentException(StringResolver.GetString(627447136));
            }
        }
        else
        {
            if (part.fid != null)
            {
                fileIds = part.fid;
            }
            else
            {
                // A null fid array becomes an empty one, so a present part always yields a
                // non-null collection.
                fileIds = new long[0];
            }
            isLastPart = part.lastPart;
        }
    }

    public ICollection<long> FileIds()
    {
        return fileIds;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }
}
