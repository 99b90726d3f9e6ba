/*
 * Turns a SendInvitationResponse into a SendInvitationResult through an implicit conversion, which
 * passes the response unchecked to the result's constructor and returns the new instance.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class SendInvitationResult : BackupResponseBase
{

    /// <summary>
    /// Преобразование типов классов
    /// </summary>
    /// <param name="response">SendInvitationResponse</param>
    public static implicit operator SendInvitationResult(OnlineBackup.SendInvitationResponse response) {
       OnlineBackup.SendInvitationResponse result = response;

        return new SendInvitationResult(result);
    }
}
