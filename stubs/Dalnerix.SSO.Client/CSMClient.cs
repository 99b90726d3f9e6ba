// Stand-in for the profile (CSM) part of the sign-in client library: avatars are kept in memory per
// user hash, profiles are empty. Only the members the first commit calls.
using System;
using System.Collections.Generic;
using Dalnerix.SSO.Client.Communication.Responses.CSM;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace Dalnerix.SSO.Client
{
    public interface ICSMClient
    {
        string GetRid();
        IAvatar GetAvatar(ISSOSessionParameters session, int size);
        IAvatar GetAvatar(ISSOSessionParameters session, int size, DateTime lastModified);
        IAvatar GetAvatar(string ssoUserHash, int size);
        IAvatar GetAvatar(string ssoUserHash, int size, DateTime lastModified);
        void SetAvatar(ISSOSessionParameters session, string rid, byte[] avatar);
        void DeleteAvatar(ISSOSessionParameters session, string rid);
        IProfile GetProfile(ISSOSessionParameters session, string rid);
    }

    public class CSMClient : ICSMClient
    {
        private static readonly Dictionary<string, Avatar> avatars = new Dictionary<string, Avatar>();

        public CSMClient(Uri csmApi, Uri profileApi) { }

        public string GetRid()
        {
            return Guid.NewGuid().ToString("N");
        }

        public IAvatar GetAvatar(ISSOSessionParameters session, int size)
        {
            return GetAvatar(session.UserHash, size);
        }

        public IAvatar GetAvatar(ISSOSessionParameters session, int size, DateTime lastModified)
        {
            return GetAvatar(session.UserHash, size, lastModified);
        }

        public IAvatar GetAvatar(string ssoUserHash, int size)
        {
            lock (avatars)
            {
                Avatar avatar;
                return avatars.TryGetValue(ssoUserHash, out avatar) ? avatar : new Avatar(null, DateTime.MinValue);
            }
        }

        public IAvatar GetAvatar(string ssoUserHash, int size, DateTime lastModified)
        {
            // Data only when the stored avatar is newer than the caller's copy.
            IAvatar avatar = GetAvatar(ssoUserHash, size);
            return avatar.LastModified > lastModified ? avatar : new Avatar(null, avatar.LastModified);
        }

        public void SetAvatar(ISSOSessionParameters session, string rid, byte[] avatar)
        {
            lock (avatars)
                avatars[session.UserHash] = new Avatar(avatar, DateTime.UtcNow);
        }

        public void DeleteAvatar(ISSOSessionParameters session, string rid)
        {
            lock (avatars)
                avatars.Remove(session.UserHash);
        }

        public IProfile GetProfile(ISSOSessionParameters session, string rid)
        {
            return new Profile();
        }

        private sealed class Avatar : IAvatar
        {
            public Avatar(byte[] data, DateTime lastModified)
            {
                Data = data;
                LastModified = lastModified;
            }

            public byte[] Data { get; private set; }
            public DateTime LastModified { get; private set; }
        }

        private sealed class Profile : IProfile
        {
            public IUserProfile User { get { return null; } }
            public IGroupProfile Group { get { return null; } }
            public IPartnerProfile Partner { get { return null; } }
            public long AvatarUpdateTimestamp { get { return 0; } }
        }
    }
}

namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    public interface IAvatar
    {
        byte[] Data { get; }
        DateTime LastModified { get; }
    }

    public interface IProfile
    {
        IUserProfile User { get; }
        IGroupProfile Group { get; }
        IPartnerProfile Partner { get; }
        long AvatarUpdateTimestamp { get; }
    }

    public interface IUserProfile
    {
        string Phone { get; }
        string Email { get; }
        string NameAndSurname { get; }
        string PartnerEmail { get; }
        bool ReceiveEmailFromClients { get; }
    }

    public interface IGroupProfile
    {
        string Area { get; }
        string City { get; }
        string Company { get; }
        string Country { get; }
        string Nip { get; }
        string Phone { get; }
        string PostalCode { get; }
        string Street { get; }
    }

    public interface IPartnerProfile
    {
        string PartnerEmail { get; }
        string CompanyName { get; }
    }
}
