/*
 * Keeps backup task configuration in a local SQLite-backed repository and runs every write through
 * the shared LockableDatabase's PerformDBWriteOperation, while reads call the repository directly.
 * The constructor throws unless the database file already exists. Adding a database task first
 * makes sure a server-level task exists for its server, copying SQL Server credentials from the
 * caller's store into this object's own store. Schedule listing and removal throw
 * NotSupportedException. Deriving from MarshalByRefObject lets instances be used by reference
 * across application domains, and Dispose releases the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;

using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using Utils;
using RalvoRix;
using DatabaseCommonTools;
using CymeVel.DatabaseCommon;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using CymeVel.DatabaseCommon.Schedule;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
	/// <summary>
	///  Класс для хранения данных о конфигурации резервного копирования
	/// </summary>
	public class DatabaseBackupConfiguration : MarshalByRefObject, IDatabaseBackupConfiguration, IDisposable
	{
		/// <summary>
		/// Taken from the creation handle and cast to the concrete LockableDatabase, so a handle
		/// carrying another implementation fails here with InvalidCastException.
		/// </summary>
		private readonly LockableDatabase m_lockObject;
		/// <summary>
		/// Destination for credentials copied in AddNewTask; the store passed to that method is
		/// only read from.
		/// </summary>
		private readonly ICredentialsStore m_credentialsStore;
		/// <summary>
		/// Supplies the default filter id given to newly created server tasks.
		/// </summary>
		private readonly ISynchronizationDatabase m_syncDatabase;
		
		private BackupTaskRepository m_database;
		
		public DatabaseBackupConfiguration(LocalDatabaseCreationHandle creationHandle,
		                                   ISQLiteConnectionProvider connectionProvider, 
		                                   ICredentialsStore credentialsStore,
		                                   ISynchronizationDatabase synchronizationDatabase)
		{
			m_lockObject = (LockableDatabase)creationHandle.LockableDatabase;
			// Runs before the repository is built, so a missing file leaves no repository to
			// dispose.
			if (!File.Exists(creationHandle.PathToDatabase))
				throw new Exception(St.ProgramDatabaseNotExistsError);
			
			Database = new BackupTaskRepository(connectionProvider);
			m_credentialsStore = credentialsStore;
			m_syncDatabase = synchronizationDatabase;
		}
		
		BackupTaskRepository Database
		{
			get{ return m_database; }
			set{ m_database = value; }
		}
		
		public void Dispose()
		{
			// No null check is needed, because the constructor either sets the repository or
			// throws.
			Database.Dispose();
		}
		
		/// <summary>
		/// When GetServerTask finds nothing for backupTask.Server, a server task is built and saved
		/// first, with the incoming ScheduleId. backupTask.ScheduleId is then set to 0, and the
		/// database task is inserted with that value under a separate write lock. The inserted task
		/// is returned.
		/// </summary>
		public IDatabaseBackupTask AddNewTask(IDatabaseBackupTask backupTask, ICredentialsStore credentialsStore, uint maxBackupsOnServer)
		{
			IDatabaseServerTask task;
			long? newCredId;
			
			// Only the first server task for this server is used, and null means none exists yet.
			task = this.GetServerTask(backupTask.Server);
			
			// если нет задачи резервного копирования для данного сервера, то сначала надо ее создать
			if( task == null )
			{
				// если учетные данные для задачи, то сначала нужно создать их на сервере
				newCredId = null;
				
				// CredentialsId.Value throws InvalidOperationException when it has no value. The
				// found credentials are copied into a new OrdinaryCredentials and saved in
				// m_credentialsStore, and the id from that save goes on the server task.
				if( backupTask.AuthenticationType == AuthenticationType.SqlServer )
				{
					// найдем их и сохраним на сервере
					OrdinaryCredentials cred = (OrdinaryCredentials)credentialsStore.TryFindCredentials( (int)backupTask.CredentialsId.Value );
					OrdinaryCredentials newCred = new OrdinaryCredentials(cred.User, cred.Password);
					newCredId = this.m_credentialsStore.SaveCredential(newCred);
				}
				
				// Теперь создаем новую задачу резервного копирования сервера
				ServerBackupTask serverTask = new ServerBackupTask(0, backupTask.Server, 
				                                                   backupTask.AuthenticationType, 
				                                                   backupTask.Login, backupTask.Password, 
				                                                   backupTask.ScheduleId,
				                                                   backupTask.TargetRemotePath,
				                                                   backupTask.MaxIncrementalBackupsAmount,
				                                                   backupTask.Compression,
				                                                   false, false,
				                                                   DBBackupScheduleData.DefaultId,
				                                                   this.m_syncDatabase.GetDefaultFilter().Id,
				                                                   maxBackupsOnServer,
				                                                   newCredId );
				
				// The server task gets id 0, both flags false, the default schedule data id, the
				// sync database's default filter id and maxBackupsOnServer, and is stored under
				// its own write lock.
				this.AddServerBackup(serverTask);
				
				// Устанавливаем id для резервной копии, созданной по умолчанию
				backupTask.ScheduleId = 0;
			}
			
			// теперь можно создать задачу резервного копирования базы данных
			return m_lockObject.PerformDBWriteOperation<DatabaseBackupTask>(null,
			                                                         delegate{ return Database.InsertBackupTask( new DatabaseBackupTask(backupTask) ); }
			                                                        );
		}
		
		/// <summary>
		/// Returns what GetOrCreateServerTask gives for a ServerBackupTask copy of the argument.
		/// </summary>
		public IDatabaseServerTask AddServerBackup(IDatabaseServerTask backupTask)
		{
			return m_lockObject.PerformDBWriteOperation<IDatabaseServerTask>(null,
			                                                          delegate{ return Database.GetOrCreateServerTask( new ServerBackupTask(backupTask) ); }
			                                                         );
		}
		
		public ICollection<IDatabaseBackupTask> GetAllTasks()
		{
			// ToArray returns a materialized snapshot of the repository result.
			return Database.GetAllBackupTasks().Select(element => (IDatabaseBackupTask)element).ToArray();
		}
		
		public IDatabaseBackupTask GetTaskFromServer(string servName, string dbName)
		{
			return Database.GetBackupTaskByServerAndDatabase(servName, dbName);
		}
		
		public IDatabaseBackupTask GetTaskFromServer(long idOnServer)
		{
			return Database.GetBackupTaskById(idOnServer);
		}
		
		public ICollection<IDatabaseBackupTask> GetAllTasksFromServer(string serverName)
		{
			return Extensions.TransformCollection<IDatabaseBackupTask, DatabaseBackupTask>(Database.GetBackupTasksByServer(serverName));
		}
		
		/// <summary>
		/// The copy into a DatabaseBackupTask is made inside the locked delegate, just before
		/// UpdateBackupTask.
		/// </summary>
		public void UpdateTaskData(IDatabaseBackupTask task)
		{
			m_lockObject.PerformDBWriteOperation(null,
			                                     delegate{ 
			                                     	DatabaseBackupTask newTask = new DatabaseBackupTask(task);
			                                     	Database.UpdateBackupTask(newTask); 
			                                     }
			                                    );
		}
		
		public void RemoveTask(IDatabaseBackupTask task)
		{
			try
			{
				m_lockObject.PerformDBWriteOperation(null, 
				                                    delegate{ Database.DeleteBackupTask( new DatabaseBackupTask(task) ); } );
			}
			catch( ElementNotFoundException exc )
			{
				// Callers see DatabaseBackupInfoNotFoundException, with the repository's exception
				// as the inner one.
				throw new DatabaseBackupInfoNotFoundException(exc);
			}
		}
		
		public void UpdateLastBackupInfoOnly(IDatabaseBackupTask task)
		{
			// Uses the repository's SaveBackupTask rather than UpdateBackupTask, on a
			// DatabaseBackupTask copy.
			m_lockObject.PerformDBWriteOperation(null,
			                                    delegate{
			                                    	DatabaseBackupTask newTask = new DatabaseBackupTask(task);
			                                    	Database.SaveBackupTask(newTask); });
		}
		
		public ProfiledItemsCollection<DBBackupScheduleData> GetAllSchedules()
		{
			throw new NotSupportedException();
		}
		
		public void RemoveSchedule(DBBackupScheduleData schedule)
		{
			throw new NotSupportedException();
		}
		
		public IDatabaseLock GetDatabaseWriteLock(bool lockImmediately)
		{
			return m_lockObject.GetDatabaseWriteLock(lockImmediately);
		}
		
		public void SetCompression(IDatabaseBackupTask task, bool compression)
		{
			// Passes the task and flag to the repository's CreateRemoteTask under the write lock.
			m_lockObject.PerformDBWriteOperation(null,
			                                    delegate{ Database.CreateRemoteTask(task, compression); } );
		}
		
		public void SetEncryption(IDatabaseBackupTask task, bool encryption)
		{
			m_lockObject.PerformDBWriteOperation(null,
			                                    delegate{ Database.UpdateRemoteTask(task, encryption); } );
		}
		
		public void UpdateServerBackupTask(IDatabaseServerTask task)
		{
			// Because of the as cast, a task that is not a ServerBackupTask reaches
			// UpdateServerTask as null.
			m_lockObject.PerformDBWriteOperation(null,
			                                    delegate{ Database.UpdateServerTask(task as ServerBackupTask); } );
		}
		
		public IDatabaseServerTask GetServerTask(string serverName)
		{
			ICollection<ServerBackupTask> tasks;
			
			tasks = Database.GetServerBackupTasksByServer(serverName);
			// AddNewTask relies on the null result here to decide that a server task must be
			// created.
			if( tasks.Count > 0 )
				return tasks.First();
			else
				return null;
		}
		
		public ICollection<IDatabaseServerTask> GetAllServerTasks()
		{
			return Database.GetAllServerTasks().Select( element => (IDatabaseServerTask)element ).ToList();
		}
	}
}
