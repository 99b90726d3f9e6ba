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
    /// <summary>
    /// Observer that follows NTFS volumes through their change journals, with one reader per drive
    /// root.
    /// </summary>
    internal class USNObserver : PassiveFSObserver
    {
        #region Parameters

        #region USN Journal Handling

        /// <summary>
        /// Rozmiar Journala, domyślnie 100 MB.
        /// </summary>
        private const Int32 USNJournalSizeInMegabytes = 100;

        /// <summary>
        /// Jak wiele miejsca może zostać alokowane, a rozmiar kroniki przekracza limit.
        /// </summary>
        private const Int32 USNJournalAllocationDeltaInMegabytes = 1;

        #endregion

        #region Fetched Entries Limits

        #endregion

        #endregion

        #region Members

        private readonly USNObserverHelper _observerHelper;
        /// <summary>
        /// Keyed by the drive root with its separator, as Path.GetPathRoot returns it.
        /// </summary>
        private readonly Dictionary<String, UsnJournalReader> _usnReaders = new Dictionary<string, UsnJournalReader>();
        private readonly ILoggedUserContext _loggedUserContext;

        #endregion

        #region Constructors

        public USNObserver(ISynchronizationDatabase synchronizationDatabase, IErrorHandler errorHandler, ObserverHelper commonObserver,
                           ITransferTasksManager taskManager, SynchronizationObjectFactory factory, ILoggedUserContext loggedUserContext)
            : base(synchronizationDatabase, errorHandler, commonObserver)
        {
            if (taskManager == null)
            {
                throw new ArgumentNullException("taskManager");
            }
            _loggedUserContext = loggedUserContext;
            _observerHelper = new USNObserverHelper(synchronizationDatabase, factory);
        }

        #endregion

        #region Inherited Events

        protected override void OnElementAdded(IBardLocalPath localPathToElement, Boolean userNewRoot)
        {
            //Kwalifikowanie do USN. 
            ObservedRoot boundedPath = ObservedPaths[localPathToElement];
            // A root that fails Update is not put under journal observation.
            if (!boundedPath.Update())
            {
                return;
            }

            String rootPath = Path.GetPathRoot(localPathToElement.FullPath);
            UsnJournalReader driveReader = null;
            if (!_usnReaders.ContainsKey(rootPath))
            {
                try
                {
                    // The reader takes the root without the trailing separator, such as "C:".
                    driveReader = new UsnJournalReader(USNObserverHelper.GetUnslashedRoot(rootPath));
                }
                catch (UsnJournalReaderException e)
                {
                    Logger.WriteException(_loggedUserContext, e);
                    OnTaskObservingFailed(boundedPath);
                    // A drive whose reader cannot be opened fails this root and stores no reader,
                    // so the next root on that drive tries again.
                    return;
                }

                //Mamy czytnik. Tworzymy root oraz odpalamy sprawdzenie journala.
                _usnReaders.Add(rootPath, driveReader);
            }

            RootAddedUSN request = new RootAddedUSN(boundedPath, _observerHelper);
            ICollection<RootAddedUSN> failedEntries = new HashSet<RootAddedUSN>();
            HashSet<RootAddedUSN> attemptRequests = new HashSet<RootAddedUSN> { request };

            HandleUSNSynchronizationErrors(
                () =>
                HandleUsnErrors(() =>
                                    {
                                        driveReader = _usnReaders[rootPath];
                                        driveReader.QueryJournal();
                                        // A root with no stored tracking data goes to the failed
                                        // list, which triggers a full scan and records the current
                                        // journal position.
                                        if (_observerHelper.GetTrackingData(boundedPath.RootNode.TargetRemotePath) == null)
                                        {
                                            failedEntries.Add(request);
                                        }

                                    }, attemptRequests, failedEntries, driveReader)
                , failedEntries);
            // Set even when the checks above failed, since failures were handed on to a full scan.
            boundedPath.AcceptedByWatcher = true;

        }

        protected override void OnElementRemoved(IBardLocalPath localPathToElement)
        {
            //Informacja jest torzona po stronie zliczania stuktury.
            //noop, do nothing
        }

        /// <summary>
        /// Próba stworzenia kroniki na wolumenie. Zwraca FALSE w przypadku niepowodzenia. 
        /// </summary>
        private Boolean TryCreateJournal(UsnJournalReader reader)
        {
            try
            {
                // Asks for a 100 MB journal that may grow by 1 MB past the limit; failure is
                // logged and reported as false.
                reader.CreateJournal(USNJournalSizeInMegabytes, USNJournalAllocationDeltaInMegabytes);
                return true;
            }
            catch (UsnJournalReaderException e)
            {
                Logger.WriteException(_loggedUserContext, e);
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteException(_loggedUserContext, e);
                return false;
            }


        }

        private void HandleFailedPaths<T>(IEnumerable<T> failedPaths) where T : RootProcessedUSN
        {
            //W przypadku, gdy wystąpi problem, kronika może zaraz ruszyć - informacje wyciagane beda na zasadzie sprawdzenia roots.
            //Po tym,  jeżeli czytnik istnieje i kronika istnieje, pobierzemy informacje, ktore mamy na dysku oraz wykonamy aktualizacje
            //bez czynnika otrzymywania zmian.
            foreach (T observedPath in failedPaths)
            {
                // A full scan is requested before the position is stored, so changes made between
                // the two are picked up again later.
                OnActiveSearchRequest(observedPath);
                try
                {
                    String rootPath = Path.GetPathRoot(observedPath.LocalPath.FullPath);
                    if (_usnReaders.ContainsKey(rootPath))
                    {
                        UsnJournalData data = _usnReaders[rootPath].QueryJournal();
                        // Storing the current next USN means the next pass reads only changes made
                        // after this scan.
                        observedPath.OnJournalChangesProtected(data.NextUsn, data.UsnJournalID);
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteException(_loggedUserContext, e);
                    // Any error while querying the journal stops observation of this root but not
                    // of the others.
                    OnTaskObservingFailed(observedPath.UnderlyingRoot);
                }
            }
        }

        //Procedura do wywołania, jeżeli zebrane płyną do katalogow atomowych.
        private void HandleUsnErrors<T>(Action usnCodePassage, IEnumerable<T> affectedObservedPaths, ICollection<T> failedPaths, UsnJournalReader reader) where T : RootProcessedUSN
        {
            // On any error every affected root is marked as failed, so all of them get a full
            // scan.
            Action useCasePerform = () =>
            {
                foreach (T callEntry in affectedObservedPaths)
                {
                    failedPaths.Add(callEntry);
                }

            };

            try
            {
                usnCodePassage();
            }
            catch (JournalNotActiveException e)
            {
                Logger.WriteException(_loggedUserContext, e);
                // An inactive journal is created again; whether or not that works, the roots still
                // need a full scan.
                TryCreateJournal(reader);
                useCasePerform();
            }
            catch (UsnJournalReaderException e)
            {
                Logger.WriteException(_loggedUserContext, e);
                useCasePerform();
            }
            catch (Exception)
            {
                //Wszystkie inne wyjątki uznane są za nieusuwalne - pokazywane są jako błędy synchronizacji.
                useCasePerform();
                // Other errors are rethrown once the roots are marked failed.
                throw;
            }
        }

        private void HandleUSNSynchronizationErrors<T>(Action synchronizationCode, ICollection<T> failedEntries) where T : RootProcessedUSN
        {
            #region USN Synchronization Error Handling

            //M amy wyjątek. Prawdopodobnie tracking data dla path nie została ustalona - Czyścimy go,
            //przekazujemy request.
            try
            {
                try
                {
                    synchronizationCode();
                }
                catch (Exception e)
                {
                    // Errors are reported to the error handler and not rethrown.
                    ErrorHandling.HandleError(new UnknownError(e));
                }
            }
            finally
            {
                // In the finally block, failed roots always get their full scan, even after an
                // error.
                HandleFailedPaths(failedEntries);
            }

            #endregion
            #region Journal Error Handling


            #endregion
        }

        /// <summary>
        /// Analizuje zmiany w dysku od ostatniej synchronizacji i dodaje ewniętualne zdarzenia do kolejki. Działa na podstawie
        /// kronik NTFS.
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="guiCtx"></param>
        public override void EnqueueRequests(IBardLocalPath localPath, GuiProviderContext guiCtx)
        {
            //Lista rootów, dla których wystąpił problem z journalem. 
            //Jeżeli istnieje, trzeba wykonać synchronizację bez jego udziału.
            //Kolekcja ta zawiera wszystkie wyżej opisane elementy.
            var failedRoots = new HashSet<RootProcessedUSN>();

            HandleUSNSynchronizationErrors(
                () =>
                {
                    //Czytamy kroniki. Dla każdego poprawnego readera, poprawnej kroniki i poprawnego record'a sprawdzamy co sie zmieniło. 
                    //Dodajemy to, co sie zmieniło do kolejki poprzez funkcje obsługujące zdarzenia.

                    //W pierwszej kolejności trzeba rozdzielić readingi - na podstawie dysku, który wykryty został w tytule. 
                    var readingOrders = new Dictionary<String, List<RootProcessedUSN>>();
                    Action<RootProcessedUSN> addCallEntry = callEntry =>
                        {
                            //Dokładamy drive do roota do kolekcji.
                            String readerDrive = Path.GetPathRoot((callEntry.LocalPath.FullPath));
                            if (!readingOrders.ContainsKey(readerDrive))
                            {
                                readingOrders.Add(readerDrive, new List<RootProcessedUSN>());
                            }
                            readingOrders[readerDrive].Add(callEntry);
                        };
                    lock (_observedPathsLock)
                    {
                        foreach (var item in ObservedPaths.Values)
                        {
                            // Only roots that pass Update and were accepted at registration are
                            // read.
                            if (item.Update() && item.AcceptedByWatcher)
                            {
                                var callEntry = new RootProcessedUSN(item, _observerHelper);
                                var trackingData = _observerHelper.GetTrackingData(item.RootNode.TargetRemotePath);

                                if (trackingData == null)
                                {
                                    // A root with no tracking data skips the journal and goes
                                    // straight to a full scan.
                                    failedRoots.Add(callEntry);
                                    continue;
                                }
                                callEntry.JournalTrackingData = trackingData;
                                //Dokładamy dysk i roota do żeczy do rozczytania.
                                addCallEntry(callEntry);
                            }
                        }
                    }

                    //Start czytania dla roots.
                    foreach (String readerDrive in readingOrders.Keys)
                    {
                        if (!_usnReaders.ContainsKey(readerDrive))
                        {
                            // Roots on a drive with no reader abort the whole pass; this is
                            // reported through the outer error handler.
                            throw new Exception("No USNReader for root path: " + readerDrive);
                        }


                        UsnJournalReader journalReader = _usnReaders[readerDrive];
                        ICollection<RootProcessedUSN> processedRoots = readingOrders[readerDrive];
                        //Dla USN Synchronization errors
                        HandleUsnErrors(() =>
                                            {
                                                //Ponowne pytanie journalem.
                                                journalReader.QueryJournal();
                                                // PefromUsnReading removes failed roots from
                                                // processedRoots and adds them to failedRoots.
                                                _observerHelper.PefromUsnReading(journalReader, processedRoots, failedRoots);

                                            }, processedRoots, failedRoots, journalReader);
                    }
                }
                , failedRoots);

        }

        protected override bool CanObserve(ObservedRoot observedRoot)
        {
            //Jeżeli dla dysku istnieje już czytnik, ścieżka kwalifikuje się do obserwacji.
            //W przeciwnym razie sprawdzany jest system plików wolumenu.
            if (_usnReaders.ContainsKey(USNObserverHelper.GetUnslashedRoot(observedRoot.LocalPath.FullPath)))
            {
                return true;
            }
            // Otherwise the drive must report the NTFS format; a drive it cannot find counts as
            // not NTFS.
            return USNObserverHelper.IsVolumeNTFS(USNObserverHelper.GetSlashedRoot((observedRoot.LocalPath.FullPath)));
        }

        #endregion
        #region New methods

        protected override void OnSynchronizeNow(IBardLocalPath localPathToElement, ITransferGroup transferGroup)
        {

        }

        #endregion
    }
}
