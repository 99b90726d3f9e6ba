/*
 * Creates or opens a named manual-reset event whose access rule grants the world SID full control,
 * so processes running under other accounts can open and signal it.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace RalvoRix
{
    public static class RemotingEventCreator
    {
        public static EventWaitHandle CreateCommonEvent(string name)
        {
            EventWaitHandleSecurity security = new EventWaitHandleSecurity();

            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null); 
            EventWaitHandleAccessRule rule = new EventWaitHandleAccessRule(everyone, EventWaitHandleRights.FullControl, AccessControlType.Allow); 
            security.AddAccessRule(rule);

            bool createdNew;
            // createdNew is discarded. If the name already exists, the existing event is opened,
            // and its current state stays as it is.
            return new EventWaitHandle(false, EventResetMode.ManualReset, name, out createdNew, security); 
        }
    }
}
