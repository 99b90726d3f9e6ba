using System;
using System.Collections.Generic;
using System.IO;
using RalvoRix.Paths;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalvoMex;
using JalvoMex.PassiveObservers.UsnReader;
using Utils;

/// <summary>
/// Follows the one-way roots on NTFS volumes through the volumes' change journals, with one journal
/// reader per drive. At synchronize-now the journal is read from each root's stored position; a
/// root whose position the journal no longer covers, or that has none yet, is searched whole and
/// its position is set to the journal's end. A root whose journal cannot be opened is given to the
/// worker.
/// </summary>
internal sealed class PathSynchronizer : SyncBase
{
    /// <summary>
    /// Size of a journal this synchronizer creates, and how far it may grow past it.
    /// </summary>
    private const Int32 USNJournalSizeInMegabytes = 100;
    private const Int32 USNJournalAllocationDeltaInMegabytes = 1;

    private readonly UsnJournalTracker m_Tracker;
    private readonly ILoggedUserContext m_LoggedUserContext;

    /// <summary>
    /// Keyed by the drive root with its separator, as Path.GetPathRoot gives it.
    /// </summary>
    private readonly Dictionary<String, UsnJournalHandle> m_Readers = new Dictionary<String, UsnJournalHandle>();

    public PathSynchronizer(ISynchronizationDatabase database, ExceptionNotifier exceptionNotifier, SyncEventSink eventSink,
        ITransferTasksManager tasksManager, ChangeConverter changeConverter, ILoggedUserContext loggedUserContext)
        : base(database, exceptionNotifier, eventSink)
    {
        if (tasksManager == null)
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));

        m_LoggedUserContext = loggedUserContext;
        m_Tracker = new UsnJournalTracker(database, changeConverter, loggedUserContext);
    }

    /// <summary>
    /// A drive that already has a reader qualifies; otherwise the volume must be NTFS. Two-way roots
    /// stay with the worker, whose parent compares them with the server.
    /// </summary>
    protected override bool AcceptsJob(SyncJob job)
    {
        if (job.SyncType() != SynchronizationType.Upload)
            return false;

        String drive = UsnJournalTracker.GetDriveRoot(job.LocalPath().FullPath);
        return m_Readers.ContainsKey(drive) || UsnJournalTracker.IsNtfsDrive(drive);
    }

    protected override void OnJobAdded(IBardLocalPath path, bool userNewRoot)
    {
        SyncJob job = FindJob(path);
        if (job == null || !job.HasPendingChanges())
            return;

        String drive = UsnJournalTracker.GetDriveRoot(path.FullPath);
        if (!m_Readers.ContainsKey(drive))
        {
            try
            {
                m_Readers.Add(drive, new UsnJournalHandle(UsnJournalTracker.GetDriveRootName(path.FullPath)));
            }
            catch (UsnJournalReaderException e)
            {
                // A drive whose journal cannot be opened keeps no reader; its next root tries again.
                Logger.WriteException(m_LoggedUserContext, e);
                OnJobReleased(job);
                return;
            }
        }

        JournalRecordSaver item = CreateItem(job);
        List<JournalRecordSaver> failed = new List<JournalRecordSaver>();
        try
        {
            HandleJournalErrors(delegate
            {
                m_Readers[drive].QueryJournal();
                // A root with no stored position is searched whole, which also stores the position.
                if (item.TrackingData() == null)
                    failed.Add(item);
            }, new[] { item }, failed, m_Readers[drive]);
        }
        catch (Exception e)
        {
            Logger.WriteException(m_LoggedUserContext, e);
        }
        finally
        {
            HandleFailedItems(failed);
        }
    }

    private JournalRecordSaver CreateItem(SyncJob job)
    {
        JournalRecordSaver item = new JournalRecordSaver(job, m_Tracker);
        item.SetTrackingData(m_Tracker.GetTrackingData(job.SyncRoot().TargetRemotePath));
        return item;
    }

    /// <summary>
    /// Reads every drive's journal once for the roots on it and hands the changes to their jobs.
    /// </summary>
    public override void OnSyncNow(IBardLocalPath root, SyncNowMode mode, GuiProviderContext context)
    {
        List<JournalRecordSaver> failed = new List<JournalRecordSaver>();
        try
        {
            Dictionary<String, List<JournalRecordSaver>> byDrive = new Dictionary<String, List<JournalRecordSaver>>();
            ForEachJob(job =>
            {
                if (!job.HasPendingChanges())
                    return;

                JournalRecordSaver item = CreateItem(job);
                if (item.TrackingData() == null)
                {
                    failed.Add(item);
                    return;
                }

                String drive = UsnJournalTracker.GetDriveRoot(job.LocalPath().FullPath);
                if (!byDrive.ContainsKey(drive))
                    byDrive.Add(drive, new List<JournalRecordSaver>());
                byDrive[drive].Add(item);
            });

            foreach (KeyValuePair<String, List<JournalRecordSaver>> drive in byDrive)
            {
                UsnJournalHandle reader;
                if (!m_Readers.TryGetValue(drive.Key, out reader))
                {
                    failed.AddRange(drive.Value);
                    continue;
                }

                List<JournalRecordSaver> items = drive.Value;
                HandleJournalErrors(delegate { m_Tracker.SynchronizeItems(reader, items, failed); }, items, failed, reader);
            }
        }
        catch (Exception e)
        {
            Logger.WriteException(m_LoggedUserContext, e);
        }
        finally
        {
            HandleFailedItems(failed);
        }
    }

    /// <summary>
    /// On a journal error every affected root is searched whole; an inactive journal is created
    /// again first. Other errors are passed on after the roots are marked.
    /// </summary>
    private void HandleJournalErrors(Action journalCode, IEnumerable<JournalRecordSaver> affected, ICollection<JournalRecordSaver> failed,
        UsnJournalHandle reader)
    {
        try
        {
            journalCode();
        }
        catch (JournalNotActiveException e)
        {
            Logger.WriteException(m_LoggedUserContext, e);
            TryCreateJournal(reader);
            AddAll(affected, failed);
        }
        catch (UsnJournalReaderException e)
        {
            Logger.WriteException(m_LoggedUserContext, e);
            AddAll(affected, failed);
        }
        catch (Exception)
        {
            AddAll(affected, failed);
            throw;
        }
    }

    private static void AddAll(IEnumerable<JournalRecordSaver> affected, ICollection<JournalRecordSaver> failed)
    {
        foreach (JournalRecordSaver item in affected)
        {
            if (!failed.Contains(item))
                failed.Add(item);
        }
    }

    private void TryCreateJournal(UsnJournalHandle reader)
    {
        try
        {
            reader.CreateJournal(USNJournalSizeInMegabytes, USNJournalAllocationDeltaInMegabytes);
        }
        catch (Exception e)
        {
            Logger.WriteException(m_LoggedUserContext, e);
        }
    }

    /// <summary>
    /// The whole search is asked for before the position is stored, so changes made in between are
    /// read again later. A root whose journal cannot even be queried is given to the worker.
    /// </summary>
    private void HandleFailedItems(IEnumerable<JournalRecordSaver> failed)
    {
        foreach (JournalRecordSaver item in failed)
        {
            OnPathChanged(item.LocalPath());
            try
            {
                UsnJournalHandle reader;
                if (m_Readers.TryGetValue(UsnJournalTracker.GetDriveRoot(item.LocalPath().FullPath), out reader))
                {
                    JournalData data = reader.QueryJournal();
                    item.UpdateTrackingSectionEnd(data.GetNextUSNToRead(), data.GetCurrentJournalID());
                }
            }
            catch (Exception e)
            {
                Logger.WriteException(m_LoggedUserContext, e);
                OnJobReleased(item.GetEntry());
            }
        }
    }
}
