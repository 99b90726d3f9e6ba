/*
 * Holds the local session id with RenewLocalSession returning a string, and the SSO and CSM
 * session parameters with RenewSSOSession.
 */
using System;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace JalraNia.RemoteCommunication
{
    public interface IUserSessionMaintainer
    {
        String LocalSessionId { get; }
        String RenewLocalSession();
        ISSOSessionParameters SSOSession { get; }
        ISSOSessionParameters CSMSession { get; }
        void RenewSSOSession();
    }
}
