/*
 * A scheduled job finds local synchronization roots whose target remote path no longer matches any
 * root reported by the remote provider, and takes them out of synchronization. FindLostRoots
 * compares the two sets of paths without regard to case and takes a subtree operation lock on each
 * unmatched root. Serve then pairs each lost root with a null response and hands them to
 * AddSynchronizationRootToWaitingResponses. A null response removes the root from the database and
 * releases its lock. A non-null response also removes the background synchronization root and
 * queues a files-backup task. On error paths, the handles already acquired are disposed before the
 * exception propagates or is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RalvoRix.Paths;
using RalvoRix;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions;
using Utils;
using Utils.Chronic;

namespace LorvaRex
{
	public class RemovedSynchronizationChronServant : ChronServant
	{
		private readonly IRemoteDataProvider _provider;
		private readonly ISynchronizationDatabase _database;
		private readonly ISynchronizationDatabaseHandlesManager _databaseManager;
		private readonly IGuiDispatcher _guiProvider;
		private readonly GuiProviderContext _context;
		private readonly ITaskManagementFacade _tasksFacade;
		private readonly IUserQueriesFacade _userQueriesFacade;
		private readonly ISynchronizationManager _synchronizationManager;
		private readonly ILoggedUserContext _userContext;
		/// <summary>
		/// This interval goes to the base scheduler together with ChronType.Once, and the start
		/// time is DateTime.UtcNow taken at construction.
		/// </summary>
		private static readonly TimeSpan _period = TimeSpan.FromMinutes(8);

		public RemovedSynchronizationChronServant(ILoggedUserContext userContext, IRemoteDataProvider remoteDataProvider, ISynchronizationDatabase synchronizationDatabase, IGuiDispatcher guiProvider,
			ITaskManagementFacade tasksFacade, IUserQueriesFacade userQueriesFacade, ISynchronizationDatabaseHandlesManager synchronizationDatabaseManager,
			ISynchronizationManager synchronizationManager)
			: base(DateTime.UtcNow, _period, ChronType.Once, default(ChronServant.ServantRestDelayStrategy), StringLookup.GetString(-1084482085))
		{
			if (remoteDataProvider == null)
				throw new ArgumentNullException("remoteDataProvider");
			if (synchronizationDatabase == null)
				throw new ArgumentNullException("synchronizationDatabase");
			if (guiProvider == null)
				throw new ArgumentNullException("guiProvider");
			if (tasksFacade == null)
				throw new ArgumentNullException("tasksFacade");
			if (userQueriesFacade == null)
				throw new ArgumentNullException("userQueriesFacade");
			if (synchronizationManager == null)
				throw new ArgumentNullException("synchronizationManager");

			_provider = remoteDataProvider;
			_database = synchronizationDatabase;
			_guiProvider = guiProvider;
			_tasksFacade = tasksFacade;
			_userQueriesFacade = userQueriesFacade;
			_databaseManager = synchronizationDatabaseManager;
			_synchronizationManager = synchronizationManager;
			_userContext = userContext;
		}

		/// <summary>
		/// A WebException or SynchronizationSubtreeIsLockedException is dropped silently, and any
		/// other exception is posted as a background synchronization error through the GUI
		/// dispatcher.
		/// </summary>
		protected override void HandleException(Exception e)
		{
			if (e is WebException)
				return;
			if (e is SynchronizationSubtreeIsLockedException)
				return;
			_guiProvider.GetGui(_context).PostBackgroundMessage(e, CollectedError.Subsystem.Synchronization);
		}

		public override void Serve()
		{
			// collection starts as an empty list, so the catch below has nothing to dispose if
			// FindLostRoots throws; that method releases its own locks first.
			IDictionary<ChangedLocalizationPair, SelectAddResponse> dictionary = null;
			ICollection<ChangedLocalizationPair> collection = new List<ChangedLocalizationPair>();

			try
			{
				ICollection<ChangedLocalizationPair> collection2 = FindLostRoots();
				collection = collection2;
				// No lost roots means no locks were taken, so the method returns without cleanup.
				if (collection.Count <= 0)
					return;
				// Each lost root maps to a null response, which selects the remove-only branch of
				// AddSynchronizationRootToWaitingResponses.
				dictionary = new Dictionary<ChangedLocalizationPair, SelectAddResponse>();
				foreach (ChangedLocalizationPair item in collection)
					dictionary.Add(item, null);
				if (dictionary.Any())
				{
					// From here the callee disposes each subtree handle as it processes the pair.
					AddSynchronizationRootToWaitingResponses(dictionary, _tasksFacade);
					return;
				}
				foreach (ChangedLocalizationPair item2 in collection)
					item2.SubtreeHandle.Dispose();
			}
			catch (ConnectionLostException)
			{
			}
			catch (Exception ex)
			{
				// For any other failure, release the subtree locks held for the collected roots
				// before reporting the error.
				foreach (ChangedLocalizationPair item3 in collection)
					item3.SubtreeHandle.Dispose();
				HandleException(ex);
			}
		}

		private ICollection<ChangedLocalizationPair> FindLostRoots()
		{
			// Both sets are fetched before any lock is acquired, so a failure here leaves nothing
			// to release.
			ICollection<IRemoteSynchronizedFileData> synchronizedRoots = _provider.GetSynchronizedRoots();
			ICollection<ISynchronizationRoot> rootElements = _database.GetRootElements();
			var list = new List<ChangedLocalizationPair>();
			try
			{
				foreach (ISynchronizationRoot synchronizationRoot in rootElements)
				{
					bool flag = false;
					foreach (IRemoteSynchronizedFileData synchronizedRoot in synchronizedRoots)
					{
						// The remote root's path is its IBardPath minus the first character plus
						// its Name: for example, "/Docs/" and "A" give "Docs/A", which is passed
						// to Combine.
						var ibardVisualRemotePath = new IBardVisualRemotePath().Combine(synchronizedRoot.IBardPath.Substring(1) + synchronizedRoot.Name);
						if (((IBardPath)ibardVisualRemotePath).FullPath.Equals((((IBardPath)synchronizationRoot.TargetRemotePath).FullPath), StringComparison.InvariantCultureIgnoreCase))
						{
							flag = true;
							break;
						}
					}
					// A root found remotely is still valid and is skipped.
					if (flag)
						continue;
					try
					{
						// If the subtree is already locked, the exception is logged and this root
						// is skipped on this run.
						ISynchronizationDatabaseSubtreeHandle subtreeOperationLock = _databaseManager.AcquireSubtreeOperationLock(synchronizationRoot.TargetRemotePath);
						list.Add(new ChangedLocalizationPair(synchronizationRoot.TargetRemotePath, subtreeOperationLock));
					}
					catch (SynchronizationSubtreeIsLockedException e)
					{
						Logger.WriteException(_userContext, e);
					}
				}
			}
			catch (Exception)
			{
				// Release every lock acquired so far, then rethrow, so the caller receives no
				// handles on failure.
				foreach (ChangedLocalizationPair item in list)
					item.SubtreeHandle.Dispose();
				throw;
			}
			return list;
		}

		private void AddSynchronizationRootToWaitingResponses(IDictionary<ChangedLocalizationPair, SelectAddResponse> waitingResponses, ITaskManagementFacade taskManagementFacade)
		{
			foreach (KeyValuePair<ChangedLocalizationPair, SelectAddResponse> pair in waitingResponses)
			{
				// A null response only drops the root from the database and releases its lock,
				// with no backup task created.
				if (pair.Value == null)
				{
					_database.RemoveFromSynchronization(pair.Key.OldLocalizationPath);
					pair.Key.SubtreeHandle.Dispose();
					continue;
				}
				string filePath = pair.Value.FilePath;
				// The local path must be read before RemoveFromSynchronization removes the root
				// node it comes from.
				IBardLocalPath localPath = _database.GetRootNode(pair.Key.OldLocalizationPath).LocalPath;
				_database.RemoveFromSynchronization(pair.Key.OldLocalizationPath);
				((IBackgroundSynchronizationPerformer)_synchronizationManager).RemoveSynchronizationRoot(localPath, false);
				pair.Key.SubtreeHandle.Dispose();
				// A failure while adding the backup task is logged and shown in the interactive
				// GUI, and the loop goes on to the next root.
				using (IFileSystemHandle fileSystemHandle = _userQueriesFacade.ObtainFileSystemHandle(IBardVisualRemotePath.Wrap(filePath)))
				{
					try
					{
						// Backup parameters come from the response's encryption type, compression,
						// VSS flag and schedule id.
						var newFilesBackupParams = new NewFilesBackupParams(pair.Value.EncryptionType, pair.Value.CompressPackages, pair.Value.ForceVSS, new long?(pair.Value.SheduleID), false);
						taskManagementFacade.AddFilesBackupTasks(fileSystemHandle, newFilesBackupParams, GuiProviderContext.InteractiveGui, new[] { localPath });
					}
					catch (Exception ex)
					{
						Logger.WriteException(_userContext, ex);
						_guiProvider.GetGui(GuiProviderContext.InteractiveGui).ShowErrorMessage(ex);
					}
				}
			}
		}
	}
}
