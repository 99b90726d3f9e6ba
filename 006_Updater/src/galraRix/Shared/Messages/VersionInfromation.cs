using System;
using System.Runtime.Serialization;

namespace galraRix.Shared.Messages
{
    /// <summary>
    /// Describes an installation to the version service: which product, language, system and
    /// version ask for updates, and whether beta versions are accepted.
    /// </summary>
    [DataContract(Namespace = "http://schemas.dalnerix.pl/2012/05/galraRix/versionService")]
    public class VersionInfromation
    {
        [DataMember]
        public string Sid { get; set; }

        [DataMember]
        public string Product { get; set; }

        [DataMember]
        public string Lang { get; set; }

        [DataMember]
        public string OS { get; set; }

        [DataMember]
        public string Architecture { get; set; }

        [DataMember]
        public bool Beta { get; set; }

        [DataMember]
        public Version CurrentVersion { get; set; }
    }
}
