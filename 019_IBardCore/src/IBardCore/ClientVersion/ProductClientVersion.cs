/*
 * At construction, it records the entry assembly's version, the fixed product code Client and a
 * string naming the operating system. All three values are read-only afterwards and serve the
 * remote-communication client version interface.
 */
using System;

namespace IBardCore.ClientVersion
{
    public partial class ProductClientVersion : JalraNia.RemoteCommunication.IProductClientVersion
    {
        private System.Version versionNumber;
        private string productCodeString;
        private string operatingSystemString;

        public ProductClientVersion()
        { SetVersionNumber(System.Reflection.Assembly.GetEntryAssembly().GetName().Version);
            SetProductCodeString("Client");

          OperatingSystem os = Environment.OSVersion;
          PlatformID platform = os.Platform;
          global::System.Version osVersion;

            // Every Windows-family platform yields "NT" plus the four version parts, e.g. version
            // 6.1.7601.0 gives "NT 6.1.7601.0".
            switch (platform)
            {
                case PlatformID.Win32S:
                case PlatformID.Win32Windows:
                case PlatformID.Win32NT:
                case PlatformID.WinCE:
                    osVersion = Environment.OSVersion.Version;
                    SetOperatingSystemString(string.Format("NT {0}.{1}.{2}.{3}", new object[]{ osVersion.Major,
                                                osVersion.Minor,
                                                osVersion.Build,
                                                osVersion.Revision })); break;
                // Unix and MacOSX carry a bare name with no version numbers.
                case PlatformID.Unix: SetOperatingSystemString("Unix"); break;
                case PlatformID.MacOSX: SetOperatingSystemString("MacOSX"); break;
                // Xbox and any unlisted platform throw ArgumentException, so the object cannot be
                // constructed there.
                case PlatformID.Xbox:
                default:
                   throw new ArgumentException("Unknown product code");
            }
        }

        public System.Version VersionNumber { get { return versionNumber; } }

        private void SetVersionNumber(global::System.Version value) { versionNumber = value; }

        public string ProductCodeString { get { return productCodeString; } }

        private void SetProductCodeString(string value) { productCodeString = value; }

        public string OperatingSystemString { get { return operatingSystemString; } }

        private void SetOperatingSystemString(string value) { operatingSystemString = value; }
    }
}
