using System;
using IBardCore.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers
{
    /// <summary>
    /// Wrapper around the web service reference to IBard's User class.
    /// As such, it is <see cref="Serializable"/>.
    /// </summary>
    [Serializable]
    public class IBardUserWrapper : IUser
    {
        /// <summary>
        /// IBard web service's user class
        /// </summary>
        private User _user;

        /// <summary>
        /// Private, so instances come only from the implicit conversion below.
        /// </summary>
        private IBardUserWrapper(User user)
        {
            _user = user;
        }

        /// <summary>
        /// Allows seamless conversion between <see cref="User"/> and <see cref="IBardUserWrapper"/>.
        /// </summary>
        /// <param name="user"><see cref="User"/> object from IBard web service</param>
        /// <returns>Type-converted <paramref name="user"/></returns>
        public static implicit operator IBardUserWrapper(User user)
        {
            // A null user still converts; every property of that wrapper then throws
            // NullReferenceException. Each conversion makes a new wrapper around the same object.
            return new IBardUserWrapper(user);
        }

        /// <summary>
        /// IBard account's user login
        /// </summary>
        public string Login
        {
            // Values are read from the wrapped object on each access, so later changes to it show
            // through.
            get { return _user.login; }
        }

        /// <summary>
        /// IBard account's user full name
        /// </summary>
        public string Name
        {
            get { return _user.name; }
        }

        /// <summary>
        /// IBard account's city
        /// </summary>
        public string City
        {
            get { return _user.city; }
        }
    }
}
