using System.Collections.Generic;

namespace IBardCore.Communication.WebServices.Wrappers
{
    public partial class URLsWrapper
    {
        /// <summary>
        /// The constructor half of URLsWrapper: each URL is read from the service's dictionary under
        /// the property's name, and whatever is missing or empty gets its default.
        /// </summary>
        public URLsWrapper(IDictionary<string, string> dictionary)
        {
            _helpURL = TryGet("HelpURL", dictionary);
            _faqURL = TryGet("FAQURL", dictionary);
            _createAccountURL = TryGet("CreateAccountURL", dictionary);
            _passwordRecoveryURL = TryGet("PasswordRecoveryURL", dictionary);
            _mainPageURL = TryGet("MainPageURL", dictionary);
            _agentx86DownloadURL = TryGet("Agentx86DownloadURL", dictionary);
            _agentx64DownloadURL = TryGet("Agentx64DownloadURL", dictionary);
            _toSQLServerAdditionsLinksURL = TryGet("ToSQLServerAdditionsLinksURL", dictionary);
            _autoLoginURL = TryGet("AutoLoginURL", dictionary);
            _invitationHelpURL = TryGet("InvitationHelpURL", dictionary);
            _quickRegisterURL = TryGet("QuickRegisterURL", dictionary);
            _invitationInfoURL = TryGet("InvitationInfoURL", dictionary);
            _dbScheduleNotEfficientURL = TryGet("DBScheduleNotEfficientURL", dictionary);
            _editProfileInfo = TryGet("EditProfileInfo", dictionary);
            _upgradeAccountType = TryGet("UpgradeAccountType", dictionary);
            _sharingLinkFormat = TryGet("SharingLinkFormat", dictionary);
            _rsyncAdress = TryGet("RsyncAdress", dictionary);
            _vssErrorMoreInfoFaqURL = TryGet("VssErrorMoreInfoFaqURL", dictionary);
            _pricing = TryGet("Pricing", dictionary);
            _market = TryGet("Market", dictionary);
            _profileAPI = TryGet("ProfileAPI", dictionary);
            _csmAPI = TryGet("CSMAPI", dictionary);
            ApplyDefaultURLs();
        }
    }
}
