/*
 * Runs a file transfer as a sequence of remote actions on a session, with pause, stop, hibernate
 * and retry handling. Start stores the session and moves the task from Waiting to InProgress. It
 * then takes a filesystem lock from the subclass, raises SynchronizationLockAcquired and calls
 * TrySingleTransfer repeatedly until it succeeds or gives up. classLock guards the shared state
 * that control calls, progress callbacks and the retry loop all touch. The loop also blocks on
 * classLock while paused, and Resume and ChangeStatus pulse it to wake the loop.
 */
using System;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using System.Net.Sockets;
using System.Net;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Crypt.Exceptions;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using System.IO;
using LorvaRex.RSync.TransferRates;
using JalraNia.HighLevelLogic.GUI;
using Utils;
using System.Threading;

namespace LorvaRex.TransferTasks
{
	public abstract class RsyncTransferTask : AbstractTransferTask, IDisposable
	{
		/// <summary>
		/// Guards status, isPaused, progress and currentAction, and is also the monitor that
		/// WaitWhilePaused waits on and Resume and ChangeStatus pulse.
		/// </summary>
		readonly object classLock = new object();
		private readonly IInternetConnectionChronServant connectionServant;
		private bool isPaused;
		private float progress;
		private float currentSpeed;
		private ThreadSafeEventWrapper<TransferTaskDisposedEventArgs> disposedEvent = new ThreadSafeEventWrapper<TransferTaskDisposedEventArgs>();
		private ThreadSafeEventWrapper<SynchronizationLockAcquiredEventArgs> lockAcquiredEvent = new ThreadSafeEventWrapper<SynchronizationLockAcquiredEventArgs>();
		private ThreadSafeEventWrapper<ConnectionFailedEventArgs> connectionFailedEvent = new ThreadSafeEventWrapper<ConnectionFailedEventArgs>();
		private IRemoteAction currentAction;
		private IRemoteActionSession session;
		private TransferStatus status;
		private ITransferRate transferRate;
		private ISynchronizationDatabaseHandlesManager synchHandlesManager;
		private Exception lastException;

		/// <summary>
		/// Every task starts as Waiting with zero progress and a null completion marker, and Start
		/// only goes ahead from Waiting.
		/// </summary>
		internal RsyncTransferTask(IBardLocalPath localPath, IBardVisualRemotePath remotePath, TransferAction transferAction,
			IInternetConnectionChronServant connectionServant, ISynchronizationDatabaseHandlesManager handlesManager,
			IUploadTasksStatistics uploadStatistics, ILoggedUserContext userContext, int priority, GuiProviderContext guiContext,
			ITransferRate transferRate) : base(remotePath, localPath, transferAction, priority, DateTime.Now, uploadStatistics, userContext, guiContext)
		{
			LastException = null;
			CompletionDate = TransferTaskContants.NullCompletionDate;
			progress = 0.0F;
			currentSpeed = 0.0F;
			status = TransferStatus.Waiting;
			ExtendedState = ExtendedTTStates.Waiting;
			this.connectionServant = connectionServant;
			SetSynchHandlesManager(handlesManager);
			this.transferRate = transferRate;
		}

		protected ISynchronizationDatabaseHandlesManager SynchHandlesManager
		{
			get
			{
				return synchHandlesManager;
			}
		}

		private void SetSynchHandlesManager(ISynchronizationDatabaseHandlesManager manager)
		{
			synchHandlesManager = manager;
		}

		protected IRemoteAction CurrentlyProcessedRSyncAction
		{
			get
			{
				lock (classLock)
				{
					return currentAction;
				}
			}
			set
			{
				lock (classLock)
				{
					currentAction = value;
				}
			}
		}

		public Exception LastException
		{
			get
			{
				return lastException;
			}
			protected set
			{
				lastException = value;
			}
		}


		public override float Progress
		{
			get
			{
				lock (classLock)
				{
					return progress;
				}
			}
		}


		public override float Bitrate
		{
			get
			{
				lock (classLock)
				{
					return transferRate.KilobytesPerSecond;
				}
			}
		}

		public override DateTime CompletionDate
		{
			get
			{
				lock (classLock)
				{
					return base.CompletionDate;
				}
			}
		}

		/// <summary>
		/// Paused is never stored in status; it comes from isPaused. An InProgress task that is
		/// paused reports Paused, but a Completed task keeps reporting Completed.
		/// </summary>
		public override TransferStatus Status
		{
			get
			{
				lock (classLock)
				{
					if (!isPaused)
						return status;
					else if (status != TransferStatus.Completed)
						return TransferStatus.Paused;
					else
						return status;
				}
			}
		}

		public override			void 
								Start(IRemoteActionSession transferSession)
                                {
                                    // The session is stored before the cancel check so that the
                                    // Stop just below can reach it, because ChangeStatus calls the
                                    // session action only when session is non-null.
                                    session = transferSession;
                                    if(UserCancelled)
                                    {
                                        Stop();
                                        return;
                                    }
                                    // Returns quietly when the task was already stopped or
                                    // hibernated before Start ran; any other state besides Waiting
                                    // throws.
                                    if(!TrySetInProgress())
                                    {
                                        return;
                                    }

			bool cancelled = false;
			try
			{
		  // The using releases the subclass's lock after the retry loop finishes, even when it
		  // throws; a null lock ends the task as Stopped without any transfer.
		  using(IDisposable vsLock = AcquireVirtualFilesystemLock())
			{
				if (vsLock == null)
				{
					OnCompletedAbnormally();
					return;
				}
				OnSynchronizationLockAcquired(new SynchronizationLockAcquiredEventArgs());
				try
				{
					PerformTransferWithRetries();
				}
				catch(TransferCancelledException)
				{
					// Cancellation is not rethrown; the session is broken only after the lock has
					// been released.
					cancelled = true;
				}
			}
			}
			catch
			{
				// Any other failure breaks the session before the exception goes on to the caller.
				BreakSession();
				throw;
			}
			if (cancelled)
			{
				BreakSession();
			}
                                }


		public override void Pause()
		{
			// Pausing only suspends the session and makes the retry loop wait before its next
			// attempt; status keeps its stored value, and Status reports Paused from isPaused.
			lock (classLock)
			{
				if (session != null) session.Pause();
				isPaused = true;
			}
			OnUpdated();
		}

		public override void Resume()
		{
			lock (classLock)
			{
				isPaused = false;
				// Wakes a retry loop blocked in WaitWhilePaused.
				Monitor.PulseAll(classLock);
			}
			OnUpdated();
		}

		public override void Stop()
		{
			// The lambda ignores its status argument.
			ChangeStatus(TransferStatus.Stopped, x => session.Stop());
		}

		public override void Hibernate()
		{
			ChangeStatus(TransferStatus.Hibernated, x => session.Pause());
		}

		/// <summary>
		/// Retries TrySingleTransfer. A success leaves wasSuccess false and contentError null, so
		/// the loop ends and returns. An encryption failure gets exactly one retry: the first
		/// failure sets the counter to 1, the next pass decrements it to 0, and a second encryption
		/// failure leaves it at 0, which ends the loop and throws. A connection failure resets the
		/// counter, so retries go on for as long as WaitForConnectionIfNecessary returns true. Any
		/// other exception leaves at once.
		/// </summary>
		private void PerformTransferWithRetries()
		{
			bool shouldLogConnectionError = true;
			bool wasSuccess;
			int transferRetryAttemptCounter = int.MaxValue;

			Exception contentError = null;
			do
			{
				transferRetryAttemptCounter--;
				wasSuccess = false;
				try
				{
					WaitWhilePaused();
					// A cancellation seen between attempts stops the task and returns without an
					// error.
					if (UserCancelled)
					{
						Stop();
						return;
					}

					// Each attempt gets a fresh TestHandle, which the finally block stops.
					TestHandle = new TransferTestHandle(TestWriter);
					TrialNumber++;
					TrySingleTransfer();
					contentError = null;
				}
				catch (Exception ex)
				{
					if (IsEncryptionProblem(ex))
					{
						wasSuccess = true;
						if (!IsEncryptionProblem(contentError))
						{
							transferRetryAttemptCounter = 1;
						}
					}
					else if (IsConnectionProblem(ex, true))
					{
						// When this returns false the loop ends and the connection exception is
						// rethrown below.
						wasSuccess = WaitForConnectionIfNecessary(ex, ref shouldLogConnectionError);
						transferRetryAttemptCounter = int.MaxValue;
					}
					else throw;

					//We don't want to be smart and take last "different" exception, for instance,
					//since eventually we want more precise comparison algorithm, but for now this is better
					//then what was implemented before.
					contentError = ex;
				}
				finally
				{
					TestHandle.Stop();
				}
			} while (wasSuccess && transferRetryAttemptCounter > 0);

			if (contentError != null)
			{
				throw contentError;
			}
		}


		private void ChangeStatus(TransferStatus newStatus, Action<TransferStatus> sessionAction)
		{
			lock (classLock)
			{
				// Completed, Stopped and Hibernated are final, so later Stop or Hibernate calls
				// are ignored. Status takes classLock again, which Monitor allows because it is
				// reentrant.
				if (Status == TransferStatus.Completed ||
					Status == TransferStatus.Stopped ||
					Status == TransferStatus.Hibernated)
					return;

				// Read through Status, so this can be Paused.
				TransferStatus previousStatus = Status;
				status = newStatus;
				if (session != null) sessionAction(previousStatus);
				// Clearing isPaused and pulsing releases a paused retry loop so it can see the new
				// status and end.
				isPaused = false;
				Monitor.PulseAll(classLock);
			}
			OnUpdated();
		}

		/// <summary>
		/// Checks if the current state is valid for starting 
		/// </summary>
		/// <returns>True if the state was valid and was properly changed</returns>
		private bool TrySetInProgress()
		{
			lock (classLock)
			{
				// A task stopped or hibernated before Start returns false; InProgress, Completed
				// and the other states throw.
				if (status != TransferStatus.Waiting)
				{
					if (status != TransferStatus.Stopped && status != TransferStatus.Hibernated)
						throw new NotAllowedInCurrentTaskStateException();
					else
						return false;
				}
				status = TransferStatus.InProgress;

			}
			OnUpdated();
			return true;
		}

		private void WaitWhilePaused()
		{
			lock (classLock)
			{
				// A loop rather than a single wait, because PulseAll also fires on status changes
				// and a woken thread must recheck isPaused.
				while(isPaused) 
				{
					Monitor.Wait(classLock);
				}
			}
		}


		protected virtual bool WaitForConnectionIfNecessary(Exception connectionException,
			ref bool shouldLogConnectionError)
		{
			// shouldLogConnectionError is shared by reference across retry passes, so only the
			// first connection error of a run is logged.
			if (shouldLogConnectionError)
			{
				Logger.WriteException(_userContext, connectionException);
			}

			shouldLogConnectionError = false;
			
			try
			{
				// Returns true to retry and false to end the loop. A paused task returns true
				// without waiting for the network, so the next pass blocks in WaitWhilePaused
				// instead.
				if (Status == TransferStatus.Stopped || Status == TransferStatus.Hibernated)
					return false;
				if (Status == TransferStatus.Paused)
					return true;
				if (connectionServant == null)
					return false;
				connectionServant.WaitUntilConnectionIsAlive();
				if (Status == TransferStatus.Stopped)
					return false;
			}
			catch (InvalidOperationException)
			{
				// An InvalidOperationException from the connection servant ends the retries.
				return false;
			}
			return true;
		}

		protected bool IsEncryptionProblem(Exception ex)
		{
			// A null exception gives false, which matters because contentError is null before the
			// first failure.
			if (ex is EncryptionFailedException) return true;
			return false;
		}

		protected bool IsConnectionProblem(Exception ex, bool raiseEvent)
		{
			// Direct connection and socket errors count without raising ConnectionFailed; only the
			// CannotRetrieveFolderDataException case below raises it.
			if (ex is ConnectionLostException) return true;
			if (ex is ConnectionOpeningException) return true;
			if (ex is SocketException) return true;

			if (ex is CannotRetrieveFolderDataException)
			{
				if (ex.InnerException is WebException || ex.InnerException is IOException || 
					ex.InnerException is SocketException || ex.InnerException is ConnectionLostException)
				{
					if (raiseEvent)
					{
						OnConnectionFailed(new ConnectionFailedEventArgs());
					}
					return true;
				}
				else return false;
			}

			// A lost connection also comes wrapped: AggregateException(IOException(SocketException)) on a write, or the
			// package reader's IOException("Bad stream state") over the stream's IOException on a read.
			if ((ex is AggregateException || ex is IOException) && ex.InnerException != null)
				return ex.InnerException is IOException || IsConnectionProblem(ex.InnerException, raiseEvent);
			return false;
		}

		/// <summary>
		/// Needs session and currentAction to be set. Handlers stay attached only for this action,
		/// and the finally block disposes the action and clears it, so
		/// CurrentlyProcessedRSyncAction reads null afterwards, even after a failure.
		/// </summary>
		protected void PerformRSyncAction()
		{
			currentAction.ProgressChanged += OnActionProgressChanged;
			session.ActionStateChanged += OnSessionActionStateChanged;
			try
			{
				session.PerformAction(currentAction);
			}
			finally
			{
				currentAction.ProgressChanged -= OnActionProgressChanged;
				session.ActionStateChanged -= OnSessionActionStateChanged;
				currentAction.Dispose();
				lock (classLock)
				{
					currentAction = null;
				}
			}
		}

		private void OnSessionActionStateChanged(object sender, EventArgs e)
		{
			// Other session states leave ExtendedState unchanged.
			switch (session.ActionState)
			{
				case RemoteActionSessionState.EvaluatingStreamSize:
                                    ExtendedState = ExtendedTTStates.EvaluatingStreamSize;
                                    break;
                                case RemoteActionSessionState.Connecting:
                                    ExtendedState = ExtendedTTStates.Connecting;
                                    break;
				case RemoteActionSessionState.SendingStream:
                                    ExtendedState = ExtendedTTStates.Transfering;
                                    break;
			}
		}

		private void BreakSession()
		{
			lock (classLock)
			{
				if (session != null) session.Break();
			}
		}

		public void Dispose()
		{
			// Only raises Disposed; nothing is released here.
			OnDisposed();
		}

		private void OnActionProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			bool shouldUpdate = false;
			lock (classLock)
			{
				// Late progress reports cannot overwrite the 100 set on completion, and a stopped
				// task keeps its last progress value.
				if (Status == TransferStatus.Completed)
					return;

				if (Status != TransferStatus.Stopped)
				{
					// Rounded to a whole percent, so 42.6 is stored as 43.
					progress = (float)Math.Round(e.CurrentProgress, 0);
					shouldUpdate = true;
				}
			}
			if (shouldUpdate)
			{
				OnUpdated();
			}
		}

		protected void OnDisposed()
		{
			disposedEvent.Raise(this, new TransferTaskDisposedEventArgs(this));
		}

		protected virtual void OnCompletedSuccessfully()
		{
			lock (classLock)
			{
				// A completion that arrives after Stop or Hibernate is ignored, so the user's
				// choice wins.
				if (Status == TransferStatus.Completed || Status == TransferStatus.Stopped || Status == TransferStatus.Hibernated) 
					return;

				CompletionDate = DateTime.Now;
				progress = 100;
				status = TransferStatus.Completed;
				ExtendedState = ExtendedTTStates.Completed;
				currentSpeed = 0;
			}
			OnUpdated();
		}

		protected virtual void OnCompletedAbnormally()
		{
			lock (classLock)
			{
				// A failed run ends as Stopped unless the task has already reached a final state.
				if (Status == TransferStatus.Completed || Status == TransferStatus.Stopped || Status == TransferStatus.Hibernated) 
					return;
				status = TransferStatus.Stopped;
				ExtendedState = ExtendedTTStates.Stopped;
				currentSpeed = 0;
			}
			OnUpdated();
		}

		protected virtual void OnOmitted()
		{
			lock (classLock)
			{
				// Unlike the completion handlers, this does not check for a final state and
				// overwrites even Completed.
				status = TransferStatus.Hibernated;
				ExtendedState = ExtendedTTStates.Stopped;
			}
			OnUpdated();
		}

		
		public event EventHandler<TransferTaskDisposedEventArgs> Disposed
		{
			add { disposedEvent.AddHandler(value); }
			remove { disposedEvent.RemoveHandler(value); }
		}

		public event EventHandler<SynchronizationLockAcquiredEventArgs> SynchronizationLockAcquired
		{
			add { lockAcquiredEvent.AddHandler(value); }
			remove { lockAcquiredEvent.RemoveHandler(value); }
		}

		protected virtual void OnSynchronizationLockAcquired(SynchronizationLockAcquiredEventArgs e)
		{
			lockAcquiredEvent.Raise(this, e);
		}

		/// <summary>
		/// One attempt. The type of any exception it throws decides whether
		/// PerformTransferWithRetries retries.
		/// </summary>
		protected abstract void TrySingleTransfer();

		protected abstract bool UserCancelled { get; }

		/// <summary>
		/// Returning null makes Start end the task as Stopped without transferring.
		/// </summary>
		protected abstract IDisposable AcquireVirtualFilesystemLock();


		public override event EventHandler<ConnectionFailedEventArgs> ConnectionFailed
		{
			add { connectionFailedEvent.AddHandler(value); }
			remove { connectionFailedEvent.RemoveHandler(value); }
		}

		protected virtual void OnConnectionFailed(ConnectionFailedEventArgs e)
		{
			connectionFailedEvent.Raise(this, e);
		}

	}
}
