using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
    public abstract partial class BaseRemoteFileData
    {
        protected BaseRemoteFileData()
        {
        }

        /// <summary>
        /// The web API sends the kind of the element and its recovery state as codes (FileStateParser
        /// reads them), the attributes as their number, and the sharing link under either name.
        /// </summary>
        protected BaseRemoteFileData(string type, string recoveryState, int attributes, SharedByLink sharedByLink, SharedByLink link)
        {
            SpecialType = FileStateParser.ParseSpecialFileType(type);
            RecoveryState = FileStateParser.ParseRecoveryState(recoveryState);
            Attributes = (FileAttributes)attributes;
            SharedByLink = sharedByLink ?? link;
        }

        /// <summary>
        /// Copies the fields of another element's data.
        /// </summary>
        protected BaseRemoteFileData(BaseRemoteFileData source)
        {
            foreach (var property in typeof(BaseRemoteFileData).GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                    property.SetValue(this, property.GetValue(source, null), null);
            }
        }
    }

    public partial class RemoteFileData
    {
        public RemoteFileData()
        {
        }

        public RemoteFileData(BaseRemoteFileData file, ISharedTo sharedTo)
            : base(file)
        {
            SharedTo = sharedTo;
        }
    }

    public partial class RawSharedTo
    {
        public RawSharedTo()
        {
            UserIds = new List<long>();
            Emails = new List<string>();
        }
    }

    public partial class SharedTo
    {
        public SharedTo()
        {
        }

        public SharedTo(List<ISharingInfo> sharedToInfos, List<string> emails)
        {
            SharedToInfos = sharedToInfos;
            Emails = emails;
        }
    }

    public partial class SharingInfo
    {
        public SharingInfo()
        {
        }

        public SharingInfo(long userId)
        {
            UserId = userId;
        }

        public SharingInfo(long userId, string ssoUserHash, long avatarModificationDate, string email)
        {
            UserId = userId;
            SSOUserHash = ssoUserHash;
            AvatarModificationDate = avatarModificationDate;
            Email = email;
        }
    }

    /// <summary>
    /// A user an element is shared with, as the shared-by-me answer lists them per element.
    /// </summary>
    [Serializable]
    public class User
    {
        [JsonProperty("email")]
        public string email { get; set; }

        [JsonProperty("sharedUserId")]
        public long sharedUserId { get; set; }
    }

    /// <summary>
    /// A user of the shared-by-me answer's user map, keyed by the user's id.
    /// </summary>
    [Serializable]
    public class SharingUserInfo
    {
        [JsonProperty("userId")]
        public long UserId { get; set; }

        [JsonProperty("ssoUserHash")]
        public string SSOUserHash { get; set; }

        [JsonProperty("avatarModificationDate")]
        public long AvatarModificationDate { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
