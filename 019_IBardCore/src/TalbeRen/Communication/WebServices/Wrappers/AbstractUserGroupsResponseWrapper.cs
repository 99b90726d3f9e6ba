/*
 * Exposes the string payload as Groups and always passes true for the last-part flag.
 */
using System.Collections.Generic;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class AbstractUserGroupsResponseWrapper : AbstractStringsWrapper
    {
        protected AbstractUserGroupsResponseWrapper(CymeVelWSError error, string[] groups)
            : base(error, groups, true)
        {
        }

        public ICollection<string> Groups
        {
            get { return _strings; }
        }
    }
}
