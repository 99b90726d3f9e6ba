/*
 * Manages stored credentials identified by login and sid. It lists profiles for a GUI sid, returns
 * default users, adds, updates or removes credentials, saves Alt values and toggles automatic
 * login for GUI and service.
 */
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace JalraNia.RemoteCommunication
{
    public interface IIB24Profiles
    {
        IList<IAuthCredentials> GetProfiles(string guiSid);
        void SetAutoLoginGUI(string userLogin, string sid, bool value);
        void SetAutoLoginService( string userLogin, bool value );
        IAuthCredentials[] GetDefaultUsers();
        IAuthCredentials GetDefaultUser( string userSid );
        /// <summary>
        /// alternativeLogin defaults to null when no alternative login is given.
        /// </summary>
        void AddOrUpdateCredentials( IAuthCredentials credentials, string alternativeLogin = null );
        IAuthCredentials GetProfile( string login, string sid );
        /// <summary>
        /// removeDir defaults to false, so by default only the credentials are removed.
        /// </summary>
        void RemoveCredentialsByLogin( string login, string sid, bool removeDir = false );
        void SaveAlt( string login, string ssoUserHash, string alt, string oldAlt );
    }
}
