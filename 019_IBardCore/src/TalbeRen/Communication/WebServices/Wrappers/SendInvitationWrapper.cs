/*
 * Builds a SendInvitation request from an email and an account type id, and marks the type id as
 * specified. The app language comes from the application's default settings, and the implicit
 * conversion returns the built instance.
 */
using System;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class SendInvitationWrapper
    {
        SendInvitation _sendInvitation;
        
        public SendInvitationWrapper(String eMail, Int32 type)
        {
            _sendInvitation = new SendInvitation();
            _sendInvitation.destinationEmail = eMail;
            _sendInvitation.accountTypeId = type;
            _sendInvitation.accountTypeIdSpecified = true;
            _sendInvitation.appLang = Language.AppSettings.Default.Language;
        }

        public static implicit operator SendInvitation(SendInvitationWrapper wrapper)
        {
            return wrapper._sendInvitation;
        }
    }
}
