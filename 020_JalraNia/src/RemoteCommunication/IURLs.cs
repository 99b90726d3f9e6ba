/*
 * A settable set of link strings returned by GetUrlsByLang on both the static and remote data
 * providers. It covers help, FAQ, account creation, password recovery, agent downloads for x86 and
 * x64, invitations, profile editing, upgrades, sharing links, RsyncAdress, pricing, market, and
 * the ProfileAPI and CSMAPI entries.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IURLs
    {
        string HelpURL { get; set; }
        string FAQURL { get; set; }
        string CreateAccountURL { get; set; }
        string PasswordRecoveryURL { get; set; }
        string MainPageURL { get; set; }
        string Agentx86DownloadURL { get; set; }
        string Agentx64DownloadURL { get; set; }
        string ToSQLServerAdditionsLinksURL { get; set; }
        string AutoLoginURL { get; set; }
        string InvitationHelpURL { get; set; }
        string QuickRegisterURL { get; set; }
        string InvitationInfoURL { get; set; }
        string DBScheduleNotEfficientURL { get; set; }
        string EditProfileInfo { get; set; }
        string UpgradeAccountType { get; set; }
        string SharingLinkFormat { get; set; }
        string RsyncAdress { get; set; }
        string VssErrorMoreInfoFaqURL { get; set; }
        string Pricing { get; set; }
        string Market { get; set; }
        string ProfileAPI { get; set; }
        string CSMAPI { get; set; }
    }
}
