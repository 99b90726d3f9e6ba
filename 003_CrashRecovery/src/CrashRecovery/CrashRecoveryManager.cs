/*
 * Keeps a registry of crash-recovery records, saving each through a SQLite-backed
 * PersistenceManager and keeping some in an in-memory list paired with their database IDs.
 * Factories registered beforehand are matched by record type and initialize each record when it is
 * registered or loaded; if no factory handles a type, NoFactoryException is thrown. DoRecovery
 * walks a copy of the in-memory list, filters records by cycle type and an optional exact type,
 * and calls each record's Recover. UpdateStorage then applies the collected outcomes to both the
 * database and the list. Handles given to records call back into RemoveInfo, so a record can
 * delete itself mid-cycle. _synchroRegister guards factories, list and database calls, and
 * _synchroRecovering guards only the recovering flag and cycle type.
 */
using System;
using System.Collections.Generic;
using DatabaseCommonTools;
using JalraNia.CrashRecovery;
using CrashRecovery.Exceptions;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication.Exceptions;
using Utils;

namespace CrashRecovery
{
    /// <summary>
    /// Deriving from MarshalByRefObject makes remote callers get a proxy to this one instance, so
    /// the locks below serialize every caller, including remote ones.
    /// </summary>
    public class CrashRecoveryManager : MarshalByRefObject, ICrashRecoveryManager, IDisposable
    {

        #region fields

        /// <summary>
        /// Taken first and held for a whole recovery cycle; _synchroRecovering is only ever taken
        /// inside it or alone, so the two never lock in the opposite order. Monitor locks are
        /// re-entrant, so RemoveInfo and Register can be reached again from code already holding it
        /// on the same thread.
        /// </summary>
        private readonly object _synchroRegister = new object();
        private readonly object _synchroRecovering = new object();
        private readonly List<ICrashRecoveryFactory> _factories = new List<ICrashRecoveryFactory>();
        /// <summary>
        /// Pair is a struct, since it is made nullable here. Set only around each Recover call and
        /// reset to null after the loop or before a NoFactoryException is rethrown.
        /// </summary>
        private Pair<ICrashRecoveryInfo, long>? _currentlyRecoveredInfo = null;
        /// <summary>
        /// Pairs of record and database ID, which may hold the same ID more than once.
        /// UpdateStorage replaces the whole list, so code that keeps a reference to the old list
        /// will not see later changes.
        /// </summary>
        private List<Pair<ICrashRecoveryInfo, long>> _infoCollection = new List<Pair<ICrashRecoveryInfo, long>>();
        /// <summary>
        /// Only Register and Load clear this flag. UpdateStorage rebuilds the list from a sorted one in
        /// order, so the flag stays valid after it replaces the list.
        /// </summary>
        private bool _isInfoCollectionSorted = false;
        private bool _isRecovering = false;
        /// <summary>
        /// Stays Full until the first DoRecovery. DoesPassCriteria reads it, so it must be set
        /// before the filtering loop runs.
        /// </summary>
        private CrashRecoveryCycleType _lastRecoveryCycleType = CrashRecoveryCycleType.Full;
        private readonly PersistenceManager _persistenceManager;
        private readonly ThreadSafeEventWrapper<CrashRecoveryErrorEventArgs> _crashRecoveryInfoLoadingFailed = new ThreadSafeEventWrapper<CrashRecoveryErrorEventArgs>();
        private readonly ThreadSafeEventWrapper<CrashRecoveryErrorEventArgs> _crashRecoveryFailed = new ThreadSafeEventWrapper<CrashRecoveryErrorEventArgs>();
        private readonly ThreadSafeEventWrapper<CrashRecoveryFinishedEventArgs> _crashRecoveryFinished = new ThreadSafeEventWrapper<CrashRecoveryFinishedEventArgs>();
        private readonly ILoggedUserContext _loggedUserContext;
        #endregion

        #region constructor

        /// <summary>
        /// Builds the schema at version 1 from the crash-recovery script before the
        /// PersistenceManager opens its own separate connection provider on the same file, so that
        /// manager always finds the tables in place.
        /// </summary>
        public CrashRecoveryManager(LocalDatabaseCreationHandle localDatabaseCreationHandle,
                                    ILoggedUserContext loggedUserContext)
        {
            _loggedUserContext = loggedUserContext;
            SQLiteConnectionProvider provider = new SQLiteConnectionProvider(localDatabaseCreationHandle.PathToDatabase);
            SQLiteScriptDatabaseCreator creator = new SQLiteScriptDatabaseCreator(provider, localDatabaseCreationHandle);
            creator.MostCurrentDatabaseVersion = 1;
            creator.AddCreatingScript(CrashRecoveryScriptFactory.GetScript());
            creator.PrepareDatabase();

            _persistenceManager
                = new PersistenceManager(new SQLiteConnectionProvider(localDatabaseCreationHandle.PathToDatabase), new PInfoSerialization());
        }

        #endregion

        public void RegisterFactory(ICrashRecoveryFactory factory)
        {
            lock (_synchroRegister)
            {
                _factories.Add(factory);
            }
        }

        /// <summary>
        /// Looks up an equal record with Equals, not by reference. If one is found, it returns a
        /// handle to that record's ID and adds nothing. Otherwise it goes through the one-argument
        /// Register, which saves the record without listing it in memory. The nested lock inside
        /// Register is re-entrant on this thread.
        /// </summary>
        ICrashRecoveryInfoHandle IdentifyCRG(ICrashRecoveryInfo crashRecoveryInfo)
        {
            lock (_synchroRegister)
            {
                Pair<ICrashRecoveryInfo, long> subjPair = new Pair<ICrashRecoveryInfo, long>(crashRecoveryInfo, 0);
                // List.Find returns the default struct when nothing matches, so a null Key below
                // means "not found".
                Pair<ICrashRecoveryInfo, long> foundPair = _infoCollection.Find(p2 => p2.Key.Equals(subjPair.Key));
                if (foundPair.Key != null)
                {
                    // exists, return that
                    return new ICrashRecoveryInfoHandleImpl(RemoveInfo, foundPair.Value);
                }

                // add new
                return Register(crashRecoveryInfo);
            }
        }

        public ICrashRecoveryInfoHandle Register(ICrashRecoveryInfo crashRecoveryInfo, bool keepInMemory)
        {
            lock (_synchroRegister)
            {
                // For exclusive types, any earlier record of exactly the same runtime type that
                // Equals the new one is removed from both database and memory before the new one
                // is saved. knownCRGs is a separate list from FindAll, so RemoveInfo can change
                // _infoCollection during this loop.
                if (ExclusiveCrashRecoveryAttribute.GetAttributeValue(crashRecoveryInfo.GetType()) != null)
                {
                    // must be exclusive
                    // find all with same type
                    List<Pair<ICrashRecoveryInfo, long>> knownCRGs = _infoCollection.FindAll(p2 => (p2.Key.GetType() == crashRecoveryInfo.GetType()));

                    foreach (var pair in knownCRGs)
                    {
                        if (pair.Key != null && pair.Key.Equals(crashRecoveryInfo))
                        {
                            RemoveInfo(pair.Value);
                        }
                    }
                }

                // A null ID means the save failed. Nothing is then listed or initialized, and
                // StoreOperationFailedException is thrown.
                long? infoID = _persistenceManager.SaveNewInfo(crashRecoveryInfo);

                if (infoID != null)
                {
                    Pair<ICrashRecoveryInfo, long> newPair = new Pair<ICrashRecoveryInfo, long>(crashRecoveryInfo, infoID.Value);
                    if (keepInMemory)
                    {
                        _infoCollection.Add(newPair);
                        _isInfoCollectionSorted = false;
                    }
                    // The record is already saved, and listed if keepInMemory is true, by the time
                    // this can throw NoFactoryException.
                    CheckFactory(crashRecoveryInfo);

                    return new ICrashRecoveryInfoHandleImpl(RemoveInfo, infoID.Value);
                }
                else
                {
                    throw new StoreOperationFailedException(crashRecoveryInfo);
                }
            }
        }

        public ICrashRecoveryInfoHandle Register(ICrashRecoveryInfo crashRecoveryInfo)
        {
            // As the interface says: a live task's record stays in the database only, so no cycle of
            // this session recovers it under the task; the next start loads it.
            return Register(crashRecoveryInfo, keepInMemory: false);
        }

        /// <summary>
        /// Asks factories in registration order and lets the first one whose CanHandleType accepts
        /// the runtime type initialize the record. Later factories are not consulted. It takes no
        /// lock itself, and every caller here holds _synchroRegister.
        /// </summary>
        void CheckFactory(ICrashRecoveryInfo crashRecoveryInfo)
        {
            foreach (ICrashRecoveryFactory factory in _factories)
            {
                if (factory.CanHandleType(crashRecoveryInfo.GetType()))
                {
                    factory.Initialize(crashRecoveryInfo);

                    return;
                }
            }
            throw new NoFactoryException(MagicStrings.NoFactoryExceptionMsg, crashRecoveryInfo);
        }

        /// <summary>
        /// Reads from the database, not the in-memory list, so records registered with keepInMemory
        /// false are included.
        /// </summary>
        public ICollection<Pair<ICrashRecoveryInfo, long>> GetInfoCollection()
        {
            lock (_synchroRegister)
            {
                return _persistenceManager.LoadInfoCollection();
            }
        }

        /// <summary>
        /// A record is listed only after a factory has initialized it. With no factory, the record
        /// is logged and kept in the database but not listed. Any other failure raises
        /// CrashRecoveryInfoLoadingFailed and deletes the database row, so that record will not
        /// load again.
        /// </summary>
        public void Load()
        {
            lock (_synchroRegister)
            {
                ICollection<Pair<ICrashRecoveryInfo, long>> loadedCollection = _persistenceManager.LoadInfoCollection();
                // hopefully actually loaded data have not been loaded from db before, 
                // b/c so they will exist there multiple times
                foreach (Pair<ICrashRecoveryInfo, long> loadedInfoPair in loadedCollection)
                {
                    try
                    {
                        CheckFactory(loadedInfoPair.Key);
                        _infoCollection.Add(loadedInfoPair);
                        _isInfoCollectionSorted = false;
                    }
                    catch (NoFactoryException e)
                    {
                        Logger.WriteException(e);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(_loggedUserContext, e);
                        OnCrashRecoveryInfoLoadingFailed(new CrashRecoveryErrorEventArgs(loadedInfoPair.Key, e));
                        _persistenceManager.RemoveInfo(loadedInfoPair.Value);
                    }
                }
            }
        }

        public bool IsRecovering
        {
            get
            {
                lock (_synchroRecovering)
                {
                    return _isRecovering;
                }
            }
        }

        public CrashRecoveryCycleType LastRecoveryCycleType
        {
            get
            {
                lock (_synchroRecovering)
                {
                    return _lastRecoveryCycleType;
                }
            }
        }

        /// <summary>
        /// Returns Fail when a type filter is given and the runtime type differs, so subclasses do
        /// not match. With a cycle attribute: Ok if it names the current cycle, otherwise
        /// Run_nextPhase if it names Full, otherwise Fail. With no attribute: Fail for Draw, Ok for
        /// anything else. Example: an attribute naming only Full during a Draw cycle gives
        /// Run_nextPhase, and during a Full cycle gives Ok.
        /// </summary>
        CheckTaskResult DoesPassCriteria(ICrashRecoveryInfo crashRecoveryInfo, Type passedCriteriaTypeFilter)
        {
            CrashRecoveryCycleAttribute attr = CrashRecoveryCycleAttribute.GetAttributeValue(crashRecoveryInfo.GetType());

            // pattern filtering
            if (passedCriteriaTypeFilter != null)
            {
                if (crashRecoveryInfo.GetType() != passedCriteriaTypeFilter)
                {
                    return CheckTaskResult.Fail;
                }
            }

            // check custom criteria
            if (attr != null)
            {
                Logger.WriteText(_loggedUserContext, "Crash recovery type - we need to filter it");
                if (!attr.IsSetOnType(_lastRecoveryCycleType))
                {
                    if (attr.IsSetOnType(CrashRecoveryCycleType.Full))
                    {
                        Logger.WriteText(_loggedUserContext, "OK, do execute");
                        return CheckTaskResult.Run_nextPhase;
                    }
                    Logger.WriteText(_loggedUserContext, "This type does not have a supporting cycle type for the current, so it is skipped");
                    return CheckTaskResult.Fail;
                }
            }
            else
            {
                Logger.WriteText(_loggedUserContext, "Crash recovery type - no restrictions");

                // load all
                if (_lastRecoveryCycleType == CrashRecoveryCycleType.Draw)
                {
                    // draw has no effect on standard crash recovery
                    Logger.WriteText(_loggedUserContext, "This is draw, not doing it for standard CRGs");
                    return CheckTaskResult.Fail;
                }
            }
            Logger.WriteText(_loggedUserContext, "Standard CRG, doing it");
            return CheckTaskResult.Ok;
        }

        public void DoRecovery(CrashRecoveryCycleType cycleType)
        {
            DoRecovery(cycleType, null);
        }

        /// <summary>
        /// </summary>
        /// <param name="cycleType"></param>
        ///<param name="CRType">Performs recovery on type CRType only. Performs recoveries of all types on null</param>
        public void DoRecovery(CrashRecoveryCycleType cycleType, Type CRType)
        {
            // Both flags are reset before DoRecovery returns, so this only sees a Draw cycle still
            // in progress, for instance on another thread. That call then returns at once and
            // raises no CrashRecoveryFinished.
            if (IsRecovering && (LastRecoveryCycleType == CrashRecoveryCycleType.Draw && cycleType == CrashRecoveryCycleType.Draw))
            {
                Logger.WriteText(_loggedUserContext, "Draw finish called more than once without previous draw start - skipping");
                return;
            }
            // Collects (ID, behaviour) outcomes during the loop. They are applied in one
            // UpdateStorage pass afterwards rather than while iterating.
            List<Pair<long, BehaviourAfterRecovery>> ItemsRecovered = new List<Pair<long, BehaviourAfterRecovery>>();

            lock (_synchroRegister)
            {
                Logger.WriteText(_loggedUserContext, "Performing recovery of type {0}", cycleType);
                {
                    lock (_synchroRecovering)
                    {
                        _isRecovering = true;
                        _lastRecoveryCycleType = cycleType;
                    }

                    // Iterates a copy because Recover may call RemoveInfo through its handle,
                    // which sorts and removes entries in _infoCollection.
                    List<Pair<ICrashRecoveryInfo, long>> tempInfoCollection = new List<Pair<ICrashRecoveryInfo, long>>(_infoCollection);
                    bool connectionLost = false;
                    // launch factory
                    foreach (Pair<ICrashRecoveryInfo, long> infoPair in tempInfoCollection)
                    {
                        Logger.WriteText(_loggedUserContext, "Doing recover for Key: {0}, Value: {1}", infoPair.Value, infoPair.Key);
                        switch (DoesPassCriteria(infoPair.Key, CRType))
                        {
                            case CheckTaskResult.Run_nextPhase:
                                // next phase, dont do any removal here
                                ItemsRecovered.Add(new Pair<long, BehaviourAfterRecovery>(infoPair.Value, BehaviourAfterRecovery.LeaveNextPhase));
                                break;
                            case CheckTaskResult.Ok:
                            default:
                                try
                                {
                                    _currentlyRecoveredInfo = infoPair;

                                    Logger.WriteText(_loggedUserContext, "Recovering type {0}", infoPair.Key.GetType());
                                    // The handle's callback is RemoveInfo, so the record can
                                    // delete itself; that re-enters _synchroRegister on this
                                    // thread.
                                    BehaviourAfterRecovery behaviour = infoPair.Key.Recover(new ICrashRecoveryInfoHandleImpl(RemoveInfo, infoPair.Value));
                                    Logger.WriteText(_loggedUserContext, "Recovering result: {0}", behaviour);
                                    // Only RemoveCompletely is recorded. Any other result leaves
                                    // the record untouched in both database and list.
                                    if (behaviour == BehaviourAfterRecovery.RemoveCompletely)
                                    {
                                        ItemsRecovered.Add(new Pair<long, BehaviourAfterRecovery>(infoPair.Value, behaviour));
                                    }
                                }
                                catch (NoFactoryException)
                                {
                                    // A missing factory stops the whole run; the records done so far
                                    // are still removed and the recovering flag is cleared first.
                                    _currentlyRecoveredInfo = null;
                                    UpdateStorage(ItemsRecovered);
                                    lock (_synchroRecovering)
                                    {
                                        _isRecovering = false;
                                    }
                                    throw;
                                }
                                catch (ConnectionLostException)
                                {
                                    // Stops the cycle after this record: later records are not
                                    // attempted, but outcomes gathered so far are still applied
                                    // below.
                                    Logger.WriteText(_loggedUserContext, "Connection to microscope missing");
                                    connectionLost = true;
                                }
                                catch (Exception e)
                                {
                                    // Other failures are reported with a handle so subscribers can
                                    // remove the record, and the loop goes on with the next one.
                                    Logger.WriteException(_loggedUserContext, e);
                                    OnCrashRecoveryFailed(infoPair.Key, infoPair.Value, e);
                                }
                                break;
                            case CheckTaskResult.Fail:
                                // do nothing, active "skip" of this one item
                                break;
                        }

                        if (connectionLost)
                        {
                            break;
                        }
                    }
                }

                _currentlyRecoveredInfo = null;

                UpdateStorage(ItemsRecovered);

                lock (_synchroRecovering)
                {
                    _isRecovering = false;
                }
                Logger.WriteText(_loggedUserContext, "Ended recovery of type {0}", cycleType);
            }

            // Raised outside both locks, so handlers can call back into the manager. It is not
            // raised when the draw guard returns early or a NoFactoryException propagates.
            OnCrashRecoveryFinished(new CrashRecoveryFinishedEventArgs());
        }

        public event EventHandler<CrashRecoveryErrorEventArgs> CrashRecoveryInfoLoadingFailed
        {
            add { _crashRecoveryInfoLoadingFailed.AddHandler(value); }
            remove { _crashRecoveryInfoLoadingFailed.RemoveHandler(value); }
        }

        protected virtual void OnCrashRecoveryInfoLoadingFailed(CrashRecoveryErrorEventArgs e)
        {
            _crashRecoveryInfoLoadingFailed.Raise(this, e);
        }

        public event EventHandler<CrashRecoveryErrorEventArgs> CrashRecoveryFailed
        {
            add { _crashRecoveryFailed.AddHandler(value); }
            remove { _crashRecoveryFailed.RemoveHandler(value); }
        }

        protected virtual void OnCrashRecoveryFailed(CrashRecoveryErrorEventArgs e)
        {
            _crashRecoveryFailed.Raise(this, e);
        }

        public event EventHandler<CrashRecoveryFinishedEventArgs> CrashRecoveryFinished
        {
            add { _crashRecoveryFinished.AddHandler(value); }
            remove { _crashRecoveryFinished.RemoveHandler(value); }
        }

        protected virtual void OnCrashRecoveryFinished(CrashRecoveryFinishedEventArgs e)
        {
            _crashRecoveryFinished.Raise(this, e);
        }

        /// <summary>
        /// Wraps the record, a handle bound to its ID, and the exception, so CrashRecoveryFailed
        /// subscribers can remove the failed record.
        /// </summary>
        void OnCrashRecoveryFailed(ICrashRecoveryInfo crashRecoveryInfo, long infoID, Exception e)
        {
            OnCrashRecoveryFailed(new CrashRecoveryErrorEventArgs(crashRecoveryInfo,
                                                                  new ICrashRecoveryInfoHandleImpl(RemoveInfo, infoID), e));
        }


        /// <summary>
        /// Deletes the database row, then removes and disposes every in-memory entry with that ID.
        /// The database result is returned even when nothing in memory matched.
        /// </summary>
        bool RemoveInfo(long infoID)
        {
            lock (_synchroRegister)
            {
                bool retval = _persistenceManager.RemoveInfo(infoID);
                // BinarySearch needs ID order. RemoveAt keeps that order, so the sorted flag stays
                // true through the loop.
                SortTaskList();
                while (true)
                {
                    // because we might have more occurences of one einter
                    int q = _infoCollection.BinarySearch(new Pair<ICrashRecoveryInfo, long>(null, infoID), new PairComparer());
                    // A negative result means no entry with this ID is left, which ends the loop.
                    if ((q < 0) || (q > _infoCollection.Count)) break;

                    _infoCollection[q].Key.Dispose();
                    _infoCollection.RemoveAt(q);
                }
                return retval;
            }
        }

        /// <summary>
        /// Merges the sorted outcome IDs with the sorted list. Example: list IDs [3,5,5,8] and
        /// outcomes for 5 and 8: 3 is copied, the first 5 is disposed and skipped, the second 5 is
        /// copied, 8 is disposed and skipped, giving [3,5]. Each outcome skips at most one matching
        /// entry.
        /// </summary>
        void UpdateStorage(List<Pair<long, BehaviourAfterRecovery>> ItemsRecovered)
        {
            lock (_synchroRegister)
            {
                // The database is updated first and in the order collected; the in-memory merge
                // only needs the sort that follows.
                _persistenceManager.BatchUpdateRemove(ItemsRecovered);
                // do infoCollection, very probable datas got ordered by id, use that
                SortTaskList();
                ItemsRecovered.Sort((Pair<long, BehaviourAfterRecovery> p1, Pair<long, BehaviourAfterRecovery> p2) => (p1.Key.CompareTo(p2.Key)));

                List<Pair<ICrashRecoveryInfo, long>> NewInfoCollection = new List<Pair<ICrashRecoveryInfo, long>>();

                int j = 0;
                // j only moves forward, so both lists are walked once; this depends on both being
                // sorted by ID.
                for (int i = 0; i < ItemsRecovered.Count; i++)
                {
                    long RecoveredItemKey = ItemsRecovered[i].Key;

                    // add items preceeding the recovered for sure, unconditionaly
                    while ((j < _infoCollection.Count) && (_infoCollection[j].Value < RecoveredItemKey))
                    {
                        NewInfoCollection.Add(_infoCollection[j]);
                        j++;
                    }

                    // we can have a recovered item twice - when reinit is absent, if it should not be kept alive for the second time
                    if ((j < _infoCollection.Count) && (_infoCollection[j].Value == RecoveredItemKey))
                    {
                        _infoCollection[j].Key.Dispose();
                        j++;
                    }
                }

                // but also complete ones which didnt get recovered (and were not corrupt)
                while (j < _infoCollection.Count)
                {
                    NewInfoCollection.Add(_infoCollection[j]);
                    j++;
                }

                // store it in list
                _infoCollection = NewInfoCollection;
            }
        }

        /// <summary>
        /// Sorts only when Register or Load has appended since the last sort, using the flag to
        /// avoid re-sorting an ordered list.
        /// </summary>
        void SortTaskList()
        {
            if (_isInfoCollectionSorted == false)
            {
                // sort by id
                _infoCollection.Sort(new PairComparer());
                _isInfoCollectionSorted = true;
            }
        }

        /// <summary>
        /// Orders pairs by database ID alone and ignores the record. This lets RemoveInfo search
        /// with a null record and just the ID.
        /// </summary>
        class PairComparer : IComparer<Pair<ICrashRecoveryInfo, long>>
        {
            public static PairComparer Instance = new PairComparer();

            public int Compare(Pair<ICrashRecoveryInfo, long> o1, Pair<ICrashRecoveryInfo, long> o2)
            {
                return o1.Value.CompareTo(o2.Value);
            }
        }

        /// <summary>
        /// Releases only the persistence manager. In-memory records are disposed only through
        /// RemoveInfo and UpdateStorage.
        /// </summary>
        public void Dispose()
        {
            _persistenceManager.Dispose();
        }
    }
}
