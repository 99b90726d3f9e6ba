#region

using System;
using System.Collections.Generic;
using System.IO;
using JalvoMex.ErrorHandling.SynchronizationErrors;
using JalvoMex.ObserversCommon;
using JalvoMex.ObserversCommon.SynchronizationRequests;
using JalvoMex.PassiveObservers.UsnReader;
using RalvoRix.AsyncStatusOperation;
using RalvoRix.Paths;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.ErrorHandling;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationProcess;
using Utils;
using Utils.Reactive.Unsubscribe;

#endregion

#region

#endregion

namespace JalvoMex.PassiveObservers
{
    #region Event Arguments

    /// <summary>
    /// Per-root result of one journal pass: the changed paths found and the tracking data to move
    /// forward.
    /// </summary>
    internal class RootProcessedUSN : ObservedRootProcessed
    {
        #region Memebers

        protected USNObserverHelper ObserverHelper;
        #endregion

 

        #region Accessors

        /// <summary>
        /// Zmiany na plikach które zostały wykryte od ostatniej synchronizacji.
        /// </summary>
        public IQuickFSTree WorkingTree
        {

            get
            {
                return _workingTree;
            }
        }

        /// <summary>
        /// Each instance starts with its own empty tree, so changes never carry over between
        /// passes.
        /// </summary>
        private readonly IQuickFSTree _workingTree = new UsnJorunalReader.Exceptions.QuickFSTree();

        #endregion
        #region Constructors

       public RootProcessedUSN(ObservedRoot obsevedPath, USNObserverHelper helper) : base(obsevedPath)
        {
            if (helper == null)
            {
                throw new ArgumentNullException("helper");
            }
            ObserverHelper = helper;
        }
        #endregion

        #region Exposed Methods

        public USNJournalTrackingData JournalTrackingData { get; set; }

        /// <summary>
        /// Writes the new journal position into the tracking data and persists it through the
        /// helper. JournalTrackingData must be set first, or this throws.
        /// </summary>
        public virtual void OnJournalChangesProtected(long nextUSNNumber, ulong journalID)
        {
            JournalTrackingData.NextUSNRecord = nextUSNNumber;
            JournalTrackingData.JournalID = journalID;
            ObserverHelper.UpdateTrackingData(JournalTrackingData);
        }
        #endregion
    }
    #endregion

    internal class USNObserverHelper
    {

        #region Constants

        /// <summary>
        /// Only content changes, creations and both halves of a rename are read; other journal
        /// reasons are filtered out.
        /// </summary>
        private const UsnReason UsnInterestingReasons = UsnReason.UsnReasonDataExtend | UsnReason.UsnReasonDataOverwrite | UsnReason.UsnReasonDataTruncation |
                                                       UsnReason.UsnReasonFileCreate | UsnReason.UsnReasonRenameNewName | UsnReason.UsnReasonRenameOldName;

        #region Fetched Entries Limits

        private const String NTFSDriveFormat = "NTFS";

        #endregion

        #endregion
        #region Members

        private readonly ISynchronizationDatabase _synchronizationDatabase;
        private readonly SynchronizationObjectFactory _globalFactory;

        /// <summary>
        /// In-memory cache of tracking data keyed by remote root, filled from the database at
        /// construction and kept in step on every write.
        /// </summary>
        private readonly Dictionary<IBardVisualRemotePath, USNJournalTrackingData> _usnDataForRoots = new Dictionary<IBardVisualRemotePath, USNJournalTrackingData>();
        private readonly Object _databaseCacheLock = new object();
        #endregion

        #region Constructors

        public USNObserverHelper(ISynchronizationDatabase synchronizationDatabase, SynchronizationObjectFactory factory)
        {
            if (synchronizationDatabase == null)
            {
                throw new ArgumentNullException("synchronizationDatabase");
            }
            _synchronizationDatabase = synchronizationDatabase;
            _globalFactory = factory;
            Initialize();
        }

        /// <summary>
        /// Pobiera z bazy danych wszystkie trackingdata dostepne w bazie.
        /// </summary>
        private void Initialize()
        {
            ICollection<USNJournalTrackingData> trackingData = _synchronizationDatabase.GetAllUSNTrackingData();
            foreach (USNJournalTrackingData data in trackingData)
            {
                // Add throws if the database holds two rows for the same root.
                _usnDataForRoots.Add(data.SynchronizationRoot, data);
            }

        }
        #endregion

        #region Path Commons

        /// <summary>
        /// Pobiera ścieżkę poprzedzoną  dysku określoego w parametrze
        /// </summary>
        /// <param name="localPath"></param>
        /// <returns></returns>
        public static String GetUnslashedRoot(String localPath)
        {
            // Gives the drive root without separators, for example "C:\" becomes "C:".
            return (Path.GetPathRoot(localPath)).Trim(Path.DirectorySeparatorChar);
        }


        /// <summary>
        /// Pobiera ścieżkę poprzedzoną  dysku określoego w parametrze
        /// </summary>
        /// <param name="localPath"></param>
        /// <returns></returns>
        public static String GetSlashedRoot(String localPath)
        {
            return (Path.GetPathRoot(localPath));
        }

        /// <summary>
        /// Drops the first two characters, the drive letter and colon, so "C:\Docs" becomes
        /// "\Docs". This assumes a drive-letter path.
        /// </summary>
        public static String GetUrootedPath(String localPath)
        {
            return localPath.Substring(2);
        }

        /// <summary>
        /// Sprawdza, czy dany wolumen jest sformatowany na system plików NTFS
        /// </summary>
        /// <param name="slashedRoot"></param>
        /// <returns></returns>
        public static Boolean IsVolumeNTFS(string slashedRoot)
        {
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in drives)
            {
                // Compares against the root directory name, so the argument must carry the
                // trailing separator, as in "C:\".
                if (drive.RootDirectory.Name == slashedRoot)
                {
                    return (drive.DriveFormat == NTFSDriveFormat);
                }
            }
            // A root that matches no drive counts as not NTFS.
            return false;
        }
        #endregion

        #region Local database operations on TrackingData table

        /// <summary>
        /// Pobiera trackingdata z lokalnej bazy danych.
        /// </summary>
        /// <param name="root">Root drzewa lokalnego do którego informacja o śledżeniu ma być pobrana.</param>
        /// <returns></returns>
        public USNJournalTrackingData GetTrackingData(IBardVisualRemotePath root)
        {
            lock (_databaseCacheLock)
            {
                // Returns null rather than throwing when the root has no tracking data; callers
                // treat null as needing a full scan.
                if (_usnDataForRoots.ContainsKey(root))
                {
                    return _usnDataForRoots[root];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Dodaje trackingdata do lokalnej bazy danych lub aktualizuje istniejące.
        /// </summary>
        /// <param name="trackingData"></param>
        public void InsertTrackingData(USNJournalTrackingData trackingData)
        {
            lock (_databaseCacheLock)
            {
                if (!_usnDataForRoots.ContainsKey(trackingData.SynchronizationRoot))
                {
                    // The cache is updated before the database write, so a failed write leaves the
                    // cache ahead of the database.
                    _usnDataForRoots.Add(trackingData.SynchronizationRoot, trackingData);
                    using (var lockDb = _synchronizationDatabase.GetDatabaseWriteLock(false))
                    {
                        _synchronizationDatabase.AddUSNTrackingData(trackingData, lockDb);
                    }
                }
                else
                {
                    // An existing root goes through the update path, so inserting twice never adds
                    // a duplicate row.
                    UpdateTrackingData(trackingData);
                }
            }

        }

        /// <summary>
        /// Aktualizuje informacje o ścieżce do śledżenia w bazie danych.
        /// </summary>
        /// <param name="trackingData"></param>
        public void UpdateTrackingData(USNJournalTrackingData trackingData)
        {
            lock (_databaseCacheLock)
            {
                // Always called under the cache lock; the lock is reentrant, so InsertTrackingData
                // can call this while holding it.
                _usnDataForRoots[trackingData.SynchronizationRoot] = trackingData;

                using (var lockDb = _synchronizationDatabase.GetDatabaseWriteLock(false))
                {
                    _synchronizationDatabase.UpdateUSNTrackingData(trackingData, lockDb);
                }
            }
        }
        #endregion


        /// <summary>
        /// Czyta journalem dla przekazanego readera i tworzy zmiany przekazane w parametrze processed roots.
        /// O ile obserwowane katalogi syfonowe nie wychodzą poza roota, bedzie w stanie
        /// przyjąć mniej więcej 65536*4096/30 zmian na root.
        /// W przeciwnym wypadku wystąpi wyjatek.
        /// </summary>
        /// <param name="journalReader">Reader, którym czytamy kronikę</param>
        /// <param name="processedRoots">Kolekcja rootów obserwowanych, powiązanych z readerem</param>
        internal void PefromUsnReading<T>(UsnJournalReader journalReader, ICollection<T> processedRoots, ICollection<T> failedRoots) where T : RootProcessedUSN
        {



            //Parametry dotyczące czytania journala.
            UsnJournalData actualData = journalReader.QueryJournal();

            //Stworzenie pustych zdarzeń. 
            ICollection<ChangesTreeAdditionalRequest> createdRequests = new HashSet<ChangesTreeAdditionalRequest>();
            // Roots still usable after the journal checks, keyed by local path, for mapping each
            // record back to its root.
            Dictionary<IBardLocalPath, T> finalProcessingRoots = new Dictionary<IBardLocalPath, T>();
            //N ależy sporządzic kolekcję rootów, z którymi wykonamy akutalizację.
            //Nowa kolekcja ma ID właściwe dla bieżącego journala.
            Dictionary<String, Boolean> searchRootsForReader = new Dictionary<string, bool>();
            //1. Przepytać roots, pobrać minimalne current usn dla akutalizacji.
            Int64 minimalCurrentUSN = Int64.MaxValue;
            // The pass reads up to the journal's next USN at query time; every root is later moved
            // to this value.
            Int64 maximalNextUSN = actualData.NextUsn;

            //Funkcja anulująca zmiany w processed roots.
            Action cancelEvents = () =>
            {
                foreach (ChangesTreeAdditionalRequest request in createdRequests)
                {
                    request.Dispose();
                }
            };
            // Moves every still-processed root to the failed list so it gets a full scan instead.
            Action rollBackRead = () =>
            {

                //Cofamy zmiany wszystkich rootów i odstawiamy ich pointery na miejsce
                foreach (T obsRoot in processedRoots)
                {
                    failedRoots.Add(obsRoot);
                }
                processedRoots.Clear();
                finalProcessingRoots.Clear();
            };

            Action<Int64, UInt64> setchangedUsnNumbers = (nextUSNRecord, usnJournalID) =>
            {
                foreach (T processedRoot in processedRoots)
                {
                    processedRoot.OnJournalChangesProtected(nextUSNRecord, usnJournalID);
                }
            };
       
            List<T> failedRootProcessed = new List<T>();
            foreach (T processedRoot in processedRoots)
            {
                //Jeżeli JournalID jest inny niż poprzedni,bądz też FirstUSN jest nowy niż valid data length + trackingdata
                //Kronika na wolumenie została od ostatniego razu wyczyszczona lub utworzono ją od nowa. Musimy zrobić pełne przeszukanie.
                if (processedRoot.JournalTrackingData.NextUSNRecord < actualData.FirstUsn || processedRoot.JournalTrackingData.JournalID != actualData.UsnJournalID)
                {
                    failedRoots.Add(processedRoot);
                    failedRootProcessed.Add(processedRoot);
                }
                else
                {
                    // Keys are paths without the drive, because one reader serves one volume.
                    searchRootsForReader.Add(GetUrootedPath(processedRoot.LocalPath.FullPath), Directory.Exists(processedRoot.LocalPath.FullPath));
                    finalProcessingRoots.Add(processedRoot.LocalPath, processedRoot);
                    if (processedRoot.JournalTrackingData.NextUSNRecord < minimalCurrentUSN)
                    {
                        // Reading starts at the oldest position of all roots, so no root misses
                        // records; newer roots may see some records again.
                        minimalCurrentUSN = processedRoot.JournalTrackingData.NextUSNRecord;
                    }
                }
            }

            foreach (T failedRoot in failedRootProcessed)
            {
                // Failed roots are removed after the loop because the collection cannot change
                // while it is enumerated.
                processedRoots.Remove(failedRoot);
            }

            // With no usable root left, nothing is read and no position changes.
            if (processedRoots.Count == 0)
            {
                return;
            }


            UsnFilter filter = new UsnFilter(searchRootsForReader, new HashSet<string> { "~TST.~ls" }, USNObserverHelper.UsnInterestingReasons, null, minimalCurrentUSN, maximalNextUSN);
            ObservedRootCollection<T> finalCollection = new ObservedRootCollection<T>(finalProcessingRoots);

            /* Funkcja odpalona dla każdego odczytanego USNRecord*/

            try
            {


                journalReader.ReadJournal(usnRecord =>
                 {
                     //Pomijamy wpisy, których ścieżka już nie istnieje.

                     if (!Directory.Exists(usnRecord.FullRootedPath) && !File.Exists(usnRecord.FullRootedPath))
                     {
                         // Records for paths that no longer exist are skipped, so deletions and
                         // old rename names add nothing to the tree.
                         return;
                     }



                     var root = finalCollection.GetRootForPath(IBardLocalPath.Wrap(usnRecord.FullRootedPath));
                     //Content Changes.

                     //Dodajemy zdarzenie do zmian.
                     root.WorkingTree.IncludeUnrootedPath(usnRecord.FullPath);

                 }, filter);
                // One timestamp is taken after reading and shared by every request of this pass.
                DateTime requestTime = DateTime.Now;
                //Jeżeli podczas oczekiwania przy kolekcji musiał nastąpić reset, wykrywane jest to poniżej.
                var afterCollectionActual = journalReader.QueryJournal();
                // If the journal was trimmed past the start point during reading, records may be
                // missing, so all roots fall back to a full scan and no positions are saved.
                if (afterCollectionActual.FirstUsn > minimalCurrentUSN)
                {
                    rollBackRead();
                    cancelEvents();
                    return;
                }

                foreach (T processedRoot in processedRoots)
                {
                    //Jeżeli wykryto jakies zmiany, to tworzone jest zdarzenie.
                    if (processedRoot.WorkingTree.HasAtLeast(1))
                    {
                        //W tym momencie automatycznie dodajemy zmiany do kolejki.
                        processedRoot.AddSynchronizationRequest(
                            _globalFactory.CreateChangesTreeRequest(processedRoot.LocalPath, processedRoot.WorkingTree, requestTime, GuiProviderContext.InteractiveGui));
                    }
                }
                //Dodajemy nowe informacje dla rootsa
                setchangedUsnNumbers(maximalNextUSN, afterCollectionActual.UsnJournalID);
            }
            catch (UsnJournalReaderException)
            {
                cancelEvents();
                throw;
            }
            catch (Exception)
            {
                cancelEvents();
                throw;
            }
        }
    }
}
