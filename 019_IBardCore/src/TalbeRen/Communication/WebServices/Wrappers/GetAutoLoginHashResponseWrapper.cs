/*
 * Wraps a web-login-hash reply and is created by implicit conversion. Hash is copied from the
 * response only when ErrorCode is zero and stays null otherwise.
 */
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetAutoLoginHashResponseWrapper : AbstractResponseWrapper
    {
        private string _hash;

        private GetAutoLoginHashResponseWrapper(GetWebLoginHashResponse response)
                    : base(response.err)
        {
            if (ErrorCode == 0)
            {
                _hash = response.hash;
            }
        }

        public static implicit operator GetAutoLoginHashResponseWrapper(GetWebLoginHashResponse response)
        {
            return new GetAutoLoginHashResponseWrapper(response);
        }

        public string Hash
        {
            get { return _hash; }
        }
    }
}
