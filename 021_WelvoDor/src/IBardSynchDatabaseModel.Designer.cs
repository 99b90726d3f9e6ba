namespace WelvoDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SynchModel", Name="DBDirectory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DBDirectory : EntityObject , IMutableSynchronizedFolder, IMutableSynchronizedElement, ISynchronizedFolder, ISynchronizedElement, IRemoteFolder, IRemoteElement
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DBDirectory object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="localPath">Initial value of the LocalPath property.</param>
        /// <param name="remotePath">Initial value of the RemotePath property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        /// <param name="modificationDate">Initial value of the ModificationDate property.</param>
        /// <param name="revision">Initial value of the Revision property.</param>
        public static DBDirectory CreateDBDirectory(global::System.Int64 id, global::System.String localPath, global::System.String remotePath, global::System.String status, global::System.DateTime modificationDate, global::System.Int64 revision)
        {
            DBDirectory dBDirectory = new DBDirectory();
            dBDirectory.ID = id;
            dBDirectory.LocalPath = localPath;
            dBDirectory.RemotePath = remotePath;
            dBDirectory.Status = status;
            dBDirectory.ModificationDate = modificationDate;
            dBDirectory.Revision = revision;
            return dBDirectory;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LocalPath
        {
            get
            {
                return _LocalPath;
            }
            set
            {
                ReportPropertyChanging("LocalPath");
                _LocalPath = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LocalPath");
            }
        }
        private global::System.String _LocalPath;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Status
        {
            get
            {
                return _Status;
            }
            set
            {
                ReportPropertyChanging("Status");
                _Status = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Status");
            }
        }
        private global::System.String _Status;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> DatabaseID
        {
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
        private Nullable<global::System.Int64> _DatabaseID;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModificationDate
        {
            get
            {
                return _ModificationDate;
            }
            set
            {
                ReportPropertyChanging("ModificationDate");
                _ModificationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModificationDate");
            }
        }
        private global::System.DateTime _ModificationDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastChildRemovalDate
        {
            get
            {
                return _LastChildRemovalDate;
            }
            set
            {
                ReportPropertyChanging("LastChildRemovalDate");
                _LastChildRemovalDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastChildRemovalDate");
            }
        }
        private Nullable<global::System.DateTime> _LastChildRemovalDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> LastTransferStatus
        {
            get
            {
                return _LastTransferStatus;
            }
            set
            {
                ReportPropertyChanging("LastTransferStatus");
                _LastTransferStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastTransferStatus");
            }
        }
        private Nullable<global::System.Int64> _LastTransferStatus;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Revision
        {
            get
            {
                return _Revision;
            }
            set
            {
                ReportPropertyChanging("Revision");
                _Revision = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Revision");
            }
        }
        private global::System.Int64 _Revision;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_Directories_0_0", "DBDirectory1")]
        public EntityCollection<DBDirectory> Directories1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory1", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DBDirectory> Directory1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_Directories_0_0", "DBDirectory")]
        public DBDirectory Directory1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Directories_0_0", "DBDirectory").Value = value;
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_Files_0_0", "DBFile")]
        public EntityCollection<DBFile> Files
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DBFile>("SynchModel.FK_Files_0_0", "DBFile");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DBFile>("SynchModel.FK_Files_0_0", "DBFile", value);
                }
            }
        }

        #endregion

        IBardLocalPath IMutableSynchronizedElement.LocalPath
        {
            get { return ((ISynchronizedElement)this).LocalPath; }
            set { LocalPath = value.FullPath; }
        }
        IBardVisualRemotePath IMutableSynchronizedElement.RemotePath
        {
            get { return ((IRemoteElement)this).RemotePath; }
            set { RemotePath = value.FullPath; }
        }
        Int64 IMutableSynchronizedElement.Revision
        {
            get { return ((IRemoteElement)this).Revision; }
            set { Revision = value; }
        }
        DateTime IMutableSynchronizedElement.ModificationDate
        {
            get { return ((IRemoteElement)this).ModificationDate; }
            set { ModificationDate = value; }
        }
        LastTransferStatus IMutableSynchronizedElement.LastTransferStatus
        {
            get { return ((IRemoteElement)this).LastTransferStatus; }
            set { LastTransferStatus = (int)value; }
        }

        SynchronizationStatus IMutableSynchronizedElement.Status
        {
            get { return ((ISynchronizedElement)this).Status; }
            set { Status = value.TranslateStatus(); }
        }
        DBDirectory IMutableSynchronizedElement.Parent
        {
            get { SynchronizedElementUtils.Load<DBDirectory>(Directory1Reference); return Directory1; }
            set { Directory1 = value; }
        }
        Int64? IMutableSynchronizedFolder.DatabaseId
        {
            get { return DatabaseID; }
            set { DatabaseID = value; }
        }

        IEnumerable<IMutableSynchronizedElement> IMutableSynchronizedFolder.Children
        {
            get
            {
                SynchronizedElementUtils.Load<DBDirectory>(Directories1);
                foreach(var child in Directories1)
                {
                    yield return child;
                }
                SynchronizedElementUtils.Load<DBFile>(Files);
                foreach (var child in Files)
                {
                    yield return child;
                }
            }
        }

        #region ISynchronizedElement Members

        Int64 IRemoteElement.Revision
        {
            get { return Revision; }
        }

        DateTime IRemoteElement.ModificationDate
        {
            get { return ModificationDate; }
        }

        IBardLocalPath ISynchronizedElement.LocalPath
        {
            get { return IBardLocalPath.Wrap(LocalPath); }
        }
        SynchronizationStatus ISynchronizedElement.Status
        {
            get { return Status.TranslateStatus(); }
        }

        #endregion

        #region IRemoteElement Members

        IBardVisualRemotePath IRemoteElement.RemotePath
        {
            get { return IBardVisualRemotePath.Wrap(RemotePath); }
        }

        string IRemoteElement.Name
        {
            get { return ((IRemoteElement)this).RemotePath.GetFileName(); }
        }

        LastTransferStatus IRemoteElement.LastTransferStatus
        {
            get { return LastTransferStatus.TranslateWith<Int64?, LastTransferStatus>(SynchronizedElementUtils.TranslateTransferStatus); }
        }

        #endregion

        #region IRemoteFolder Members

        DateTime? IRemoteFolder.LastChildRemovalDate
        {
            get { return LastChildRemovalDate; }
            set { LastChildRemovalDate = value; }
        }

        Int64? IRemoteFolder.DatabaseId
        {
            get { return DatabaseID; }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SynchModel", Name="DBFile")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DBFile : EntityObject, IMutableSynchronizedFile, IMutableSynchronizedElement, ISynchronizedFile, ISynchronizedElement, IRemoteElement
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DBFile object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="localPath">Initial value of the LocalPath property.</param>
        /// <param name="remotePath">Initial value of the RemotePath property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        /// <param name="modificationDate">Initial value of the ModificationDate property.</param>
        /// <param name="revision">Initial value of the Revision property.</param>
        public static DBFile CreateDBFile(global::System.Int64 id, global::System.String localPath, global::System.String remotePath, global::System.String status, global::System.DateTime modificationDate, global::System.Int64 revision)
        {
            DBFile dBFile = new DBFile();
            dBFile.ID = id;
            dBFile.LocalPath = localPath;
            dBFile.RemotePath = remotePath;
            dBFile.Status = status;
            dBFile.ModificationDate = modificationDate;
            dBFile.Revision = revision;
            return dBFile;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LocalPath
        {
            get
            {
                return _LocalPath;
            }
            set
            {
                ReportPropertyChanging("LocalPath");
                _LocalPath = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LocalPath");
            }
        }
        private global::System.String _LocalPath;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Status
        {
            get
            {
                return _Status;
            }
            set
            {
                ReportPropertyChanging("Status");
                _Status = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Status");
            }
        }
        private global::System.String _Status;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModificationDate
        {
            get
            {
                return _ModificationDate;
            }
            set
            {
                ReportPropertyChanging("ModificationDate");
                _ModificationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModificationDate");
            }
        }
        private global::System.DateTime _ModificationDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String HashSum
        {
            get
            {
                return _HashSum;
            }
            set
            {
                ReportPropertyChanging("HashSum");
                _HashSum = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("HashSum");
            }
        }
        private global::System.String _HashSum;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> LastTransferStatus
        {
            get
            {
                return _LastTransferStatus;
            }
            set
            {
                ReportPropertyChanging("LastTransferStatus");
                _LastTransferStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastTransferStatus");
            }
        }
        private Nullable<global::System.Int64> _LastTransferStatus;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Revision
        {
            get
            {
                return _Revision;
            }
            set
            {
                ReportPropertyChanging("Revision");
                _Revision = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Revision");
            }
        }
        private global::System.Int64 _Revision;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_Files_0_0", "DBDirectory")]
        public DBDirectory Directory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Files_0_0", "DBDirectory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Files_0_0", "DBDirectory").Value = value;
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DBDirectory> DirectoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DBDirectory>("SynchModel.FK_Files_0_0", "DBDirectory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DBDirectory>("SynchModel.FK_Files_0_0", "DBDirectory", value);
                }
            }
        }

        #endregion

        IBardLocalPath IMutableSynchronizedElement.LocalPath
        {
            get { return ((ISynchronizedElement)this).LocalPath; }
            set { LocalPath = value.FullPath; }
        }
        IBardVisualRemotePath IMutableSynchronizedElement.RemotePath
        {
            get { return ((IRemoteElement)this).RemotePath; }
            set { RemotePath = value.FullPath; }
        }
        Int64 IMutableSynchronizedElement.Revision
        {
            get { return ((IRemoteElement)this).Revision; }
            set { Revision = value; }
        }
        DateTime IMutableSynchronizedElement.ModificationDate
        {
            get { return ((IRemoteElement)this).ModificationDate; }
            set { ModificationDate = value; }
        }
        LastTransferStatus IMutableSynchronizedElement.LastTransferStatus
        {
            get { return ((IRemoteElement)this).LastTransferStatus; }
            set { LastTransferStatus = (int)value; }
        }

        SynchronizationStatus IMutableSynchronizedElement.Status
        {
            get { return ((ISynchronizedElement)this).Status; }
            set { Status = value.TranslateStatus(); }
        }

        DBDirectory IMutableSynchronizedElement.Parent
        {
            get { SynchronizedElementUtils.Load<DBDirectory>(DirectoryReference); return Directory; }
            set { Directory = value; }
        }

        #region ISynchronizedElement Members

        Int64 IRemoteElement.Revision
        {
            get { return Revision; }
        }

        DateTime IRemoteElement.ModificationDate
        {
            get { return ModificationDate; }
        }

        IBardLocalPath ISynchronizedElement.LocalPath
        {
            get { return IBardLocalPath.Wrap(LocalPath); }
        }
        SynchronizationStatus ISynchronizedElement.Status
        {
            get { return Status.TranslateStatus(); }
        }
        #endregion

        #region IRemoteElement Members

        IBardVisualRemotePath IRemoteElement.RemotePath
        {
            get { return IBardVisualRemotePath.Wrap(RemotePath); }
        }

        string IRemoteElement.Name
        {
            get { return ((IRemoteElement)this).RemotePath.GetFileName(); }
        }

        LastTransferStatus IRemoteElement.LastTransferStatus
        {
            get { return LastTransferStatus.TranslateWith<Int64?, LastTransferStatus>(SynchronizedElementUtils.TranslateTransferStatus); }
        }

        #endregion

        #region ISynchronizedFile Members

        string ISynchronizedFile.HashSum
        {
            get { return HashSum; }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SynchModel", Name="DeferredSynchronization")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DeferredSynchronization : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DeferredSynchronization object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="remotePath">Initial value of the RemotePath property.</param>
        public static DeferredSynchronization CreateDeferredSynchronization(global::System.Int64 id, global::System.String remotePath)
        {
            DeferredSynchronization deferredSynchronization = new DeferredSynchronization();
            deferredSynchronization.ID = id;
            deferredSynchronization.RemotePath = remotePath;
            return deferredSynchronization;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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

        #endregion

    }

    #endregion

    
}
