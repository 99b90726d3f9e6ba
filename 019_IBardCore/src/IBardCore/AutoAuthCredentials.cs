/*
 * Extends login and session credentials with an SSOUserHash value and two settable strings, Alt
 * and OldAlt. It routes visitors to their own visit method. Equality and hashing cover all five
 * fields.
 */
using System;
using JalraNia.RemoteCommunication;

namespace IBardCore
{
    [Serializable]
    public class AutoAuthCredentials : AuthCredentials, IAuthCredentials, IAutoAuthCredentials
    {
        private string ssoUserHash;
        private string alt;
        private string oldAlt;
        /// <summary>
        /// A separate static comparer for this type, so equality uses the five-field AreEqual
        /// rather than the base two-field one.
        /// </summary>
        private static global::Utils.EqualityHelper<AutoAuthCredentials>.EqualityHelperComparer<AutoAuthCredentials> comparer;

        public AutoAuthCredentials(string login, string sid, string ssoUserHash, string alt, string oldAlt)
            : base(login, sid)
        {
            SetSSOUserHash(ssoUserHash);
            // Alt and OldAlt have public setters, unlike the other fields; changing them changes
            // the hash code, so a changed instance used as a dictionary key is no longer found.
            Alt = alt;
            OldAlt = oldAlt;
        }

        public string SSOUserHash { get { return ssoUserHash; } }

        private void SetSSOUserHash(string value) { ssoUserHash = value; }

        public string Alt
        {
            get { return alt; }
            set { alt = value; }
        }

        public string OldAlt
        {
            get { return oldAlt; }
            set { oldAlt = value; }
        }

        /// <summary>
        /// Overridden so visitors receive VisitAutoAuthCredentials rather than the base
        /// VisitAuthCredentials.
        /// </summary>
        public override void Accept(IAuthCredentialsVisitor visitor)
        {
            visitor.VisitAutoAuthCredentials(this);
        }

        public override int GetHashCode()
        {
            object[] values = new object[4];
            // The base hash already covers Login and Sid, so those two fields feed in through it.
            values[0] = base.GetHashCode();
            values[1] = Alt;
            values[2] = OldAlt;
            values[3] = SSOUserHash;
            return global::Utils.EqualityHelper<AutoAuthCredentials>.GetHashCode(values);
        }

        public override bool Equals(object obj)
        {
            if (comparer == null)
                comparer = new global::Utils.EqualityHelper<AutoAuthCredentials>.EqualityHelperComparer<AutoAuthCredentials>(AreEqual);
            return global::Utils.EqualityHelper<AutoAuthCredentials>.Equals(this, obj, comparer);
        }

        private static bool AreEqual(AutoAuthCredentials first, AutoAuthCredentials second)
        {
            // Login and Sid are compared again here rather than through the base comparer.
            return first.Login == second.Login
                && first.Sid == second.Sid
                && first.Alt == second.Alt
                && first.OldAlt == second.OldAlt
                && first.SSOUserHash == second.SSOUserHash;
        }
    }
}
