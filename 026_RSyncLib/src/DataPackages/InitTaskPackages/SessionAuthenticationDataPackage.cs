using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Signs a connection in with the id of a session opened beforehand. Body: the session id as a
    /// string.
    /// </summary>
    public class SessionAuthenticationDataPackage : DataPackage
    {
        private readonly string sessionId;

        public SessionAuthenticationDataPackage(RawPackage package) : base(PackageTypes.AUTHORIZE_SESSION)
        {
            ThrowIfPackageTypeDiffers(package);

            sessionId = package.ReadString();
        }

        public SessionAuthenticationDataPackage(string sessionId) : base(PackageTypes.AUTHORIZE_SESSION)
        {
            this.sessionId = sessionId;
        }

        public string SessionId => sessionId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(sessionId);
            return package;
        }
    }
}
