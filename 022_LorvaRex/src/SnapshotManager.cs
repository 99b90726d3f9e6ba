/*
 * Tracks the VSS snapshots recorded in the descriptions storage and keeps an in-memory map of
 * their properties in step with it. At construction it loads every stored guid, asks VSS for its
 * properties and deletes records that VSS no longer knows. It then runs cleanup: it prunes usages
 * of vanished transfer groups, deletes snapshots no transfer group needs, and removes leftover
 * working-copy files. Most public members run inside the storage's exclusive wrapper, but
 * RegisterBackupComponents does not.
 */
using System;
using System.Collections.Generic;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using LorvaRex.SourceAccess.VSS.CopyDescriptors;
using Alphaleonis.Win32.Vss;

internal sealed class SnapshotManager
{
	/// <summary>
	/// Backup components kept per snapshot guid; the delete loops dispose and remove them together
	/// with their snapshot.
	/// </summary>
	private readonly Dictionary<Guid, IVssBackupComponents> _backupComponents = new Dictionary<Guid, IVssBackupComponents>();
	/// <summary>
	/// Properties of snapshots that both storage and VSS know about; entries are added and removed
	/// alongside their storage records.
	/// </summary>
	private readonly Dictionary<Guid, VssSnapshotProperties> _snapshots = new Dictionary<Guid, VssSnapshotProperties>();
	private readonly WorkingCopySettings _workingCopySettings;
	private readonly IUploadTasksStatistics _transferGroupsStatistics;
	private readonly IDescriptionsStorage _descriptionsStorage;
	private readonly IVssImplementation _vssImplementation;

	public SnapshotManager(IUploadTasksStatistics transferGroupsStatistics, IDescriptionsStorage descriptionsStorage, IVssImplementation vssImplementation, WorkingCopySettings workingCopySettings)
	{
		_transferGroupsStatistics = transferGroupsStatistics;
		_descriptionsStorage = descriptionsStorage;
		_vssImplementation = vssImplementation;
		_workingCopySettings = workingCopySettings;
		// Cleanup walks _snapshots, so the map must be filled first.
		InitializeSnapshots();
		RunCleanup();
	}

	public void AddSnapshot(Guid snapshotGuid, SnapshotData sd, VssSnapshotProperties vssSnapshotProperties)
	{
		// The storage record is written before the map entry, so a duplicate guid makes
		// Dictionary.Add throw after storage has already been changed.
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(delegate
		{
			_descriptionsStorage.AddSnapshot(sd);
			_snapshots.Add(snapshotGuid, vssSnapshotProperties);
		});
	}

	public void RemoveSnapshot(Guid snapshotGuid)
	{
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(delegate
		{
			// Also called inside other exclusive sections, such as ProcessSnapshotProperties and
			// the delete loops, so the wrapper is entered nested.
			_descriptionsStorage.DeleteSnapshotAndItsUsagesByGuid(snapshotGuid);
			_snapshots.Remove(snapshotGuid);
		});
	}

	public VssSnapshotProperties GetSnapshotProperties(Guid snapshotGuid)
	{
		return _descriptionsStorage.ExclusivelyForStorageOrCache(delegate
		{
			// An unknown guid yields null rather than an exception.
			if (!_snapshots.ContainsKey(snapshotGuid)) return null;
			return _snapshots[snapshotGuid];
		});
	}

	public void ReleaseAllComponents()
	{
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(StopUsingSnapshotsDb);
	}

	public void RegisterBackupComponents(Guid snapshotGuid, IVssBackupComponents vssBackupComponents)
	{
		// A second registration for the same guid throws from Dictionary.Add.
		_backupComponents.Add(snapshotGuid, vssBackupComponents);
	}

	public delegate void SnapshotPropertiesHandler(VssSnapshotProperties p);

	public void ProcessSnapshotProperties(SnapshotPropertiesHandler handler)
	{
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(delegate
		{
			// Removals are collected and applied after the loop, because removing from _snapshots
			// while enumerating its keys would throw.
			var deleteLater = new List<Guid>();
			foreach (var snapshotGuid in _snapshots.Keys)
			{
				var snapshot = _snapshots[snapshotGuid];
				// Inaccessible snapshots are dropped without ever reaching the handler.
				if (!VssPathUtilities.IsSnapshotAccessible(snapshot))
				{
					deleteLater.Add(snapshotGuid);
					continue;
				}
				try
				{
					handler(snapshot);
				}
				catch (VssObjectNotFoundException)
				{
					// A handler hitting VssObjectNotFoundException marks only that snapshot for
					// removal and the pass continues; other exceptions propagate.
					deleteLater.Add(snapshotGuid);
				}
			}
			foreach (var snapshotGuid in deleteLater)
			{
				RemoveSnapshot(snapshotGuid);
			}
		});
	}

	#region Support routines

	private void InitializeSnapshots()
	{
		using (var vssBackupComponents = _vssImplementation.CreateVssBackupComponents())
		{
			vssBackupComponents.InitializeForBackup(null);
			VssFileTools.ApplySnapshotContext(vssBackupComponents);
			var snapshots = _descriptionsStorage.GetSnapshots();
			var toDeleteLater = new List<Guid>();
			foreach (var snapshotGuid in snapshots)
			{
				try
				{
					var vssSnapshotProperties = vssBackupComponents.GetSnapshotProperties(snapshotGuid);
					_snapshots.Add(snapshotGuid, vssSnapshotProperties);
				}
				catch (VssObjectNotFoundException)
				{
					// Guids VSS no longer knows never enter _snapshots; their records and usages
					// are deleted from storage.
					toDeleteLater.Add(snapshotGuid);
				}
			}
			foreach (var snapshotGuid in toDeleteLater)
			{
				_descriptionsStorage.DeleteSnapshotAndItsUsagesByGuid(snapshotGuid);
			}
		}
	}

	private void DeleteObsoleteSnapshotUsages()
	{
		var snapshotUsages = _descriptionsStorage.GetSnapshotUsages();
		var toRemove = new List<Guid>();
		foreach (var transferGroupGuid in snapshotUsages)
		{
			// Usages are keyed by transfer-group guid, and a usage is dropped once its group is
			// gone from the statistics.
			if (!_transferGroupsStatistics.ExistsTransferGroup(transferGroupGuid))
			{
				toRemove.Add(transferGroupGuid);
			}
		}
		foreach (var vssAbsentGroup in toRemove)
		{
			_descriptionsStorage.DeleteSnapshotUsageByGroupGuid(vssAbsentGroup);
		}
	}

	private void DoExpireSnapshots()
	{
		var snapshotsToDelete = new LinkedList<Guid>();
		// A snapshot is marked only if no transfer group uses it, and either no upload task on its
		// drive is within ten minutes of its creation or its creation time lies in the future. For
		// example, an unused snapshot created after DateTime.Now is always marked, while one used
		// by any group is always kept.
		SnapshotPropertiesHandler feeh = delegate(VssSnapshotProperties p)
		{
			var volumeName = VssPathUtilities.FindDriveByVolumeName(p.OriginalVolumeName);
			var deleteTime = _transferGroupsStatistics.GetOldestTransferTask(volumeName);
			var snapshotData = _descriptionsStorage.GetSnapshotByGuid(p.SnapshotId);
			var hasFilesToUploadOnPartition = VssFileTools.IsWithinTenMinutes(deleteTime, snapshotData.CreationTime);
			var suspiciousFileExists = snapshotData.CreationTime > DateTime.Now;
			var hasProcessingUpdates = _descriptionsStorage.GetTransferGroupsForSnapshot(snapshotData.SnapshotGuid).Count > 0;
			if (!hasProcessingUpdates)
			{
				if (!hasFilesToUploadOnPartition || suspiciousFileExists)
				{
					snapshotsToDelete.AddLast(snapshotData.SnapshotGuid);
				}
			}
		};
		// This pass only collects candidates, since deleting them changes _snapshots, which the
		// pass is enumerating.
		ProcessSnapshotProperties(feeh);
		using (var backupComponents = _vssImplementation.CreateVssBackupComponents())
		{
			backupComponents.InitializeForBackup(null);
			VssFileTools.ApplySnapshotContext(backupComponents);
			foreach (Guid g in snapshotsToDelete)
			{
				try
				{
					backupComponents.DeleteSnapshot(g, true);
				}
				catch (VssObjectNotFoundException)
				{
				}
				finally
				{
					// The finally drops the storage record, the map entry and any registered
					// components even when VSS reports the snapshot already gone. After any other
					// exception this cleanup still runs before the exception ends the loop.
					RemoveSnapshot(g);
					if (_backupComponents.ContainsKey(g))
					{
						_backupComponents[g].Dispose();
						_backupComponents.Remove(g);
					}
				}
			}
		}
	}

	/// <summary>
	/// Follows the same collect-then-delete flow as DoExpireSnapshots, but selects every snapshot
	/// whose original volume resolves to exactly volumeName, and does it all inside one exclusive
	/// section.
	/// </summary>
	public void DeleteSnapshotsByVolume(string volumeName)
	{
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(delegate
															  {
																  var snapshotsToDelete = new LinkedList<Guid>();
																  SnapshotPropertiesHandler feeh = delegate(VssSnapshotProperties p)
																								{
																									var driveName = VssPathUtilities.FindDriveByVolumeName(p.OriginalVolumeName);
																									var snapshotData = _descriptionsStorage.GetSnapshotByGuid(p.SnapshotId);
																									// This is an ordinal, case-sensitive string
																									// comparison.
																									if (volumeName == driveName)
																									{
																										snapshotsToDelete.AddLast(snapshotData.SnapshotGuid);
																									}
																								};
																  ProcessSnapshotProperties(feeh);
																  using (var backupComponents = _vssImplementation.CreateVssBackupComponents())
																  {
																	  backupComponents.InitializeForBackup(null);
																	  VssFileTools.ApplySnapshotContext(backupComponents);
																	  foreach (Guid g in snapshotsToDelete)
																	  {
																		  try
																		  {
																			  backupComponents.DeleteSnapshot(g, true);
																		  }
																		  catch (VssObjectNotFoundException)
																		  {
																		  }
																		  finally
																		  {
																			  RemoveSnapshot(g);
																			  if (_backupComponents.ContainsKey(g))
																			  {
																				  _backupComponents[g].Dispose();
																				  _backupComponents.Remove(g);
																			  }
																		  }
																	  }
																  }
															  });
	}

	private void DeleteObsoleteWorkingCopies()
	{
		var toDeleteLater = new LinkedList<Guid>();

		var descriptions = _descriptionsStorage.GetWorkingCopies();
		foreach (var guid in descriptions)
		{
			var wc = _descriptionsStorage.GetWorkingCopyDescriptionByGuid(guid);
			var root = System.IO.Path.GetPathRoot(wc.OriginalPath);
			// Only working copies with no matching transfer id are removed.
			if (!_transferGroupsStatistics.ExistsTransferId(guid))
			{
				try
				{
					// File.Delete does not throw for a missing file, so an already absent file
					// still lets the description be deleted. An IOException keeps the description
					// for a later cleanup, and other exceptions propagate.
					System.IO.File.Delete(VssPathUtilities.BuildSnapshotFolderName(_workingCopySettings.GetTemporaryPath(), wc.TransferGroup, wc.Id));
					toDeleteLater.AddLast(guid);
				}
				catch (System.IO.IOException)
				{
					if (!System.IO.File.Exists(VssPathUtilities.BuildSnapshotFolderName(_workingCopySettings.GetTemporaryPath(), wc.TransferGroup, wc.Id)))
					{
						continue;
					}
				}
			}
		}
		// Descriptions are deleted after enumeration finishes, not while the list is being walked.
		foreach (var guid in toDeleteLater)
		{
			_descriptionsStorage.DeleteWorkingCopyDescriptionByGuid(guid);
		}
	}

	public void RunCleanup()
	{
		_descriptionsStorage.ExclusivelyForStorageOrCacheVoid(DeleteObsoleteSnapshotsDb);
	}

	private void StopUsingSnapshotsDb()
	{
		foreach (var vssBackupComponents in _backupComponents.Values)
		{
			vssBackupComponents.Dispose();
		}
	}

	private void DeleteObsoleteSnapshotsDb()
	{
		// Usages are pruned before expiry is decided, because expiry counts each snapshot's
		// transfer groups from the same storage.
		DeleteObsoleteSnapshotUsages();
		DoExpireSnapshots();
		DeleteObsoleteWorkingCopies();
	}

	#endregion
}
