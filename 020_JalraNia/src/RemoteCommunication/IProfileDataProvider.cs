/*
 * Reads and writes avatars. The user's own avatar and another user's, found by SSO user hash, are
 * fetched by size, optionally with a last-modified date. The user's avatar can be set from bytes
 * or deleted, and the profile can be fetched.
 */
using System;
using JalraNia.RemoteCommunication.CSM;

namespace JalraNia.RemoteCommunication
{
    public interface IProfileDataProvider
    {
        IAvatar GetUserAvatar( int avatarSize );
        IAvatar GetUserAvatar( int avatarSize, DateTime lastModified );

        IAvatar GetAvatar( string ssoUserHash, int avatarSize );
        IAvatar GetAvatar( string ssoUserHash, int avatarSize, DateTime lastModified );

        void SetUserAvatar( byte[] avatar );
        void DeleteUserAvatar();

        ICSMProfile GetUserProfile();
    }
}
