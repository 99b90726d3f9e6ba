/*
 * Holds a fixed set of link strings as a plain mutable bag behind IURLs. Each property either
 * wraps a private field or is auto-implemented, and callers cannot tell the two kinds apart.
 * Nothing here is computed, checked or defaulted, so every link stays null until some caller
 * assigns it, and null or empty strings are accepted as given.
 */
namespace JalraNia.RemoteCommunication
{
   /// <summary>
   /// Implements IURLs implicitly through public properties. Renaming any property here breaks that
   /// implementation unless the interface is renamed to match.
   /// </summary>
   public class URLs : IURLs
   {
      /// <summary>
      /// Backing fields for the older properties. Each is read and written only through its
      /// matching property.
      /// </summary>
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

      public string HelpURL
      {
         get { return _helpURL; }
         // The setter stores the value unchanged, with no trimming or URL parsing. A malformed
         // string passes straight through to whoever reads it.
         set { _helpURL = value; }
      }

      public string FAQURL
      {
         get { return _faqURL; }
         set { _faqURL = value; }
      }

      public string CreateAccountURL
      {
         get { return _createAccountURL; }
         set { _createAccountURL = value; }
      }

      public string PasswordRecoveryURL
      {
         get { return _passwordRecoveryURL; }
         set { _passwordRecoveryURL = value; }
      }

      public string MainPageURL
      {
         get { return _mainPageURL; }
         set { _mainPageURL = value; }
      }

      public string Agentx86DownloadURL
      {
         get { return _agentx86DownloadURL; }
         set { _agentx86DownloadURL = value; }
      }

      public string Agentx64DownloadURL
      {
         get { return _agentx64DownloadURL; }
         set { _agentx64DownloadURL = value; }
      }

      public string ToSQLServerAdditionsLinksURL
      {
         get { return _toSQLServerAdditionsLinksURL; }
         set { _toSQLServerAdditionsLinksURL = value; }
      }

      public string AutoLoginURL
      {
         get { return _autoLoginURL; }
         set { _autoLoginURL = value; }
      }

      public string InvitationHelpURL
      {
         get { return _invitationHelpURL; }
         set { _invitationHelpURL = value;}
      }

      public string QuickRegisterURL
      {
         get { return _quickRegisterURL; }
         set { _quickRegisterURL = value; }
      }

      public string InvitationInfoURL
      {
         get { return _invitationInfoURL; }
         set { _invitationInfoURL = value; }
      }

      public string DBScheduleNotEfficientURL
      {
         get { return _dbScheduleNotEfficientURL; }
         set { _dbScheduleNotEfficientURL = value; }
      }

      // Links the interface gained after this class was written.
      public string EditProfileInfo { get; set; }
      /// <summary>
      /// Auto-properties need no declared field. Rewriting one in the field-backed style above
      /// changes nothing that callers can see.
      /// </summary>
      public string UpgradeAccountType { get; set; }
      public string SharingLinkFormat { get; set; }
      public string RsyncAdress { get; set; }
      public string VssErrorMoreInfoFaqURL { get; set; }
      public string Pricing { get; set; }
      public string Market { get; set; }
      public string ProfileAPI { get; set; }
      public string CSMAPI { get; set; }
   }
}
