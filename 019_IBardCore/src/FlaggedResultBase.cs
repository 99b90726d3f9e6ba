/*
 * Base for responses that carry one boolean next to the error; IsFlagged() returns the flag the
 * subclass passed in.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal abstract class FlaggedResultBase : BackupResponseBase
{
    private bool isFlagged;

    protected FlaggedResultBase(IBardWSError error, bool flag) : base(error)
    {
        isFlagged = flag;
    }

    public bool IsFlagged()
    {
        return isFlagged;
    }
}
