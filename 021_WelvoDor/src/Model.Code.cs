/*
 * RootNode is an Entity Framework entity for one synchronization and backup root: it pairs a local
 * path string with a remote path string and stores its options as Int64 flags, nullable IDs and
 * booleans. Each scalar setter brackets the write with ReportPropertyChanging and
 * ReportPropertyChanged so the entity's change tracking sees it. The explicit ISynchronizationRoot
 * and IBackupTask members turn the integer flags into booleans and wrap the path strings into path
 * objects. IsValidChildOf decides whether this node can sit under another root, and Accept hands
 * the node to a BackupTaskVisitor.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace WelvoDor
{
    #region Сущности

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "SynchModel", Name = "RootNode")]
    public class RootNode : EntityObject, ISynchronizationRoot, IBackupTask
    {
        /// <summary>
        /// Path wrappers for the explicit interface properties, built from the LocalPath and
        /// RemotePath strings on first read and reused after that; no constructor or setter shown
        /// here assigns them.
        /// </summary>
        private IBardLocalPath _localPath;
        private IBardVisualRemotePath _remotePath;

        #region Основные свойства

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public global::System.Int64 ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the key setter skips the change reports when the value is unchanged; every
                // other setter reports even when the same value is assigned again.
                if (_ID != value)
                {
                    // Changing is reported before the field is written so the change tracker can
                    // capture the old value; Changed afterwards records the new one.
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Int64 _ID;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.String LocalPath
        {
            get
            {
                return _LocalPath;
            }
            set
            {
                ReportPropertyChanging("LocalPath");
                // The false argument marks the column as non-nullable, so SetValidValue rejects a
                // null path instead of storing it.
                _LocalPath = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LocalPath");
            }
        }
        private global::System.String _LocalPath;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.String RemotePath
        {
            get
            {
                return _RemotePath;
            }
            set
            {
                ReportPropertyChanging("RemotePath");
                _RemotePath = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RemotePath");
            }
        }
        private global::System.String _RemotePath;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int64 IdFilter
        {
            get
            {
                return _IdFilter;
            }
            set
            {
                ReportPropertyChanging("IdFilter");
                _IdFilter = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IdFilter");
            }
        }
        private global::System.Int64 _IdFilter;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int64 Encrypt
        {
            // Kept as a raw Int64 rather than a boolean; the constructors write only 0 or 1, but
            // IBackupTask.Encrypted passes any stored long through unchanged.
            get
            {
                return _Encrypt;
            }
            set
            {
                ReportPropertyChanging("Encrypt");
                _Encrypt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Encrypt");
            }
        }
        private global::System.Int64 _Encrypt;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<global::System.Int64> Compress
        {
            // Nullable, unlike Encrypt; IBackupTask.Compression reads null the same as 0, so null
            // means no compression.
            get
            {
                return _Compress;
            }
            set
            {
                ReportPropertyChanging("Compress");
                _Compress = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Compress");
            }
        }
        private global::System.Nullable<global::System.Int64> _Compress;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<global::System.Int64> ForceVSS
        {
            // Nullable like Compress; ISynchronizationRoot.ForceVSS treats null and 0 alike as
            // false.
            get
            {
                return _ForceVSS;
            }
            set
            {
                ReportPropertyChanging("ForceVSS");
                _ForceVSS = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ForceVSS");
            }
        }
        private global::System.Nullable<global::System.Int64> _ForceVSS;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<global::System.Int64> DatabaseID
        {
            // Passed straight through from the constructors, so a null databaseId leaves the node
            // without a database.
            get
            {
                return _DatabaseID;
            }
            set
            {
                ReportPropertyChanging("DatabaseID");
                _DatabaseID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DatabaseID");
            }
        }
        private global::System.Nullable<global::System.Int64> _DatabaseID;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean TwoWaySync
        {
            get
            {
                return _TwoWaySync;
            }
            set
            {
                ReportPropertyChanging("TwoWaySync");
                _TwoWaySync = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TwoWaySync");
            }
        }
        private global::System.Boolean _TwoWaySync;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String UserSid
        {
            get
            {
                return _UserSid;
            }
            set
            {
                ReportPropertyChanging("UserSid");
                // The true argument allows null, matching IsNullable = true on this column.
                _UserSid = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("UserSid");
            }
        }
        private global::System.String _UserSid;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean ForceHashsumRecalculation
        {
            get
            {
                return _ForceHashsumRecalculation;
            }
            set
            {
                ReportPropertyChanging("ForceHashsumRecalculation");
                _ForceHashsumRecalculation = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ForceHashsumRecalculation");
            }
        }
        private global::System.Boolean _ForceHashsumRecalculation;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<global::System.Int64> ScheduleID
        {
            // Also reachable through ISynchronizationRoot.ScheduleID, which reads and writes this
            // property directly.
            get
            {
                return _ScheduleID;
            }
            set
            {
                ReportPropertyChanging("ScheduleID");
                _ScheduleID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ScheduleID");
            }
        }
        private global::System.Nullable<global::System.Int64> _ScheduleID;

        #endregion

        #region Навигационные свойства

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [DataMemberAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_RootNodes_1_0", "Credential")]
        public Credential Credential
        {
            get
            {
                // The credential is resolved through the relationship manager by relationship name
                // and role, not held in a field, so Value is null when no credential is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Credential>("SynchModel.FK_RootNodes_1_0", "Credential").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Credential>("SynchModel.FK_RootNodes_1_0", "Credential").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Credential> CredentialReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Credential>("SynchModel.FK_RootNodes_1_0", "Credential");
            }
            set
            {
                // A null assignment is ignored, so the existing reference object stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Credential>("SynchModel.FK_RootNodes_1_0", "Credential", value);
                }
            }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Parameterless constructor; CreateRootNode also builds the entity through it and then
        /// sets properties.
        /// </summary>
        public RootNode()
        {
        }

        /// <summary>
        /// Path objects are reduced to their FullPath strings and booleans to 0 or 1, e.g.
        /// encrypted = true, compressPackages = false gives Encrypt 1, Compress 0; ID, IdFilter and
        /// ScheduleID keep their defaults of 0, 0 and null.
        /// </summary>
        public RootNode(IBardLocalPath localPath, IBardVisualRemotePath remotePath, bool encrypted, bool compressPackages, bool forceVSS, long? databaseId, bool twoWaySync, string userSid, bool forceHashsum)
        {
            LocalPath = localPath.FullPath;
            RemotePath = remotePath.FullPath;
            Encrypt = encrypted ? 1 : 0;
            Compress = compressPackages ? 1 : 0;
            ForceVSS = forceVSS ? 1 : 0;
            DatabaseID = databaseId;
            TwoWaySync = twoWaySync;
            UserSid = userSid;
            ForceHashsumRecalculation = forceHashsum;
        }

        /// <summary>
        /// Same as the constructor above, except ForceHashsumRecalculation is left at false.
        /// </summary>
        public RootNode(IBardLocalPath localPath, IBardVisualRemotePath remotePath, bool encrypted, bool compressPackages, bool forceVSS, long? databaseId, bool twoWaySync, string userSid)
        {
            LocalPath = localPath.FullPath;
            RemotePath = remotePath.FullPath;
            Encrypt = encrypted ? 1 : 0;
            Compress = compressPackages ? 1 : 0;
            ForceVSS = forceVSS ? 1 : 0;
            DatabaseID = databaseId;
            TwoWaySync = twoWaySync;
            UserSid = userSid;
        }

        #endregion

        #region ISynchronizationRoot Members

        IBardLocalPath ISynchronizationRoot.LocalPath
        {
            // The wrapper is created on the first read and kept in _localPath for later reads.
            get { return _localPath ?? (_localPath = IBardLocalPath.Wrap(this.LocalPath)); }
        }

        IBardVisualRemotePath ISynchronizationRoot.TargetRemotePath
        {
            // Built lazily from the RemotePath string in the same way as LocalPath above.
            get { return _remotePath ?? (_remotePath = IBardVisualRemotePath.Wrap(this.RemotePath)); }
        }

        Int64? ISynchronizationRoot.ScheduleID
        {
            get { return ScheduleID; }
            set { ScheduleID = value; }
        }

        /// <summary>
        /// Maps the interface name FilterID onto the IdFilter column in both directions.
        /// </summary>
        Int64 ISynchronizationRoot.FilterID
        {
            get { return IdFilter; }
            set { IdFilter = value; }
        }

        bool ISynchronizationRoot.ForceVSS
        {
            // True only for a non-null, non-zero value: null gives false, 0 gives false, 2 gives
            // true; the setter writes only 0 or 1, never null.
            get { return ForceVSS.HasValue && ForceVSS != 0; }
            set { ForceVSS = value ? 1 : 0; }
        }

        bool ISynchronizationRoot.ForceHashsum
        {
            get { return ForceHashsumRecalculation; }
            set { ForceHashsumRecalculation = value; }
        }

        int? ISynchronizationRoot.CredentialsId
        {
            get
            {
                // Null when no credential is attached; otherwise the Int64 key is narrowed to int
                // by the cast.
                return Credential == null ? (int?)null : (int)Credential.ID;
            }
            set
            {
                // Clears the reference first, so a null value leaves the node with no credential.
                Credential = null;
                if (value != null)
                {
                    // The new Credential carries only the ID, e.g. assigning 5 attaches an object
                    // whose ID is 5 and whose other members keep their defaults.
                    Credential = new Credential
                    {
                        ID =  value.Value
                    };
                }
            }
        }

        #endregion

        #region IBackupTask Members

        bool IBackupTask.Compression
        {
            // Mirrors ISynchronizationRoot.ForceVSS: null or 0 reads as false, and the setter
            // stores 1 or 0.
            get { return Compress.HasValue && Compress != 0; }
            set { Compress = value ? 1 : 0; }
        }

        long IBackupTask.Encrypted
        {
            // Exposes the stored long as is, so values other than 0 and 1 reach the caller
            // unchanged.
            get { return Encrypt; }
            set { Encrypt = value; }
        }

        string IBackupTask.Name
        {
            // The task name is the full local path, taken through the cached wrapper rather than
            // the raw LocalPath string.
            get { return ((ISynchronizationRoot)this).LocalPath.FullPath; }
        }

        #endregion

        public bool Accept(BackupTaskVisitor visitor)
        {
            // Double dispatch: the visitor's overload for RootNode runs, and its boolean result is
            // returned as is.
            return visitor.Visit(this);
        }

        internal bool IsValidChildOf(ISynchronizationRoot rootNode)
        {
            // Held as the interface type so LocalPath and TargetRemotePath below resolve to the
            // wrapped path objects, not the string columns.
            ISynchronizationRoot thisNode = this;
            if (rootNode == null)
                return false;
            // Both ancestor checks must pass before element counts are compared; a null root was
            // already rejected above.
            if (!rootNode.LocalPath.IsAncestorOf(thisNode.LocalPath)) //проверка локального пути
                return false;
            if (!rootNode.TargetRemotePath.IsAncestorOf(thisNode.TargetRemotePath)) //проверка удалённого пути
                return false;
            // Comparison starts just below each ancestor: localI and remoteI are the ancestors'
            // element counts, so they index this node's first element beyond each ancestor.
            var localI = rootNode.LocalPath.PathElements.Length;
            var remoteI = rootNode.TargetRemotePath.PathElements.Length;
            // The loop is bounded by both depths. The child is valid only if both paths end
            // together, so the parts below the ancestors have the same number of elements.
            while (localI < thisNode.LocalPath.PathElements.Length && remoteI < thisNode.TargetRemotePath.PathElements.Length)
            {
                // Matching elements are compared with != at the same offset, e.g. root local with
                // 2 elements and root remote with 1, child local [.., .., x, y] and child remote
                // [.., x, y] compare x with x and then y with y.
                if (thisNode.LocalPath.PathElements[localI] != thisNode.TargetRemotePath.PathElements[remoteI])
                    return false;
                localI++;
                remoteI++;
            }
            // Continuing the example, both indices reach their ends (4 and 3), so the result is
            // true; if the child remote had only [.., x], the loop stops with remoteI at 2 but
            // localI at 3 of 4, and the result is false.
            return localI == thisNode.LocalPath.PathElements.Length && remoteI == thisNode.TargetRemotePath.PathElements.Length;
        }

        /// <summary>
        /// Создать объект RootNode.
        /// </summary>
        /// <param name="id">Исходное значение свойства ID.</param>
        /// <param name="localPath">Исходное значение свойства LocalPath.</param>
        /// <param name="remotePath">Исходное значение свойства RemotePath.</param>
        /// <param name="idFilter">Исходное значение свойства IdFilter.</param>
        /// <param name="encrypt">Исходное значение свойства Encrypt.</param>
        /// <param name="twoWaySync">Исходное значение свойства TwoWaySync.</param>
        /// <param name="forceHashsumRecalculation">Исходное значение свойства ForceHashsumRecalculation.</param>
        public static RootNode CreateRootNode(global::System.Int64 id, global::System.String localPath, global::System.String remotePath, global::System.Int64 idFilter, global::System.Int64 encrypt, global::System.Boolean twoWaySync, global::System.Boolean forceHashsumRecalculation)
        {
            // Sets only the non-nullable columns through their setters, so change reports fire;
            // Compress, ForceVSS, DatabaseID, UserSid and ScheduleID stay null, and Compress read
            // through IBackupTask.Compression is therefore false.
            return new RootNode
            {
                ID = id,
                LocalPath = localPath,
                RemotePath = remotePath,
                IdFilter = idFilter,
                Encrypt = encrypt,
                TwoWaySync = twoWaySync,
                ForceHashsumRecalculation = forceHashsumRecalculation,
            };
        }
    }

    #endregion
}
