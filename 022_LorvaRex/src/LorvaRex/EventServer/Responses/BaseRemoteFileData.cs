/*
 * Describes one remote file or folder as the server reports it. Fields with a JsonProperty
 * attribute are bound by name from the server's JSON. The rest carry no wire name and hold local
 * state such as parent, sync roots, recovery state and sharing. It is abstract: RawRemoteFileData
 * fills it from a raw listing, and RemoteFileData adds sharing recipients.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.Crypt;
using System.IO;

namespace LorvaRex.EventServer.Responses
{
    [Serializable]
    public abstract partial class BaseRemoteFileData
    {
        /// <summary>
        /// The wire name fileId differs from the property name. Renaming Id keeps the binding;
        /// changing the attribute string breaks it.
        /// </summary>
        [JsonProperty("fileId")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("extension")]
        public string Extension { get; set; }

        [JsonProperty("folder")]
        public bool IsFolder { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("encrypted")]
        public bool Encrypted { get; set; }

        [JsonProperty("sync")]
        public bool IsSynchronized { get; set; }

        [JsonProperty("twoWaySync")]
        public bool TwoWaySync { get; set; }

        [JsonProperty("damaged")]
        public bool IsDamaged { get; set; }

        /// <summary>
        /// The JSON keys moddate and adddate fill these two non-nullable dates.
        /// </summary>
        [JsonProperty("moddate")]
        public DateTime LastModificationDate { get; set; }

        [JsonProperty("adddate")]
        public DateTime AdditionDate { get; set; }

        [JsonProperty("revision")]
        public long Revision { get; set; }

        [JsonProperty("writePrivilege")]
        public bool HasWritePrivilege { get; set; }
        
        /// <summary>
        /// From here on the properties have no JsonProperty attribute, so no server field name is
        /// attached to them.
        /// </summary>
        public bool IsSharingRoot { get; set; }
        
        public bool IsSynchronizationRoot { get; set; }
        
        public bool IsParentSpecified { get; set; }

        public bool IsVersioned { get; set; }

        public long ParentId { get; set; }

        /// <summary>
        /// Unlike the dates above, these two can be null to mean that no value is known.
        /// </summary>
        public DateTime? LocalModificationDate { get; set; }
        
        public DateTime? LastChildRemovalDate { get; set; }
        
        public FileAttributes Attributes { get; set; }

        public DatabaseFileRecoveryState RecoveryState { get; set; }

        public SpecialFileType SpecialType { get; set; }

        public EncryptionType Encryption { get; set; }
        
        /// <summary>
        /// RawRemoteFileData sets SharedBy from a numeric user id, or to null when none is given.
        /// </summary>
        public ISharingInfo SharedBy { get; set; }

        public ISharedByLink SharedByLink { get; set; }
    }
}
