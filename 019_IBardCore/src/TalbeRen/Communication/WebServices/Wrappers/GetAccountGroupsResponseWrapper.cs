/*
 * Converts a GetAccountGroupsResponse implicitly into a wrapper, passing its err block and g array
 * to the groups base.
 */
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetAccountGroupsResponseWrapper : AbstractUserGroupsResponseWrapper
    {
        private GetAccountGroupsResponseWrapper(GetAccountGroupsResponse response)
            : base(response.err, response.g)
        {
        }

        public static implicit operator GetAccountGroupsResponseWrapper(GetAccountGroupsResponse response)
        {
            return new GetAccountGroupsResponseWrapper(response);
        }
    }
}
