/*
 * Gives the URL set, a liveness check, SSO logon from plain credentials returning session
 * parameters, and ChangeAddress.
 */
using System;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace JalraNia.RemoteCommunication
{
    public interface IStaticDataProvider
    {
        IURLs GetUrlsByLang();
        Boolean IsAlive();
        ISSOSessionParameters LogOnToSSO(IPlainAuthCredentials authCredentials);
        void ChangeAddress();
    }
}
