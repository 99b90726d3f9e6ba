// Stand-in for the sign-in (SSO) client library, which cannot be had here. It keeps the names and the
// members the first commit calls and signs in the user that a setting names: appSettings key
// "SsoStandIn.User" (or the environment variable SSO_STANDIN_USER), with the password of
// "SsoStandIn.Password" / SSO_STANDIN_PASSWORD when that is set. When "SsoStandIn.Accounts" /
// SSO_STANDIN_ACCOUNTS names the settings file of the backup server stand-in (stubs/BackupServer), it
// also signs in the accounts of that file, with their passwords. The ticket (Tgt) it hands out names
// the login, so that the backup server stand-in knows whom a log-on is for. No network is used.
using System;
using System.Collections.Generic;
using System.Configuration;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Dalnerix.SSO.Client.Exceptions.SSO;

namespace Dalnerix.SSO.Client
{
    public interface ISSOClient
    {
        void SetLanguage(string languageCode);
        void AddRawAppCertificate(byte[] certificate, char[] password);
        IAuthResult AuthenticateEx(string rid, string login, char[] password);
        string PreAuthenticateFromTokenEx(string rid, string login, string alt);
        IAuthResult AuthenticateFromTokenEx(string rid, string alt, string token);
        ISSOSessionParameters AttachRidToSession(ISSOSessionParameters session, string rid);
        bool AuthenticateLocally(string login, char[] password, string alt);
    }

    public class SSOClient : ISSOClient
    {
        internal static string Setting(string key, string variable)
        {
            string value = null;
            try { value = ConfigurationManager.AppSettings[key]; } catch (ConfigurationErrorsException) { }
            return string.IsNullOrEmpty(value) ? Environment.GetEnvironmentVariable(variable) : value;
        }

        private static string SignedInUser
        {
            get { return Setting("SsoStandIn.User", "SSO_STANDIN_USER"); }
        }

        private static string AccountsFile
        {
            get { return Setting("SsoStandIn.Accounts", "SSO_STANDIN_ACCOUNTS"); }
        }

        /// <summary>The password of that login in the accounts file, or null when the file has no such account.</summary>
        private static string AccountPassword(string login)
        {
            var document = new System.Xml.XmlDocument();
            // A relative path is taken from the program's folder.
            document.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AccountsFile));
            foreach (System.Xml.XmlElement account in document.GetElementsByTagName("account"))
            {
                if (string.Equals(account.GetAttribute("login"), login, StringComparison.OrdinalIgnoreCase))
                    return account.GetAttribute("password");
            }
            return null;
        }

        private static bool IsKnown(string login)
        {
            if (!string.IsNullOrEmpty(AccountsFile) && login != null && AccountPassword(login) != null)
                return true;
            return string.Equals(SignedInUser, login, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsAccepted(string login, char[] password)
        {
            if (!string.IsNullOrEmpty(AccountsFile))
            {
                string known = login == null ? null : AccountPassword(login);
                if (known != null && password != null && known == new string(password))
                    return true;
            }
            string user = SignedInUser;
            if (string.IsNullOrEmpty(user) || !string.Equals(user, login, StringComparison.OrdinalIgnoreCase))
                return false;
            string expected = Setting("SsoStandIn.Password", "SSO_STANDIN_PASSWORD");
            return string.IsNullOrEmpty(expected) || (password != null && expected == new string(password));
        }

        internal static string UserHash(string login)
        {
            return Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(login.ToLowerInvariant())));
        }

        // An autologon token (and a ticket) names its login, so a token saved in a profile still works after a
        // restart, and the backup server stand-in reads the login of a ticket.
        private static string NewToken(string login)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(login)) + ":" + Guid.NewGuid().ToString("N");
        }

        private static string LoginOfToken(string token)
        {
            int colon = token == null ? -1 : token.IndexOf(':');
            try
            {
                if (colon > 0)
                    return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(token.Substring(0, colon)));
            }
            catch (FormatException) { }
            throw new UnauthorizedOperationException("Unknown autologon token.");
        }

        public void SetLanguage(string languageCode) { }

        public void AddRawAppCertificate(byte[] certificate, char[] password) { }

        public IAuthResult AuthenticateEx(string rid, string login, char[] password)
        {
            if (!IsAccepted(login, password))
                throw new UnauthorizedOperationException("Sign-in refused for " + login + ".");
            return new AuthResult(new SSOSessionParameters(rid, NewToken(login), UserHash(login)), NewToken(login));
        }

        public string PreAuthenticateFromTokenEx(string rid, string login, string alt)
        {
            if (!string.Equals(LoginOfToken(alt), login, StringComparison.OrdinalIgnoreCase) || !IsKnown(login))
                throw new UnauthorizedOperationException("Autologon refused for " + login + ".");
            return NewToken(login);
        }

        public IAuthResult AuthenticateFromTokenEx(string rid, string alt, string token)
        {
            string login = LoginOfToken(token);
            return new AuthResult(new SSOSessionParameters(rid, NewToken(login), UserHash(login)), token);
        }

        public ISSOSessionParameters AttachRidToSession(ISSOSessionParameters session, string rid)
        {
            return new SSOSessionParameters(rid, session.Tgt, session.UserHash);
        }

        public bool AuthenticateLocally(string login, char[] password, string alt)
        {
            return IsAccepted(login, password);
        }
    }

    internal sealed class SSOSessionParameters : ISSOSessionParameters
    {
        public SSOSessionParameters(string rid, string tgt, string userHash)
        {
            Rid = rid;
            Tgt = tgt;
            UserHash = userHash;
        }

        public string Rid { get; private set; }
        public string Tgt { get; private set; }
        public string UserHash { get; private set; }
    }

    internal sealed class AuthResult : IAuthResult
    {
        public AuthResult(ISSOSessionParameters session, string autologonToken)
        {
            SessionParameters = session;
            AutologonToken = autologonToken;
        }

        public ISSOSessionParameters SessionParameters { get; private set; }
        public string AutologonToken { get; private set; }
    }
}

namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    public interface ISSOSessionParameters
    {
        string Rid { get; }
        string Tgt { get; }
        string UserHash { get; }
    }

    public interface IAuthResult
    {
        ISSOSessionParameters SessionParameters { get; }
        string AutologonToken { get; }
    }
}

namespace Dalnerix.SSO.Client.Exceptions
{
    [Serializable]
    public class SessionExpiredException : Exception
    {
        public SessionExpiredException(string message) : base(message) { }
        protected SessionExpiredException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

namespace Dalnerix.SSO.Client.Exceptions.SSO
{
    [Serializable]
    public class UnauthorizedOperationException : Exception
    {
        public UnauthorizedOperationException(string message) : base(message) { }
        protected UnauthorizedOperationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

namespace Dalnerix.SSO.Client.Communication.Http
{
    // 020's proxy settings name this namespace; nothing in it is called.
    internal static class HttpNamespace { }
}
