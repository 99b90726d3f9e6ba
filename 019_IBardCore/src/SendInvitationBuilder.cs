/*
 * Builds a SendInvitation request for one address and account type. It marks accountTypeId as
 * specified and stamps the app language read from AppConfig at construction time.
 */
using IBardCore.OnlineBackup;

using Utils.Translation;

internal sealed class SendInvitationBuilder
{
    private readonly SendInvitation data;

    public SendInvitationBuilder(string destinationEmail, int accountTypeId)
    {
        data = new SendInvitation { destinationEmail = destinationEmail, accountTypeId = accountTypeId, accountTypeIdSpecified = true, appLang = AppConfig.Instance.LanguageCode };
    }

    public static implicit operator SendInvitation(SendInvitationBuilder wrapperReq)
    {
        return wrapperReq.data;
    }
}
