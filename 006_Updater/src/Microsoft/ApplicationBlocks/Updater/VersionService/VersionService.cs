using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using galraRix.Shared.Messages;

namespace Microsoft.ApplicationBlocks.Updater.VersionService
{
    /// <summary>
    /// Proxy of the version service that the updater asks for a newer version. The service
    /// answers with an UpdateInfo: no Version means there is nothing to update to.
    /// </summary>
    [ServiceContract(Name = "VersionService", Namespace = VersionServiceClient.ContractNamespace)]
    public interface IVersionService
    {
        [OperationContract]
        UpdateInfo CheckForUpdate(VersionInfromation versionInformation);
    }

    public class VersionServiceClient : ClientBase<IVersionService>, IVersionService
    {
        public const string ContractNamespace = "http://schemas.dalnerix.pl/2012/05/galraRix/versionService";

        public VersionServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public UpdateInfo CheckForUpdate(VersionInfromation versionInformation)
        {
            return Channel.CheckForUpdate(versionInformation);
        }
    }

    [DataContract(Namespace = VersionServiceClient.ContractNamespace)]
    public class UpdateInfo
    {
        /// <summary>
        /// Text for the log, given with or without a version.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public Guid ManifestId { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// A major upgrade ships an installer (.msi or .exe) instead of a new version folder.
        /// </summary>
        [DataMember]
        public bool IsMajorUpgrade { get; set; }

        /// <summary>
        /// False when the server asks the client to come back after DownloadRetryTimeSpan.
        /// </summary>
        [DataMember]
        public bool CanDownloadNow { get; set; }

        [DataMember]
        public TimeSpan DownloadRetryTimeSpan { get; set; }

        /// <summary>
        /// Address that the file sources are relative to; it should end with '/'.
        /// </summary>
        [DataMember]
        public string FilesBase { get; set; }

        [DataMember]
        public FileEntry[] Files { get; set; }

        [DataMember]
        public ActivationProcessor[] ActivationProcessors { get; set; }
    }

    [DataContract(Namespace = VersionServiceClient.ContractNamespace)]
    public class FileEntry
    {
        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public bool Transient { get; set; }
    }

    /// <summary>
    /// An activation step: Type names an IActivationProcessor, Properties are its settings.
    /// </summary>
    [DataContract(Namespace = VersionServiceClient.ContractNamespace)]
    public class ActivationProcessor
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public KeyValuePair[] Properties { get; set; }
    }

    [DataContract(Namespace = VersionServiceClient.ContractNamespace)]
    public class KeyValuePair
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
