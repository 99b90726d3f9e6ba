/*
 * Turns a raw IProfile from the SSO client responses into serializable local objects. Each section
 * that is present (user, group, partner) is copied field by field into a new CSMUser, CSMGroup or
 * CSMPartner. A section that is absent leaves the matching property null. The avatar timestamp is
 * copied as a plain number.
 */
namespace JalraNia.RemoteCommunication.CSM
{
	using System;
	using Dalnerix.SSO.Client.Communication.Responses.CSM;

	[Serializable]
	public class CSMProfile : ICSMProfile
	{
		private ICSMUserProfile _user;

		private ICSMGroupProfile _group;

		private ICSMPartnerProfile _partner;

		private long _avatarUpdateTimestamp;

		/// <summary>
		/// A null rawProfile throws NullReferenceException on the first property read; no check is
		/// made.
		/// </summary>
		public CSMProfile(IProfile rawProfile)
		{
			var user = rawProfile.User;
			var group = rawProfile.Group;
			var partner = rawProfile.Partner;

			// A missing section is skipped, not replaced with an empty object, so callers must
			// null-check User, Group and Partner.
			if (user != null)
			{
				SetUser(new CSMUser(user.Phone, user.Email, user.NameAndSurname, user.PartnerEmail, user.ReceiveEmailFromClients));
			}

			if (group != null)
			{
				SetGroup(new CSMGroup(group.Area, group.City, group.Company, group.Country, group.Nip, group.Phone, group.PostalCode, group.Street));
			}

			if (partner != null)
			{
				SetPartner(new CSMPartner(partner.PartnerEmail, partner.CompanyName));
			}

			// The timestamp is copied whether or not any section was present.
			SetAvatarUpdateTimestamp(rawProfile.AvatarUpdateTimestamp);
		}

		public ICSMUserProfile User => _user;

		private void SetUser(ICSMUserProfile user) => _user = user;

		public ICSMGroupProfile Group => _group;

		private void SetGroup(ICSMGroupProfile group) => _group = group;

		public ICSMPartnerProfile Partner => _partner;

		private void SetPartner(ICSMPartnerProfile partner) => _partner = partner;

		public long AvatarUpdateTimeStamp => _avatarUpdateTimestamp;

		private void SetAvatarUpdateTimestamp(long timestamp) => _avatarUpdateTimestamp = timestamp;
	}
}
