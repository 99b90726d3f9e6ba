/*
 * Wraps a user-profile reply by copying each field of response.up into the client-side
 * UserProfile. The alias picks that type, and the web-service type of the same name is written as
 * OnlineBackup.UserProfile. The copy runs without checking ErrorCode or testing up for null.
 */
using TalbeRen.OnlineBackup;
using JalraNia.RemoteCommunication;
using UserProfile = JalraNia.RemoteCommunication.UserProfile;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetUserProfileResponseWrapper : AbstractResponseWrapper
    {
        private UserProfile _userProfile;

        public UserProfile UserProfile
        {
            get { return _userProfile; }
        }

        public GetUserProfileResponseWrapper(GetUserProfileResponse response)
            : base(response.err)
        {
            OnlineBackup.UserProfile p = response.up;

            _userProfile = new UserProfile
            {
                Login = p.l,
                Email = p.e,
                Avatar = p.av,

                AccountSize = p.@as,
                AccountTypeName = p.at,
                ExpirationDate = p.aed,

                IsCorporate = p.ic,

                Name = p.n,
                Surname = p.sn,
                BirthDate = p.bd,
                Street = p.st,
                City = p.ct,
                PostCode = p.pc,
                HouseNumber = p.hn,
                Country = p.c,
                CompanyName = p.cmp,
                NIP = p.nip,
                Phone = p.p
            };
        }

        public static implicit operator GetUserProfileResponseWrapper(GetUserProfileResponse response)
        {
            return new GetUserProfileResponseWrapper(response);
        }
    }
}
