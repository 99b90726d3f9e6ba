/*
 * Base for paged FileV2 list results: on error code zero it wraps each file of the part and keeps
 * the last-part flag.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Collections.Generic;
using IBardCore.OnlineBackup;
using IBardCore.Communication.WebServices.Wrappers;

internal abstract class FileV2ListResultBase : BackupResponseBase
{
    private readonly ICollection<IBardFileWrapper> files;
    private readonly bool isLastPart;

    protected FileV2ListResultBase(IBardWSError error, FileV2ListPart part) : base(error)
    {
        // On success the part must be non-null; on error Files() stays null and IsLastPart() stays
        // false.
        if (base.ErrorCode == 0)
        {
            files = new List<IBardFileWrapper>();
            if (part.file != null)
            {
                foreach (FileV2 file in part.file)
                {
                    // Adding a FileV2 to this list relies on a conversion from FileV2 to
                    // IBardFileWrapper.
                    files.Add(file);
                }
            }
            isLastPart = part.lastPart;
        }
    }

    public ICollection<IBardFileWrapper> Files()
    {
        return files;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }
}
