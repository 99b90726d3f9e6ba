/*
 * Implements the same backup configuration interface over the backup database, but supports only
 * listing and removing tasks and schedules. When the database file exists, the constructor brings
 * its schema to version 3 through a script-based creator and only then opens the repository. When
 * the file is missing the repository stays null: listings return empty collections, and RemoveTask
 * and RemoveSchedule throw InvalidOperationException. Server-task methods always throw
 * InvalidOperationException, and add, update and per-server query methods always throw
 * NotSupportedException. Writes go through the lock object's PerformDBWriteOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;

using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.DataElements;

using DatabaseCommonTools;
using CymeVel.DatabaseCommon;
using CymeVel.SQLServerDatabaseBackup.Exceptions;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
	/// <summary>
	///  Класс для хранения данных о конфигурации резервного копирования
	///  New version.
	/// </summary>
	public class DatabaseBackupConfigurationV3 : IDatabaseBackupConfiguration, IDisposable
	{
		private readonly LockableDatabase m_lockObject;
		private BackupTaskRepository m_database;
		
		public DatabaseBackupConfigurationV3(LocalDatabaseCreationHandle creationHandle,
		                                   ISQLiteConnectionProvider connectionProvider)
		{
			m_lockObject = (LockableDatabase)creationHandle.LockableDatabase;
			
			// No exception on a missing file, unlike the other configuration class; every method
			// that needs the repository checks for null or throws.
			if( File.Exists(creationHandle.PathToDatabase) )
			{
				var creator = new SQLiteScriptDatabaseCreator(connectionProvider, creationHandle);

				// Version 2 gets one module, a localized resource string, and version 3 gets two:
				// a LegacyPathUpgrade instance and another resource string.
				creator.MostCurrentDatabaseVersion = 3;
				creator.AddModuleUpgradingToVersion(2, ResourceStrings.GetLocalizedMessage2() );
				creator.AddModuleUpgradingToVersion(3, new LegacyPathUpgrade() );
				creator.AddModuleUpgradingToVersion(3, ResourceStrings.GetLocalizedMessage3());
				
				// Preparation finishes before the repository is created, so the repository opens
				// an already prepared database.
				creator.PrepareDatabase();
				
				Database = new BackupTaskRepository(connectionProvider);
			}
		}
		
		BackupTaskRepository Database
		{
			get{ return m_database; }
			set{ m_database = value; }
		}
		
		public void Dispose()
		{
			// Needed because the constructor skips creating the repository when the file is
			// missing.
			if( Database != null )
				Database.Dispose();
		}
		
		public ICollection<IDatabaseServerTask> GetAllServerTasks()
		{
			// Unconditional, whether or not a database exists.
			throw new InvalidOperationException();
		}
		
		public IDatabaseServerTask GetServerTask(string serverName)
		{
			throw new InvalidOperationException();
		}
		
		public void UpdateServerBackupTask(IDatabaseServerTask task)
		{
			throw new InvalidOperationException();
		}
		
		public void RemoveTask(IDatabaseBackupTask task)
		{
			if( Database == null )
				throw new InvalidOperationException();
			try
			{
				m_lockObject.PerformDBWriteOperation(null, delegate{
				                                     	Database.DeleteBackupTask( new DatabaseBackupTask(task) );
				                                     	} );
			}
			catch( ElementNotFoundException exc )
			{
				// Translates the repository's not-found exception, as the other configuration
				// class does.
				throw new DatabaseBackupInfoNotFoundException(exc);
			}
		}
		
		public ProfiledItemsCollection<DBBackupScheduleData> GetAllSchedules()
		{
			// An empty collection, not an exception, when there is no database file.
			if( Database == null )
				return new ProfiledItemsCollection<DBBackupScheduleData>();
			
			return Database.GetBackupSchedules();
		}
		
		public void RemoveSchedule(DBBackupScheduleData schedule)
		{
			if( Database == null )
				throw new InvalidOperationException();
			
			m_lockObject.PerformDBWriteOperation(null,
			                                    delegate{
			                                    	// ResetSchedule runs inside the write lock.
			                                    	Database.ResetSchedule(schedule);
			                                    });
		}
		
		public IDatabaseLock GetDatabaseWriteLock(bool lockImmediately)
		{
			// Works without a database file, since the lock comes from the creation handle.
			return m_lockObject.GetDatabaseWriteLock(lockImmediately);
		}
		
		public ICollection<IDatabaseBackupTask> GetAllTasks()
		{
			if( Database == null )
				return new List<IDatabaseBackupTask>();
			
			// Reads through GetAllBackupTasksInTransaction and copies the result into a List.
			var backupsList = Database.GetAllBackupTasksInTransaction();
			return backupsList.Select( element => (IDatabaseBackupTask)element ).ToList();
		}
		
		/// <summary>
		///  Нужно менять члены только самого DatabaseBackupTask
		/// </summary>
		/// <exception cref="NotSupportedException"></exception>
		public void UpdateLastBackupInfoOnly(IDatabaseBackupTask task)
		{
			throw new NotSupportedException();
		}
		
		public void SetCompression(IDatabaseBackupTask task, bool compression)
		{
			throw new NotSupportedException();
		}
		
		public void SetEncryption(IDatabaseBackupTask task, bool encryption)
		{
			throw new NotSupportedException();
		}
		
		public IDatabaseBackupTask AddNewTask(IDatabaseBackupTask backupTask, ICredentialsStore credentialsStore, uint maxBackupsOnServer)
		{
			throw new NotSupportedException();
		}
		
		public IDatabaseServerTask AddServerBackup(IDatabaseServerTask backupTask)
		{
			throw new NotSupportedException();
		}
		
		public IDatabaseBackupTask GetTaskFromServer(string servName, string dbName)
		{
			throw new NotSupportedException();
		}
		
		public IDatabaseBackupTask GetTaskFromServer(long idOnServer)
		{
			throw new NotSupportedException();
		}
		
		public ICollection<IDatabaseBackupTask> GetAllTasksFromServer(string serverName)
		{
			throw new NotSupportedException();
		}
		
		public void UpdateTaskData(IDatabaseBackupTask task)
		{
			throw new NotSupportedException();
		}
	}
}
