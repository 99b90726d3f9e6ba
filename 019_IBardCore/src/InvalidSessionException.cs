/*
 * Maps an exception code to its message text; only InvalidSession is supported, and any other code
 * throws ArgumentException.
 */
using System;

[Serializable]
internal sealed partial class InvalidSessionException : JalraNia.RemoteCommunication.Exceptions.RemoteException
{
    private static string GetErrorMessage(IBardCore.Communication.WebServices.ExceptionCode code) {

        if (code == IBardCore.Communication.WebServices.ExceptionCode.InvalidSession) return IBardCore.Resource.LOE_InvalidSession;

        throw new ArgumentException("specified parameter is not supported");
    }
}
