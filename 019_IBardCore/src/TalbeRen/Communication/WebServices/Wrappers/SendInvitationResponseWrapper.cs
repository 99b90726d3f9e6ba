/*
 * Wraps a send-invitation reply that carries only the common error block; it is reached through
 * implicit conversion.
 */
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class SendInvitationResponseWrapper : AbstractResponseWrapper
    {
        private SendInvitationResponseWrapper(SendInvitationResponse response)
            : base(response.err)
        {
        }

        public static implicit operator SendInvitationResponseWrapper(SendInvitationResponse response)
        {
            return new SendInvitationResponseWrapper(response);
        }
    }
}
