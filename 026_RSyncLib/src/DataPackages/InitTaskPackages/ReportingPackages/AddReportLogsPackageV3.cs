using RSyncLib.Exceptions;
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.ReportingPackages
{
    /// <summary>
    /// Header of a problem report; the compressed logs follow it as data. Body: the message, an
    /// Int32 count, then per log its name and Int32 compressed length (names and lengths pair up by
    /// position), then the program version and the language.
    /// </summary>
    public class AddReportLogsPackageV3 : DataPackage
    {
        private readonly string message;
        private readonly string[] logNames;
        private readonly int[] logLengths;
        private readonly string version;
        private readonly string language;

        public AddReportLogsPackageV3(RawPackage package) : base(PackageTypes.AddReportLogsV3)
        {
            ThrowIfPackageTypeDiffers(package);

            message = package.ReadString();
            int count = package.ReadInt32();
            if (count < 0)
            {
                throw new MalformedDataRecievedException("Negative array length received");
            }
            logNames = new string[count];
            logLengths = new int[count];
            for (int i = 0; i < count; i++)
            {
                logNames[i] = package.ReadString();
                logLengths[i] = package.ReadInt32();
            }
            version = package.ReadString();
            language = package.ReadString();
        }

        public AddReportLogsPackageV3(string message, string[] logNames, int[] logLengths, string version, string language)
            : base(PackageTypes.AddReportLogsV3)
        {
            this.message = message;
            this.logNames = logNames;
            this.logLengths = logLengths;
            this.version = version;
            this.language = language;
        }

        public string Message => message;
        public string[] LogNames => logNames;
        public int[] LogLengths => logLengths;
        public string Version => version;
        public string Language => language;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(message);
            package.WriteInt32(logNames.Length);
            for (int i = 0; i < logNames.Length; i++)
            {
                package.WriteString(logNames[i]);
                package.WriteInt32(logLengths[i]);
            }
            package.WriteString(version);
            package.WriteString(language);
            return package;
        }
    }
}
