/*
 * Wraps a subusers reply. The implicit conversion passes err and s to the strings base with the
 * last-part flag fixed to true. Subusers exposes the stored collection, which is null when
 * ErrorCode is nonzero.
 */
using System.Collections.Generic;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetAccountSubusersResponseWrapper : AbstractStringsWrapper
    {
        protected GetAccountSubusersResponseWrapper(CymeVelWSError error, string[] subusers)
            : base(error, subusers, true)
        {
        }

        public ICollection<string> Subusers
        {
            get { return _strings; }
        }

        public static implicit operator GetAccountSubusersResponseWrapper(GetAccountSubusersResponse response)
        {
            return new GetAccountSubusersResponseWrapper(response.err, response.s);
        }
    }
}
