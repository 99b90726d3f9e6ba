/*
 * Holds a login and sid, which go to the base class, with a password kept as a char array, and
 * adds value equality and visitor dispatch for these credentials.
 */
using System;
using System.Linq;
using JalraNia.RemoteCommunication;
using Utils;

namespace IBardCore
{
    [Serializable]
    public class PlainAuthCredentials : AuthCredentials, IPlainAuthCredentials
    {
        private char[] password;

        public char[] Password
        {
            get { return password; }
        }

        #region Constructors

        public PlainAuthCredentials(string login, string sid, char[] password)
            : base(login, sid)
        {
            UpdatePassword(password);
        }

        private void UpdatePassword(char[] pwd)
        {
            // Keeps a reference to the caller's array, not a copy, so later changes to that array
            // show through Password.
            this.password = pwd;
        }

        #endregion

        #region object overrides
        public override int GetHashCode()
        {
            return EqualityHelper<PlainAuthCredentials>.GetHashCode(base.GetHashCode(), EqualityHelper<PlainAuthCredentials>.GetHashCode(Password));
        }

        public override bool Equals(object obj)
        {
            // Two credentials are equal when login and sid match and the passwords hold the same
            // characters in the same order; whether they are the same array does not matter.
            return EqualityHelper<PlainAuthCredentials>.Equals(this, obj, delegate(PlainAuthCredentials a, PlainAuthCredentials b) { return a.Login == b.Login && a.Sid == b.Sid && a.Password.SequenceEqual(b.Password); });
        }
        #endregion

        #region ICommandVisitable Members

        public override void Accept(IAuthCredentialsVisitor visitor)
        {
            visitor.VisitPlainAuthCredentials(this);
        }

        #endregion
    }
}
