#pragma warning disable 1591

namespace WelvoDor
{
	#region Entities
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SynchModel", Name="BackupTask")]
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public class BackupTask : global::System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new BackupTask object.
		/// </summary>
		/// <param name="id">Initial value of the ID property.</param>
		/// <param name="server">Initial value of the Server property.</param>
		/// <param name="loginAuthorization">Initial value of the LoginAuthorization property.</param>
		/// <param name="databaseName">Initial value of the DatabaseName property.</param>
		/// <param name="iBardPath">Initial value of the IBardPath property.</param>
		/// <param name="tempPath">Initial value of the TempPath property.</param>
		/// <param name="forceFullBackup">Initial value of the ForceFullBackup property.</param>
		/// <param name="incrementalBackups">Initial value of the IncrementalBackups property.</param>
		/// <param name="maxIncrementalBackups">Initial value of the MaxIncrementalBackups property.</param>
		/// <param name="backupInfoIdOnServer">Initial value of the BackupInfoIdOnServer property.</param>
		/// <param name="encrypt">Initial value of the Encrypt property.</param>
		public static BackupTask CreateBackupTask(global::System.Int64 id, global::System.String server, global::System.Boolean loginAuthorization, global::System.String databaseName, global::System.String iBardPath, global::System.String tempPath, global::System.Boolean forceFullBackup, global::System.Int64 incrementalBackups, global::System.Int64 maxIncrementalBackups, global::System.Int64 backupInfoIdOnServer, global::System.Int64 encrypt)
		{
			BackupTask backupTask = new BackupTask();
			backupTask.ID = id;
			backupTask.Server = server;
			backupTask.LoginAuthorization = loginAuthorization;
			backupTask.DatabaseName = databaseName;
			backupTask.IBardPath = iBardPath;
			backupTask.TempPath = tempPath;
			backupTask.ForceFullBackup = forceFullBackup;
			backupTask.IncrementalBackups = incrementalBackups;
			backupTask.MaxIncrementalBackups = maxIncrementalBackups;
			backupTask.BackupInfoIdOnServer = backupInfoIdOnServer;
			backupTask.Encrypt = encrypt;
			return backupTask;
		}
		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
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
					_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ID");
				}
			}
		}
		private global::System.Int64 _ID;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String Server
		{
			get
			{
				return _Server;
			}
			set
			{
				ReportPropertyChanging("Server");
				_Server = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Server");
			}
		}
		private global::System.String _Server;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean LoginAuthorization
		{
			get
			{
				return _LoginAuthorization;
			}
			set
			{
				ReportPropertyChanging("LoginAuthorization");
				_LoginAuthorization = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("LoginAuthorization");
			}
		}
		private global::System.Boolean _LoginAuthorization;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String Login
		{
			get
			{
				return _Login;
			}
			set
			{
				ReportPropertyChanging("Login");
				_Login = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("Login");
			}
		}
		private global::System.String _Login;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String Password
		{
			get
			{
				return _Password;
			}
			set
			{
				ReportPropertyChanging("Password");
				_Password = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("Password");
			}
		}
		private global::System.String _Password;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String DatabaseName
		{
			get
			{
				return _DatabaseName;
			}
			set
			{
				ReportPropertyChanging("DatabaseName");
				_DatabaseName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("DatabaseName");
			}
		}
		private global::System.String _DatabaseName;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String IBardPath
		{
			get
			{
				return _IBardPath;
			}
			set
			{
				ReportPropertyChanging("IBardPath");
				_IBardPath = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("IBardPath");
			}
		}
		private global::System.String _IBardPath;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String TempPath
		{
			get
			{
				return _TempPath;
			}
			set
			{
				ReportPropertyChanging("TempPath");
				_TempPath = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("TempPath");
			}
		}
		private global::System.String _TempPath;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean ForceFullBackup
		{
			get
			{
				return _ForceFullBackup;
			}
			set
			{
				ReportPropertyChanging("ForceFullBackup");
				_ForceFullBackup = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("ForceFullBackup");
			}
		}
		private global::System.Boolean _ForceFullBackup;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.DateTime> LastBackupTime
		{
			get
			{
				return _LastBackupTime;
			}
			set
			{
				ReportPropertyChanging("LastBackupTime");
				_LastBackupTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("LastBackupTime");
			}
		}
		private global::System.Nullable<global::System.DateTime> _LastBackupTime;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int64 IncrementalBackups
		{
			get
			{
				return _IncrementalBackups;
			}
			set
			{
				ReportPropertyChanging("IncrementalBackups");
				_IncrementalBackups = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IncrementalBackups");
			}
		}
		private global::System.Int64 _IncrementalBackups;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int64 MaxIncrementalBackups
		{
			get
			{
				return _MaxIncrementalBackups;
			}
			set
			{
				ReportPropertyChanging("MaxIncrementalBackups");
				_MaxIncrementalBackups = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("MaxIncrementalBackups");
			}
		}
		private global::System.Int64 _MaxIncrementalBackups;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int64 BackupInfoIdOnServer
		{
			get
			{
				return _BackupInfoIdOnServer;
			}
			set
			{
				ReportPropertyChanging("BackupInfoIdOnServer");
				_BackupInfoIdOnServer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("BackupInfoIdOnServer");
			}
		}
		private global::System.Int64 _BackupInfoIdOnServer;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.Int64> LastFullBackupFileId
		{
			get
			{
				return _LastFullBackupFileId;
			}
			set
			{
				ReportPropertyChanging("LastFullBackupFileId");
				_LastFullBackupFileId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("LastFullBackupFileId");
			}
		}
		private global::System.Nullable<global::System.Int64> _LastFullBackupFileId;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.Int64> Compression
		{
			get
			{
				return _Compression;
			}
			set
			{
				ReportPropertyChanging("Compression");
				_Compression = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("Compression");
			}
		}
		private global::System.Nullable<global::System.Int64> _Compression;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.DateTime> LastBackupStartTime
		{
			get
			{
				return _LastBackupStartTime;
			}
			set
			{
				ReportPropertyChanging("LastBackupStartTime");
				_LastBackupStartTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("LastBackupStartTime");
			}
		}
		private global::System.Nullable<global::System.DateTime> _LastBackupStartTime;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int64 Encrypt
		{
			get
			{
				return _Encrypt;
			}
			set
			{
				ReportPropertyChanging("Encrypt");
				_Encrypt = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("Encrypt");
			}
		}
		private global::System.Int64 _Encrypt;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.Boolean> UseServerSchedule
		{
			get
			{
				return _UseServerSchedule;
			}
			set
			{
				ReportPropertyChanging("UseServerSchedule");
				_UseServerSchedule = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("UseServerSchedule");
			}
		}
		private global::System.Nullable<global::System.Boolean> _UseServerSchedule;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String LastCheckpointLSN
		{
			get
			{
				return _LastCheckpointLSN;
			}
			set
			{
				ReportPropertyChanging("LastCheckpointLSN");
				_LastCheckpointLSN = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("LastCheckpointLSN");
			}
		}
		private global::System.String _LastCheckpointLSN;
		
		#endregion
		#region Navigation Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_BackupTasks_0_0", "ScheduleName")]
		public WelvoDor.ScheduleName ScheduleName
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.ScheduleName>("SynchModel.FK_BackupTasks_0_0", "ScheduleName").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.ScheduleName>("SynchModel.FK_BackupTasks_0_0", "ScheduleName").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.Browsable(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<WelvoDor.ScheduleName> ScheduleNameReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.ScheduleName>("SynchModel.FK_BackupTasks_0_0", "ScheduleName");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<WelvoDor.ScheduleName>("SynchModel.FK_BackupTasks_0_0", "ScheduleName", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_BackupTasks_1_0", "Credential")]
		public WelvoDor.Credential Credential
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.Credential>("SynchModel.FK_BackupTasks_1_0", "Credential").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.Credential>("SynchModel.FK_BackupTasks_1_0", "Credential").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.Browsable(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<WelvoDor.Credential> CredentialReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<WelvoDor.Credential>("SynchModel.FK_BackupTasks_1_0", "Credential");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<WelvoDor.Credential>("SynchModel.FK_BackupTasks_1_0", "Credential", value);
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SynchModel", Name="Credential")]
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public class Credential : global::System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new Credential object.
		/// </summary>
		/// <param name="id">Initial value of the ID property.</param>
		/// <param name="credentials">Initial value of the Credentials property.</param>
		public static Credential CreateCredential(global::System.Int64 id, global::System.Byte[] credentials)
		{
			Credential credential = new Credential();
			credential.ID = id;
			credential.Credentials = credentials;
			return credential;
		}
		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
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
					_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ID");
				}
			}
		}
		private global::System.Int64 _ID;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Byte[] Credentials
		{
			get
			{
				return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_Credentials);
			}
			set
			{
				ReportPropertyChanging("Credentials");
				_Credentials = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Credentials");
			}
		}
		private global::System.Byte[] _Credentials;

		#endregion
		#region Navigation Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_RootNodes_1_0", "RootNode")]
		public global::System.Data.Objects.DataClasses.EntityCollection<WelvoDor.RootNode> RootNodes
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<WelvoDor.RootNode>("SynchModel.FK_RootNodes_1_0", "RootNode");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<WelvoDor.RootNode>("SynchModel.FK_RootNodes_1_0", "RootNode", value);
				}
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_SQLServerBackups_2_0", "SQLServerBackup")]
		public global::System.Data.Objects.DataClasses.EntityCollection<WelvoDor.SQLServerBackup> SQLServerBackups
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<WelvoDor.SQLServerBackup>("SynchModel.FK_SQLServerBackups_2_0", "SQLServerBackup");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<WelvoDor.SQLServerBackup>("SynchModel.FK_SQLServerBackups_2_0", "SQLServerBackup", value);
				}
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SynchModel", "FK_BackupTasks_1_0", "BackupTask")]
		public global::System.Data.Objects.DataClasses.EntityCollection<WelvoDor.BackupTask> BackupTasks
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<WelvoDor.BackupTask>("SynchModel.FK_BackupTasks_1_0", "BackupTask");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<WelvoDor.BackupTask>("SynchModel.FK_BackupTasks_1_0", "BackupTask", value);
				}
			}
		}

		#endregion
	}

	#endregion
}

#pragma warning restore 1591
