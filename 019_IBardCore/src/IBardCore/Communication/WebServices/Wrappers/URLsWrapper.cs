using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;

using JalraNia.RemoteCommunication;
using Utils;
using Language;

namespace IBardCore.Communication.WebServices.Wrappers
{
    using Resource = Language.Resource;

    /// <summary>
    /// Wrapper around the web service reference to IBard's URL collection.
    /// As such, it is <see cref="Serializable"/>.
    /// </summary>
    [Serializable]
    public partial class URLsWrapper : IURLs
    {
        /// <summary>
        /// Each read builds a new instance from an empty dictionary, so callers never share or
        /// alter one another's copy.
        /// </summary>
        public static URLsWrapper Default
        {
            get { return new URLsWrapper(new Dictionary<string, string>()); }
        }

        private string _helpURL;
        private string _faqURL;
        private string _createAccountURL;
        private string _passwordRecoveryURL;
        private string _mainPageURL;
        private string _agentx86DownloadURL;
        private string _agentx64DownloadURL;
        private string _toSQLServerAdditionsLinksURL;
        private string _autoLoginURL;
        private string _invitationHelpURL;
        private string _quickRegisterURL;
        private string _invitationInfoURL;
        private string _dbScheduleNotEfficientURL;
        private string _editProfileInfo;
        private string _upgradeAccountType;
        private string _sharingLinkFormat;
        private string _rsyncAdress;
        private string _vssErrorMoreInfoFaqURL;
        private string _pricing;
        private string _market;
        private string _profileAPI;
        private string _csmAPI;
        /// <summary>
        /// A missing key gives null, which FallbackIfEmpty treats like an empty string. A null
        /// dictionary throws.
        /// </summary>
        private string TryGet(string key, IDictionary<string, string> dict)
        {
            string value;
            bool res = dict.TryGetValue(key, out value);

            if (!res) return null;
            return value;
        }

        /// <summary>
        /// Replaces every listed URL that is null or empty with its built-in resource value. After
        /// this runs, these properties are non-empty as long as the resources are. Properties not
        /// listed here keep whatever value they already hold, including null.
        /// </summary>
        private void ApplyDefaultURLs()
        {
            // Both agent downloads share one fallback, so without service values the x86 and x64
            // addresses are the same.
            Agentx64DownloadURL = FallbackIfEmpty(Agentx64DownloadURL, Resource.URL_DownloadCymeVel);
            Agentx86DownloadURL = FallbackIfEmpty(Agentx86DownloadURL, Resource.URL_DownloadCymeVel);
            AutoLoginURL = FallbackIfEmpty(AutoLoginURL, Resource.URL_AutoLogin);
            CreateAccountURL = FallbackIfEmpty(CreateAccountURL, Resource.URL_CreateAccount);
            FAQURL = FallbackIfEmpty(FAQURL, Resource.URL_FaqWebPage);
            HelpURL = FallbackIfEmpty(HelpURL, Resource.URL_HELP_MAIL);
            InvitationHelpURL = FallbackIfEmpty(InvitationHelpURL, Resource.URL_InvitationHelp);
            MainPageURL = FallbackIfEmpty(MainPageURL, Resource.URL_CymeVelWebPage);
            PasswordRecoveryURL = FallbackIfEmpty(PasswordRecoveryURL, Resource.URL_RecoverCymeVelPassword);
            QuickRegisterURL = FallbackIfEmpty(QuickRegisterURL, Resource.URL_QuickRegister);
            ToSQLServerAdditionsLinksURL = FallbackIfEmpty(ToSQLServerAdditionsLinksURL, Resource.URL_SQLListEmptyFaqURL);
            InvitationInfoURL = FallbackIfEmpty(InvitationInfoURL, Resource.URL_InvitationInfo);
            DBScheduleNotEfficientURL = FallbackIfEmpty(DBScheduleNotEfficientURL, Resource.URL_DBScheduleNotEfficient);
            UpgradeAccountType = FallbackIfEmpty(UpgradeAccountType, Resource.URL_UpgradeAccountType);
            EditProfileInfo = FallbackIfEmpty(EditProfileInfo, Resource.URL_EditProfileInfo);
            SharingLinkFormat = FallbackIfEmpty(SharingLinkFormat, Resource.URL_SharingLinkFormat);
            RsyncAdress = FallbackIfEmpty(RsyncAdress, Resource.URL_RsyncAdress);
            Pricing = FallbackIfEmpty(Pricing, Resource.UrlPricing);
            Market = FallbackIfEmpty(Market, Resource.UrlMarket);
            ProfileAPI = FallbackIfEmpty(ProfileAPI, Resource.UrlProfileAPI);
            CSMAPI = FallbackIfEmpty(CSMAPI, Resource.UrlCSMApi);
        }

        /// <summary>
        /// Null and "" are treated alike; whitespace-only strings are kept unchanged. Example: ""
        /// becomes defaultURL and a log line is written. The log names the default value, not the
        /// key, since the key is not passed in.
        /// </summary>
        private string FallbackIfEmpty(string url, string defaultURL) {
            if (String.IsNullOrEmpty(url))
            {
                Logger.WriteText("Empty URL from service for " + defaultURL, new object[0]);
                url = defaultURL;
            }
            return url;
        }
        /// <summary>
        /// Allows seamless convertion between <see cref="Dictionary"/> and <see cref="URLsWrapper"/>.
        /// </summary>
        /// <param name="dictionary"><see cref="Dictionary"/> object from IBard web service ibwebservice</param>
        /// <returns>Type-converted <paramref name="dictionary"/></returns>
        public static implicit operator URLsWrapper(Dictionary<string, string> dictionary)
        {
            return new URLsWrapper(dictionary);
        }

        /// <summary>
        /// URL to IBard's help Web page
        /// </summary>
        public string HelpURL
        {
            get { return _helpURL; }
            // Setters accept any value, including null or "", with no format check, so a later
            // assignment can replace a fallback value.
            set { _helpURL = value; }
        }

        /// <summary>
        /// URL to IBard's FAQ Web page
        /// </summary>
        public string FAQURL
        {
            get { return _faqURL; }
            set { _faqURL = value; }
        }

        /// <summary>
        /// URL that navigates to IBard's account creation Web page
        /// </summary>
        public string CreateAccountURL
        {
            get
            {
                return _createAccountURL;
            }
            set
            {
                _createAccountURL = value;
            }
        }

        public string PasswordRecoveryURL
        {
            get
            {
                return _passwordRecoveryURL;
            }
            set { _passwordRecoveryURL= value; }
        }

        /// <summary>
        /// URL to IBard's main Web page
        /// </summary>
        public string MainPageURL
        {
            get { return _mainPageURL; }
            set { _mainPageURL= value; }
        }

        /// <summary>
        /// URL to IBard's agent x86 version download
        /// </summary>
        public string Agentx86DownloadURL
        {
            get { return _agentx86DownloadURL; }
            set { _agentx86DownloadURL = value; }
        }

        /// <summary>
        /// URL to IBard's agent x64 version download
        /// </summary>
        public string Agentx64DownloadURL
        {
            get { return _agentx64DownloadURL; }
            set { _agentx64DownloadURL = value; }
        }

        /// <summary>
        /// Get the URL to the "List of SQL server additions" additions links.
        /// Navigating to this URL guides users to resolve issue concerning empty list
        /// of SQL server additions on the agent.
        /// </summary>
        public string ToSQLServerAdditionsLinksURL
        {
            get { return _toSQLServerAdditionsLinksURL; }
            set { _toSQLServerAdditionsLinksURL = value; }
        }

        /// <summary>
        /// Get the URL to the "AutoLoginURL" additions links.
        /// Navigating to this URL login user automatically into theirs IBard account.
        /// </summary>
        public string AutoLoginURL
        {
            get { return _autoLoginURL; }
            set { _autoLoginURL= value; }
        }

        /// <summary>
        /// Get the URL to the "Invitation Help" page.
        /// Navigating to this URL go to page with text about invitation program
        /// and offers and with Refer one Friend form.
        /// </summary>
        public string InvitationHelpURL
        {
            get { return _invitationHelpURL; }
            set { _invitationHelpURL = value; }
        }

        /// <summary>
        /// Get the URL to the "Quick Register" page.
        /// Navigating to this URL go to page with large account registration form.
        /// </summary>
        public string QuickRegisterURL
        {
            get { return _quickRegisterURL; }
            set { _quickRegisterURL = value; }
        }

        /// <summary>
        /// Get the URL to the "Invitation Info" page.
        /// Navigating to this URL go to page which informs about failed invite.
        /// </summary>
        public string InvitationInfoURL
        {
            get { return _invitationInfoURL; }
            set { _invitationInfoURL = value; }
        }

        /// <summary>
        /// Get the URL to the "Schedule information" page.
        /// Url is for info windows in agent
        /// about schedule warning
        /// </summary>
        public string DBScheduleNotEfficientURL
        {
            get { return _dbScheduleNotEfficientURL; }
            set { _dbScheduleNotEfficientURL = value; }
        }

        /// <summary>
        /// Get the URL to the "Edit profile" page.
        /// </summary>
        public string EditProfileInfo
        {
            get { return _editProfileInfo; }
            set { _editProfileInfo = value; }
        }

        /// <summary>
        /// Get the URL to the "Upgrade account" page.
        /// </summary>
        public string UpgradeAccountType
        {
            get { return _upgradeAccountType; }
            set { _upgradeAccountType = value; }
        }

        /// <summary>
        /// Get the URL pattern for sharing a file
        /// </summary>
        public string SharingLinkFormat
        {
            get { return _sharingLinkFormat; }
            set { _sharingLinkFormat = value; }
        }

        /// <summary>
        /// Get the URL for rsync server
        /// </summary>
        public string RsyncAdress
        {
            get { return _rsyncAdress; }
            set { _rsyncAdress = value; }
        }

        /// <summary>
        /// Get an url to the FAQ url that gives further details about VSS errors.
        /// </summary>
        public string VssErrorMoreInfoFaqURL
        {
            get { return _vssErrorMoreInfoFaqURL; }
            set { _vssErrorMoreInfoFaqURL = value; }
        }

        /// <summary>
        /// URL to IBard's pricing
        /// </summary>
        public string Pricing
        {
            get { return _pricing; }
            set { _pricing = value; }
        }

        /// <summary>
        /// URL to IBard's market
        /// </summary>
        public string Market
        {
            get { return _market; }
            set { _market = value; }
        }

        /// <summary>
        /// URL to IBard's API
        /// </summary>
        public string ProfileAPI
        {
            get { return _profileAPI; }
            set { _profileAPI = value; }
        }

        /// <summary>
        /// URL to IBard's CSM API
        /// </summary>
        public string CSMAPI
        {
            get { return _csmAPI; }
            set { _csmAPI = value; }
        }
    }

    /// <summary>
    /// Both the constructor and the implicit conversion accept null; the properties then throw
    /// NullReferenceException.
    /// </summary>
    [Serializable]
    public class UserFilePrivilegesWrapper : ISharingPrivileges
    {

        private UserFilePrivileges _privs;

        public UserFilePrivilegesWrapper(UserFilePrivileges userFilePrivileges)
        {
            _privs = userFilePrivileges;
        }

        public static implicit operator UserFilePrivilegesWrapper(UserFilePrivileges userFilePrivileges)
        {
            return new UserFilePrivilegesWrapper(userFilePrivileges);
        }

        public string UserLogin
        {
            get { return _privs.UserLogin; }
        }

        public bool ReadPrivilege
        {
            get { return _privs.ReadPermitted; }
        }

        public bool WritePrivilege
        {
            get { return _privs.WritePermitted; }
        }
    }
}
