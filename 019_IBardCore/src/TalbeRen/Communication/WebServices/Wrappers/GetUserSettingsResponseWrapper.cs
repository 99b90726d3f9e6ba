/*
 * Wraps a user-settings reply, mapping rl to AllowRemoteLogout and cn to ComputerName in a
 * RemoteUserSettings. The raw response is also kept in a field. The mapping reads response.s
 * without checking ErrorCode.
 */
using TalbeRen.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetUserSettingsResponseWrapper : AbstractResponseWrapper
    {
        private GetUserSettingsResponse _response;
        private IRemoteUserSettings _userSettings;

        public IRemoteUserSettings UserSettings
        {
            get { return _userSettings; }
        }

        private GetUserSettingsResponseWrapper(GetUserSettingsResponse response)
            : base(response.err)
        {
            _response = response;

            OnlineBackup.UserSettings s = _response.s;
            _userSettings = new RemoteUserSettings {
                AllowRemoteLogout = s.rl,
                ComputerName = s.cn
            };
        }

        public static implicit operator GetUserSettingsResponseWrapper(GetUserSettingsResponse response)
        {
            return new GetUserSettingsResponseWrapper(response);
        }
    }
}
