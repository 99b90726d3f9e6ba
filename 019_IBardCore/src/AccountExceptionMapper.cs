/*
 * Turns an ExceptionCode into an AccountException whose message is a resource string. Only
 * AccountNotActivated and AccountNotFound have messages.
 */
using System;
using IBardCore.Communication.WebServices;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;

[Serializable()]
internal sealed class AccountExceptionMapper : AccountException
{
    public AccountExceptionMapper(ExceptionCode code)
        : base(GetMessageFor(code))
    {
    }

    /// <summary>
    /// Deserialization constructor of the standard ISerializable pattern, needed because the class
    /// is marked Serializable.
    /// </summary>
    private AccountExceptionMapper(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }

    private static string GetMessageFor(ExceptionCode code)
    {
        switch (code)
        {
            case ExceptionCode.AccountNotActivated:
                return IBardCore.Resource.LOE_AccountNotActivated;
            case ExceptionCode.AccountNotFound:
                return IBardCore.Resource.LOE_AccountNotFound;
            // Any other code throws ArgumentException while the base constructor argument is
            // computed, so no exception object is built.
            default:
                throw new ArgumentException(StringResolver.GetString(627447157));
        }
    }
}
