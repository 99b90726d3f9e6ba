/*
 * Wraps a GetUserSettingsResponse and maps its settings into a RemoteUserSettings, where
 * RememberLogin becomes AllowRemoteLogout and ConnectionName becomes ComputerName.
 */
using IBardCore.OnlineBackup;
using JalraNia.RemoteCommunication;

sealed class UserSettingsResult : BackupResponseBase {
    GetUserSettingsResponse response;
    IRemoteUserSettings settings;
    
    UserSettingsResult(GetUserSettingsResponse value) : base(value.Error) {
        response = value;
        // Settings are mapped whatever the error code is; when the reply carries no settings,
        // GetRemoteSettings returns null.
        if (response.Settings != null) {
            var userSettings = response.Settings;
            settings = new RemoteUserSettings {
                AllowRemoteLogout = userSettings.RememberLogin,
                ComputerName = userSettings.ConnectionName
            };
        }
    }
    
    public IRemoteUserSettings GetRemoteSettings() {
        return settings;
    }
    
    public static implicit operator UserSettingsResult(GetUserSettingsResponse value) {
        return new UserSettingsResult(value);
    }
}
