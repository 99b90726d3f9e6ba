/*
 * Builds a GetDirChildIds request for a directory id, optionally continuing after lastId, and
 * converts implicitly to that request.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class DirChildIdsHolder
{
    private GetDirChildIds request;

    public DirChildIdsHolder(long dirId, long? lastId)
    {
        request = new GetDirChildIds();
        request.dirId = dirId;
        // Without lastId, lastIdSpecified stays false, so the XML serializer omits lastId; with a
        // value, both the flag and the id are set.
        if (!lastId.HasValue)
        {
            request.lastIdSpecified = false;
        }
        else
        {
            request.lastIdSpecified = true;
            request.lastId = lastId.Value;
        }
    }

    public static implicit operator GetDirChildIds(DirChildIdsHolder holder)
    {
        return holder.request;
    }
}
