/*
 * Keeps one USN journal tracking record per synchronization root, loaded from the database at
 * construction and written back on each add or update. A lock guards the in-memory map.
 * SynchronizeItems sets aside items whose saved position the journal no longer covers, then reads
 * records from the lowest remaining position. Through a SyncBatch, each change is queued into the
 * quick tree of the matching item. If the journal wrapped during the read, all items are handed
 * back unchanged; otherwise walkers are reported and every item's tracking end is advanced.
 */
using System;
using System.IO;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.Exceptions;
using Utils;
using JalvoMex;

/// <summary>
/// Holds the USN journal tracking data of every synchronization root (in memory and in the database)
/// and applies the journal changes to the synchronized items.
/// </summary>
internal sealed class UsnJournalTracker {
	#region Member attributes
	/// <summary>
	/// Copy of the database records, keyed by synchronization root.
	/// </summary>
	private readonly IDictionary<CymeVelVisualRemotePath, USNJournalTrackingData> _tracks;
	private readonly object _tracksLock = new object();

	private readonly ISynchronizationDatabase _database;
	private readonly ChangeConverter _converter;
	private readonly ILoggedUserContext _userContext;
    #endregion

    #region Constructors and init
    public UsnJournalTracker(ISynchronizationDatabase database, ChangeConverter converter, ILoggedUserContext userContext) {
        if (database == null) {
            throw new ArgumentNullException("database");
        }

        _database = database;
        _converter = converter;
        _userContext = userContext;

        _tracks = new Dictionary<CymeVelVisualRemotePath, USNJournalTrackingData>();
        ObtainTimelinesInfoFromDatabase();
    }

    private void ObtainTimelinesInfoFromDatabase() {
        foreach (var timelineInDatabase in _database.GetAllUSNTrackingData()) {
            // Dictionary.Add throws if the database returns two records for the same root.
            _tracks.Add(timelineInDatabase.SynchronizationRoot, timelineInDatabase);
        }
    }
    #endregion

    #region Direct timeline accessors
    public static String GetDriveRootName(String path) {
        Char[] charsToTrim = new Char[] { System.IO.Path.DirectorySeparatorChar };
        // Example: "C:\data" has root "C:\", which trims to "C:".
        return System.IO.Path.GetPathRoot(path).Trim(charsToTrim);
    }

    public static String GetDriveRoot(String path) {
        String pathRoot = path;
        return System.IO.Path.GetPathRoot(pathRoot);
    }

    public static String GetRelativePath(String path) {
        String fileRoot = path;
        // Drops the first two characters, so "C:\data" becomes "\data"; a string shorter than two
        // characters throws.
        return fileRoot.Substring(2);
    }

    public static Boolean IsNtfsDrive(String drivePathInput) {
        System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
        foreach (System.IO.DriveInfo drive in drives) {
            // Matches the root name including its trailing separator, such as "C:\"; a drive that
            // is not listed gives false.
            if (drive.RootDirectory.Name == drivePathInput) {
                return drive.DriveFormat == "NTFS" ? true : false;
            }                
        }
        return false;
    }

    public USNJournalTrackingData GetTrackingData(CymeVelVisualRemotePath path) {
        lock (_tracksLock) {
            if (_tracks.ContainsKey(path)) {
                return _tracks[path];
            } else {
                return null;
            }
        }
    }

    public void AddTrackingData(USNJournalTrackingData timeline) {
        lock (_tracksLock) {
            // New roots go to memory and then the database; a known root is replaced through
            // UpdateTrackingData, which re-enters the same lock on this thread.
            if (!_tracks.ContainsKey(timeline.SynchronizationRoot)) {
                _tracks.Add(timeline.SynchronizationRoot, timeline);
                // The cast throws InvalidCastException when the database does not implement
                // ILockableDatabase.
                using (IDatabaseLock databaseWriteLock = ((ILockableDatabase)_database).GetDatabaseWriteLock(true)) {
                    _database.AddUSNTrackingData(timeline, databaseWriteLock);
                }
            } else {
                UpdateTrackingData(timeline);
            }
        }
    }

    public void UpdateTrackingData(USNJournalTrackingData timeline) {
        lock (_tracksLock) {
            _tracks[timeline.SynchronizationRoot] = timeline;
            using (IDatabaseLock databaseWriteLock = ((ILockableDatabase)_database).GetDatabaseWriteLock(true)) {
                _database.UpdateUSNTrackingData(timeline, databaseWriteLock);
            }
        }
    }
    #endregion

    #region Usage of MFTTimelineHolding
    internal static Boolean MatchesMask(UInt32 value, ExtendedFlags enumFlagToCompare) {
        UInt32 val = value;
        UInt32 maskedVal = val & (UInt32)enumFlagToCompare;
        UInt32 flag = (UInt32)enumFlagToCompare;
        // True only when every bit of the flag is set in value: value 0x5 with flag 0x4 is true,
        // with flag 0x6 false; a flag of zero always matches.
        return maskedVal == flag;
    }

    internal void SynchronizeItems<T>(UsnJournalHandle usnTracker, ICollection<T> currentSynchronizedItems, ICollection<T> removedSynchronizedItems)
        where T : UsnJournalSynchronizer {
        SyncBatch<T> batch = new SyncBatch<T>();
        // Both collections belong to the caller and are changed in place: items set aside move
        // from the current collection to the removed one.
        batch.remaining = currentSynchronizedItems;
        batch.unchanged = removedSynchronizedItems;
        batch.owner = this;

        JournalData journalData = usnTracker.QueryJournal();
        batch.disposables = new HashSet<LocalSyncProcess>();
        batch.itemsByPath = new Dictionary<CymeVelLocalPath, T>();
        Dictionary<String, SyncPathFilter.USNVolumeRootStatus> rootsInQuestion = new Dictionary<String, SyncPathFilter.USNVolumeRootStatus>();

        Int64 minUSNToRead = Int64.MaxValue;
        // Captured before reading and later saved as every item's tracking end, so records written
        // after this query are read on the next call.
        Int64 nextUSNToConsume = journalData.GetNextUSNToRead();

        Action HandleStopScenario = batch.DisposeAll;
        Action HandleEmergencyScenario = batch.MoveToUnchanged;
        Action<Int64, UInt64> UpdateTrackingSectionEnd = batch.ApplyToItems;

        List<T> syncItemsToNotTrack = new List<T>();

        // Items whose tracking data is no longer covered by the journal are handed back;
        // the remaining ones decide which is the lowest USN we need to read.
        foreach (T syncItem in batch.remaining) {
            // An item is set aside when its next USN lies before the journal's first USN or the
            // journal ID changed; saved 900 with first USN 1000 is set aside.
            if (syncItem.TrackingData().NextUSNRecord < journalData.GetFirstUSN() || syncItem.TrackingData().JournalID != journalData.GetCurrentJournalID()) {
                batch.unchanged.Add(syncItem);
                syncItemsToNotTrack.Add(syncItem);
            } else {
                String itemPath = ((CymeVelPath)syncItem.LocalPath()).FullPath;
                // The key is the path without its first two characters, e.g. "\data" for
                // "C:\data"; Dictionary.Add throws if two items share that key.
                rootsInQuestion.Add(GetRelativePath(itemPath), Directory.Exists(itemPath) ? SyncPathFilter.USNVolumeRootStatus.PresentAndNTFSIfPresented : SyncPathFilter.USNVolumeRootStatus.NotPresentForSure);
                batch.itemsByPath.Add(syncItem.LocalPath(), syncItem);
                // Ends as the smallest saved position: items saved at 1500 and 1200 give 1200.
                if (syncItem.TrackingData().NextUSNRecord < minUSNToRead) {
                    minUSNToRead = syncItem.TrackingData().NextUSNRecord;
                }
            }
        }

        foreach (T syncItem in syncItemsToNotTrack) {
            batch.remaining.Remove(syncItem);
        }

        // Nothing to read when every item was set aside.
        if (batch.remaining.Count == 0) {
            return;
        }

        ExtendedFlags reasonMask = ExtendedFlags.Close | ExtendedFlags.RenameNewName | ExtendedFlags.RenameOldName | ExtendedFlags.FileDelete
            | ExtendedFlags.FileCreate | ExtendedFlags.DataTruncation | ExtendedFlags.DataExtend | ExtendedFlags.DataOverwrite;
        SyncPathFilter pathNameCache = new SyncPathFilter(rootsInQuestion, new HashSet<String>() { "build" },
            reasonMask, null, minUSNToRead, nextUSNToConsume);

        batch.itemLookup = new PathCache<T>(batch.itemsByPath);
        try {
            usnTracker.EnumerateRecords(new UsnJournalHandle.RecordCallback(batch.ProcessChange), pathNameCache);
            DateTime scanTime = DateTime.Now;

            // If the journal has been wrapped while reading, the read changes are not complete.
            journalData = usnTracker.QueryJournal();
            // A first USN beyond minUSNToRead means records were overwritten before being read, so
            // every item is handed back, pending processes are disposed and no tracking end is
            // saved.
            if (journalData.GetFirstUSN() > minUSNToRead) {
                HandleEmergencyScenario();
                HandleStopScenario();
                return;
            }

            foreach (T currentSyncItem in batch.remaining) {
                // Only items that queued at least one path report a walker, stamped with the time
                // the read finished.
                if (currentSyncItem.QuickTree2().HasAtLeast(1)) {
                    currentSyncItem.ReportOutcome(_converter.CreateQuickTreeWalker(currentSyncItem.LocalPath(), currentSyncItem.QuickTree2(), scanTime, GuiProviderContext.InteractiveGui));
                }
            }
            UpdateTrackingSectionEnd(nextUSNToConsume, journalData.GetCurrentJournalID());
        } catch (Exception) {
            // On any failure pending processes are disposed before rethrowing, and no tracking end
            // is saved.
            HandleStopScenario();
            throw;
        }
    }
    #endregion

    /// <summary>
    /// State for one SynchronizeItems call; its methods serve as the stop, emergency and
    /// tracking-end actions and as the per-record callback.
    /// </summary>
    private sealed class SyncBatch<T> where T : UsnJournalSynchronizer {
        public ICollection<LocalSyncProcess> disposables;
        public Dictionary<CymeVelLocalPath, T> itemsByPath;
        public PathCache<T> itemLookup;
        public UsnJournalTracker owner;
        public ICollection<T> remaining;
        public ICollection<T> unchanged;

        public void DisposeAll() {
            foreach (LocalSyncProcess pendingDirectRequest in disposables) {
                pendingDirectRequest.Dispose();
            }
        }

        public void MoveToUnchanged() {
            foreach (T currentSynchronizedItem in remaining) {
                unchanged.Add(currentSynchronizedItem);
            }
            remaining.Clear();
            itemsByPath.Clear();
        }

        public void ApplyToItems(Int64 fileNextUSN, UInt64 journalID) {
            foreach (T currentSyncItem in remaining) {
                currentSyncItem.UpdateTrackingSectionEnd(fileNextUSN, journalID);
            }
        }

        public void ProcessChange(UsnRecord record) {
            // The item is the entry the path cache finds for the record's full path.
            T currentSyncItem = itemLookup.FindClosestEntry(CymeVelLocalPath.Wrap(record.GetFullPath()));
            UInt32 reason = record.GetReason();

            // Existence is checked when the record is processed, not when it was written, so a
            // file created and then deleted before the read takes the second branch.
            if (Directory.Exists(record.GetFullPath()) || File.Exists(record.GetFullPath())) {
                // Close also appears among the inner alternatives, so any existing path whose
                // reason includes Close is queued for integration.
                if (UsnJournalTracker.MatchesMask(reason, ExtendedFlags.Close)
                    && (UsnJournalTracker.MatchesMask(reason, ExtendedFlags.DataExtend)
                        || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.DataOverwrite)
                        || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.DataTruncation)
                        || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.FileCreate)
                        || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.Close)
                        || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.RenameNewName))) {
                    Logger.WriteText(owner._userContext, "One [{0}] object has been changed (reasons [{1}]).", new object[] { record.GetFullPath(), reason });
                    currentSyncItem.QuickTree2().AddUnrootedPath(record.GetUnrootedPath(), QuickTreeAction.ItemForPostUIIntegration, null);
                } else {
                    Logger.WriteText(owner._userContext, "One [{0}] object has been changed, but it's not a change that's being considered relevant.", new object[] { record.GetFullPath(), reason });
                }
            } else if (UsnJournalTracker.MatchesMask(reason, ExtendedFlags.FileDelete) || UsnJournalTracker.MatchesMask(reason, ExtendedFlags.RenameOldName)) {
                // A path that no longer exists is queued for removal only if its record reports a
                // delete or the old name of a rename.
                currentSyncItem.QuickTree2().AddUnrootedPath(record.GetUnrootedPath(), QuickTreeAction.RemoveFileOfHierarchy, null);
            }

            if (UsnJournalTracker.MatchesMask(reason, ExtendedFlags.RenameNewName)) {
                // A new name is queued and reported with a synchronization walker whether or not
                // the branches above already queued it.
                currentSyncItem.QuickTree2().AddUnrootedPath(record.GetUnrootedPath(), QuickTreeAction.ItemForPostUIIntegration, null);
                currentSyncItem.ReportOutcome(owner._converter.CreateSynchronizationWalker(CymeVelLocalPath.Wrap(record.GetFullPath()), GuiProviderContext.InteractiveGui));
            }
        }
    }
}
