using System;

namespace IBardCore.Communication.WebServices
{
    /// <summary>
    /// The error part every service reply carries; Consumer maps ErrorCode to an exception.
    /// </summary>
    public interface IResponseWrapper
    {
        int ErrorCode { get; }
        string ErrorDescription { get; }
        Guid? ErrorGuid { get; }
    }
}
