using System;

namespace RSyncLib.DataPackages.InitTaskPackages.ReportingPackages
{
    /// <summary>
    /// A suggestion the user sends. Body: the text as a string.
    /// </summary>
    public class AddSuggestionPackage : DataPackage
    {
        private readonly string suggestion;

        public AddSuggestionPackage(RawPackage package) : base(PackageTypes.AddSuggestion)
        {
            ThrowIfPackageTypeDiffers(package);

            suggestion = package.ReadString();
        }

        public AddSuggestionPackage(string suggestion) : base(PackageTypes.AddSuggestion)
        {
            this.suggestion = suggestion;
        }

        public string Suggestion => suggestion;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(suggestion);
            return package;
        }
    }
}
