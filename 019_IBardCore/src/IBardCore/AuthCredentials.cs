/*
 * Holds a login and session id as a serializable credentials value that hands itself to a visitor
 * and compares by both fields.
 */
using System;
using JalraNia.RemoteCommunication;

namespace IBardCore
{
    [Serializable]
    public class AuthCredentials : IAuthCredentials
    {
        private string login;
        private string sid;
        /// <summary>
        /// Shared by all instances and created on the first Equals call, which then reuses it.
        /// </summary>
        private static global::Utils.EqualityHelper<AuthCredentials>.EqualityHelperComparer<AuthCredentials> comparer;

        public AuthCredentials(string login, string sid)
        {
            SetLogin(login);
            SetSid(sid);
        }

        public string Login { get { return login; } }

        private void SetLogin(string value) { login = value; }

        public string Sid { get { return sid; } }

        private void SetSid(string value) { sid = value; }

        public virtual void Accept(IAuthCredentialsVisitor visitor)
        {
            visitor.VisitAuthCredentials(this);
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields AreEqual compares, so equal credentials always produce
            // equal hash codes.
            object[] values = new object[2];
            values[0] = Login;
            values[1] = Sid;
            return global::Utils.EqualityHelper<AuthCredentials>.GetHashCode(values);
        }

        public override bool Equals(object obj)
        {
            if (comparer == null)
                comparer = new global::Utils.EqualityHelper<AuthCredentials>.EqualityHelperComparer<AuthCredentials>(AreEqual);
            return global::Utils.EqualityHelper<AuthCredentials>.Equals(this, obj, comparer);
        }

        private static bool AreEqual(AuthCredentials first, AuthCredentials second)
        {
            // String == compares by value, so two null logins or two null sids count as equal.
            return first.Login == second.Login && first.Sid == second.Sid;
        }
    }
}
