/*
 * Keeps the WPF layer informed about transfer sessions and account quotas. OnOpen wires the upload
 * and download session services to the facade's sessions. Further sessions join a shared list
 * through ConnectToSession and leave it when they raise SessionClosed. A one-second timer starts
 * when the transfer event's first observer is added and is disposed when the last one is removed;
 * each tick fetches parameters for every session and then notifies observers. Account details are
 * fetched when the account event gets its first observer and again on refresh, and the last
 * non-null answer backs the size properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using RalvoRix;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.RSync;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Helpers;
using ServiceClientCommon;
using Utils;
using RalvoRix.Paths;
using IBardHighLevel.UserActionsFacadeHelpers;

namespace selriFen.WPF_Model.Services
{
	public class StatusService : IBardClient.WPF_Model.ServiceBase, IDisposable
	{
		#region fields

		/// <summary>
		/// Polling period for UpdateStatistics: the timer fires first with no delay (due time zero)
		/// and then every 1000 ms.
		/// </summary>
		private readonly TimeSpan _transferSessionUpdatePeriod = TimeSpan.FromMilliseconds(1000.0);
		private readonly TimeSpan _accountInfoUpdatePeriod = TimeSpan.FromMilliseconds(60000.0);


		private readonly TransferSessionService _uploadTransferSessionService;
		private readonly TransferSessionService _downloadTransferSessionService;
		/// <summary>
		/// Sessions added through ConnectToSession; access is guarded by locking the list itself,
		/// and each session removes itself when it raises SessionClosed.
		/// </summary>
		private readonly List<TransferSessionService> _otherSessions = new List<TransferSessionService>();
		
		private Timer _tasksStatusChecking;
		private Timer _accountStatusChecking;
		
		private readonly object _singleUpdateAccountLock = new object();
		/// <summary>
		/// Taken with TryEnter, so a timer tick that arrives while the previous poll is still
		/// running is skipped instead of queued.
		/// </summary>
		private readonly object _singleUpdateLock = new object();
		private readonly object _procCheckLock = new object();


		private readonly CountingEventHandler<EventArgs> _accountStatusEventHandler;
		/// <summary>
		/// Cached account answer; it stays null until a fetch returns a non-null account, and until
		/// then the size properties return their fallback values.
		/// </summary>
		private IAccount _lastAccount;
		private readonly CountingEventHandler<EventArgs> _transfersStatusEventHandler;
		private readonly ThreadSafeEventWrapper<TransferSessionUpdateEventArgs> _safeTransferSessionAddedEvent = new ThreadSafeEventWrapper<TransferSessionUpdateEventArgs>();
		private IServiceFacade _serviceFacade;
		private ISynchronizationManager _backgroundSynchManager;

		#endregion

		#region ctor

		public StatusService()
		{
			_uploadTransferSessionService = new TransferSessionService();
			_downloadTransferSessionService = new TransferSessionService();

			_transfersStatusEventHandler = new CountingEventHandler<EventArgs>();
			_transfersStatusEventHandler.FirstObserverAdded += (a, b) =>
			                                                        {
			                                                        	// A new timer is created each time a first observer
			                                                        	// appears, so if the last observer leaves and
			                                                        	// another arrives, a fresh timer replaces the
			                                                        	// disposed one.
			                                                        	_tasksStatusChecking = new Timer(UpdateStatistics, null,
			                                                        	                                 TimeSpan.Zero,
			                                                        	                                 _transferSessionUpdatePeriod);
			                                                        };
			_transfersStatusEventHandler.LastObserverRemoved += (a, b) =>
			                                                       	{
			                                                       		_tasksStatusChecking.Dispose();
			                                                       	};

			_accountStatusEventHandler = new CountingEventHandler<EventArgs>();
			// Only an initial fetch happens here; later updates come from RefreshAccountDetails or
			// from direct calls to UpdateAccountDetails.
			_accountStatusEventHandler.FirstObserverAdded += (a, b) => UpdateAccountDetails(null);

			// The Exit subscription is made through the dispatcher; when the application exits,
			// OnClose closes both sessions and disposes the timers.
			DispatcherExt.Invoke((Action) (() => { System.Windows.Application.Current.Exit += this.Current_Exit; }));
		}

		private void Current_Exit(object sender, ExitEventArgs e)
		{
			OnClose();
		}

		#endregion

		#region properties

		public TransferSessionService UploadTransferSessionService
		{
			get { return _uploadTransferSessionService; }
		}

		#endregion

		#region methods

		/// <summary>
		/// The args parameter is ignored, which gives the method the same shape as a TimerCallback.
		/// </summary>
		public void UpdateAccountDetails(object args)
		{
			lock (_singleUpdateAccountLock)
			{
				IAccount account;
				try
				{
					account = _serviceFacade.GetAccountInformation();
					// A null answer keeps the previous account, so the size properties go on
					// showing the last known values.
					if (account != null)
					{
						// Only an account that is not equal replaces the cache, but observers are
						// notified in both cases.
						if (account.Equals(_lastAccount) == false)
						{
							_lastAccount = account;
						}
					}
				}
				catch (Exception e)
				{
					Logger.WriteException(e);
					// A failed fetch is logged and returns before notifying, so observers hear
					// only about fetches that did not throw, including ones that returned null.
					return;
				}
			}

			// Raised after the lock block, so observer code never runs while
			// _singleUpdateAccountLock is held.
			_accountStatusEventHandler.OnEventHappened();
		}

		public void RefreshAccountDetails()
		{
			try
			{
				// The facade refreshes its account info first so that the read that follows sees
				// the new values; a failure in the refresh is logged and swallowed.
				_serviceFacade.UserQueriesFacade.RefreshAccountInfo();
				UpdateAccountDetails(null);
			}
			catch (Exception e)
			{
				Logger.WriteException(e);
			}
		}

		private void UpdateStatistics(object args)
		{
			// Non-blocking acquisition: if another poll holds the lock, this tick returns here, so
			// the finally block below is reached only with the lock taken.
			var lockTaken = Monitor.TryEnter(_singleUpdateLock);
			if (lockTaken == false)
				return;

			try
			{
				Action methodContents = () =>
				                        	{
				                        		// The loop runs over OtherSessions, which is an
				                        		// array copy, so a session that removes itself from
				                        		// the list during its own fetch doesn't disturb the
				                        		// loop; the lock is re-entrant on this thread.
				                        		lock (_otherSessions)
				                        		{
				                        			foreach (var other in OtherSessions)
				                        			{
				                        				other.FetchSessionParams(null);
				                        			}
				                        		}

				                        		UploadTransferSessionService.FetchSessionParams(null);
				                        		DownloadTransferSessionService.FetchSessionParams(null);
				                        		lock (_procCheckLock)
				                        		{
				                        			// This return leaves only the lambda; the transfer
				                        			// event below is still raised.
				                        			if (_serviceFacade.BackgroundSynchronization == null)
				                        				return; // no connection
				                        		}
				                        	};

				methodContents.CatchEvilRemotingException();

				_transfersStatusEventHandler.OnEventHappened();
			}
			catch (Exception e)
			{
				Logger.WriteException(e);
			}
			finally
			{
				Monitor.Exit(_singleUpdateLock);
			}
		}

		public TransferSessionService DownloadTransferSessionService
		{
			get { return _downloadTransferSessionService; }
		}

		public TransferSessionService[] OtherSessions
		{
			// Returns a copy, so callers get a snapshot and cannot change the list.
			get { return _otherSessions.ToArray(); }
		}

		protected override void OnOpen()
		{
			// The facade must be resolved first because the session wiring below reads its upload
			// and download sessions.
			OnOpenInject();

			_uploadTransferSessionService.UnderlyingSesssion = _serviceFacade.UploadSession;
			_uploadTransferSessionService.Open();

			_downloadTransferSessionService.UnderlyingSesssion = _serviceFacade.DownloadSession;
			_downloadTransferSessionService.Open();
		}

		private void OnOpenInject()
		{
			// Resolved from ModelContainer here, not injected, so _serviceFacade and
			// _backgroundSynchManager stay null until OnOpen runs.
			_serviceFacade = ModelContainer.Resolve<IServiceFacade>();
			_backgroundSynchManager = _serviceFacade.BackgroundSynchronization;
		}

		protected override void OnClose()
		{
			_uploadTransferSessionService.Close();
			_downloadTransferSessionService.Close();

			// The null checks cover timers that were never created, for example when no transfer
			// observer ever subscribed.
			if (_tasksStatusChecking != null) _tasksStatusChecking.Dispose();
			if (_accountStatusChecking != null) _accountStatusChecking.Dispose();
		}

		#endregion

		#region public properties

		public CountingEventHandler<EventArgs> AccountStatusEventHandler
		{
			get { return _accountStatusEventHandler; }
		}

		public CountingEventHandler<EventArgs> TransferStatusEventHandler
		{
			get { return _transfersStatusEventHandler; }
		}

		public long AccountSize
		{
			// Before any account arrives, AccountSize is 1 and UsedSize is 0, so a used/total
			// ratio comes out as 0 and does not divide by zero.
			get { return _lastAccount == null ? 1 : _lastAccount.TotalSpace; }
		}

		public long UsedSize
		{
			get { return _lastAccount == null ? 0 : _lastAccount.UsedSpace; }
		}

		public long ReversedSize
		{
			get { return _lastAccount == null ? 0 : _lastAccount.ReversedSize; }
		}

		#endregion

		/// <summary>
		/// Runs on a thread-pool thread with both the Upload and Download flags, so the call
		/// returns at once; it needs OnOpen to have set _backgroundSynchManager.
		/// </summary>
		public void ForceSynchronization()
		{
			ThreadPool.QueueUserWorkItem(a =>
			                             _backgroundSynchManager.SynchronizeAllNow(WpfGuiProvider.CurrentContext,
			                                                                       SynchronizationType.Upload |
			                                                                       SynchronizationType.Download));
		}


		public void ConnectToSession(ITransferSession session)
		{
			var service = new TransferSessionService();
			service.UnderlyingSesssion = session;
			// The service is flagged to close when idle and is announced before Open. Subscribers
			// therefore see it even if Open finds the session idle and closes it at once, which
			// also removes it from the list.
			service.CloseWhenIdle(true);
			OnTransferSessionAdded(service);
			service.Open();
		}

		public event EventHandler<TransferSessionUpdateEventArgs> TransferSessionAdded
		{
			add { _safeTransferSessionAddedEvent.AddHandler(value); }
			remove { _safeTransferSessionAddedEvent.RemoveHandler(value); }
		}

		private void OnTransferSessionAdded(TransferSessionService service)
		{
			AddToListAndRemoveOnClose(service);
			_safeTransferSessionAddedEvent.Raise(this, new TransferSessionUpdateEventArgs(service));
		}

		private void AddToListAndRemoveOnClose(TransferSessionService service)
		{
			lock (_otherSessions)
			{
				_otherSessions.Add(service);
				// The handler captures this service and removes it on SessionClosed; List.Remove
				// on an item that is already gone does nothing, so repeated close events leave the
				// list unchanged.
				service.SessionClosed += (a, b) =>
				                         	{
				                         		lock (_otherSessions)
				                         		{
				                         			_otherSessions.Remove(service);
				                         		}
				                         	};
			}
		}

		public void Dispose()
		{
			Close();
		}


		public bool HasAnyTasks
		{
			get{ 
				// Reads the background manager set in OnOpen; any task in its list makes this
				// true.
				return _backgroundSynchManager.GetAllTasks().Any();
			}
		}
	}

	/// <summary>
	/// Carries the TransferSessionService that was just added through ConnectToSession.
	/// </summary>
	public class TransferSessionUpdateEventArgs : EventArgs
	{
		public TransferSessionService TransferSessionService { get; private set; }

		public TransferSessionUpdateEventArgs(TransferSessionService service)
		{
			TransferSessionService = service;
		}
	}
}
