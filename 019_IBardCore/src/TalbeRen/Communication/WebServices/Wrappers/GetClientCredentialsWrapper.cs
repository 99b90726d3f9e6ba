/*
 * Builds an empty GetUserCredentials request; the implicit conversion returns that same instance.
 */
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetClientCredentialsWrapper
    {
        GetUserCredentials _guc;

        public GetClientCredentialsWrapper()
        {
            _guc = new GetUserCredentials();
        }

        public static implicit operator GetUserCredentials(GetClientCredentialsWrapper wrapper)
        {
            return wrapper._guc;
        }
    }
}
