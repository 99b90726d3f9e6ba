/*
 * Wraps a user-credentials reply. On success, meaning an ErrorCode of zero, the cred block must be
 * present and becomes a ClientCredentialsWrapper built from its e and l fields. A successful reply
 * without cred throws ArgumentException. An error reply leaves Credentials null.
 */
using System;
using TalbeRen.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetClientCredentialsResponseWrapper : AbstractResponseWrapper
    {
        private ClientCredentialsWrapper _credentials;

        private GetClientCredentialsResponseWrapper(GetUserCredentialsResponse response)
            : base(response.err)
        {
            if (this.ErrorCode == 0)
            {
                if (response.cred == null)
                {
                    throw new ArgumentException("response");
                }
                _credentials = new ClientCredentialsWrapper(response.cred.e, response.cred.l);
            }
        }

        public static implicit operator GetClientCredentialsResponseWrapper(GetUserCredentialsResponse response)
        {
            return new GetClientCredentialsResponseWrapper(response);
        }

        public IWSClientCredentials Credentials
        {
            get { return _credentials; }
        }
    }
}
