/*
 * Wraps one transfer session for the view layer. FetchSessionParams copies the session's
 * statistics and a TaskInfoCache snapshot of its current task, then raises SessionParamsChanged.
 * When closing on idle is enabled, it also checks the session's Idle flag and closes the service.
 * Close only raises SessionClosed, which StatusService uses to drop the service from its list.
 * Pause/resume and stop run through a LongOperationWorker, whose start and end events are exposed
 * directly.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using RalvoRix;
using JalraNia.RemoteCommunication.RSync;
using IBardHighLevel.UserActionsFacadeHelpers;
using Utils;

namespace selriFen.WPF_Model.Services
{
	public class TransferSessionService
	{
		private readonly LongOperationWorker _longOperationWorker;
		private readonly object _pauseResumeLock = new object();

		public ITransferSession UnderlyingSesssion { get; set;}
		public TransferSessionStatistics SessionStatistics{ get; set;}
		public ITransferTask CurrentTaskInfo { get; set; }

		private readonly ThreadSafeEventWrapper<EventArgs> _safeSessionParamsChangedEvent = new ThreadSafeEventWrapper<EventArgs>();
		private readonly ThreadSafeEventWrapper<EventArgs> _safeSessionClosedEvent = new ThreadSafeEventWrapper<EventArgs>();

		public TransferSessionService()
		{
			CloseIfIdle = false;
			Closed = false;
			// The worker receives the same lock object that IsPaused takes, so reads of the paused
			// flag share that lock with the worker.
			_longOperationWorker = new LongOperationWorker(_pauseResumeLock);
		}

		public void Open()
		{
			// When CloseWhenIdle(true) was called, an already idle session is closed at once;
			// UnderlyingSesssion must be assigned before then because its Idle flag is read.
			if (CloseIfIdle)
			{
				CloseIfSessionIdle();
			}
		}

		public void Close()
		{
			OnSessionClosed();
		}

		public void CloseIfSessionIdle()
		{
			if (UnderlyingSesssion.Idle)
			{
				// Only this path sets Closed to true; calling Close directly raises SessionClosed
				// but leaves Closed false.
				Closed = true;
				Close();
			}
		}

		public bool LongOperationInProgress
		{
			get
			{
				return _longOperationWorker.LongOperationInProgress;
			}
		}

		public bool IsPaused
		{
			get
			{
				lock (_pauseResumeLock)
				{
					return UnderlyingSesssion.IsPaused;
				}
			}
		}

		private bool CloseIfIdle { get; set; }

		public void CloseWhenIdle(bool val)
		{
			CloseIfIdle = val;
		}

		public bool Closed { get; private set; }

		/// <summary>
		/// Pauses a running session or resumes a paused one on a worker thread.
		/// </summary>
		public void PauseOrResumeAsLongTask()
		{
			_longOperationWorker.DoLongOperation(() =>
			{
				// The choice between Resume and Pause is made when the worker runs, from the
				// session's state at that moment, not at call time.
				if (UnderlyingSesssion.IsPaused)
					UnderlyingSesssion.Resume();
				else
					UnderlyingSesssion.Pause();
			});
		}

		public void StopAsLongTask()
		{
			_longOperationWorker.DoLongOperation(() => UnderlyingSesssion.Stop());
		}


		public event EventHandler<EventArgs> SessionParamsChanged
		{
			add { _safeSessionParamsChangedEvent.AddHandler(value); }
			remove { _safeSessionParamsChangedEvent.RemoveHandler(value); }
		}

		/// <summary>
		/// The args parameter is ignored; StatusService passes null from its polling timer.
		/// </summary>
		public void FetchSessionParams(object args)
		{
			((Action) (() =>
			           	{
			           		// With no session there is nothing to fetch, and no event is raised.
			           		if (UnderlyingSesssion == null)
			           			return;
			           		// no connection

			           		SessionStatistics = UnderlyingSesssion.CurrentStatistics;
			           		if (UnderlyingSesssion.CurrentTaskInfo != null)
			           		{
			           			try
			           			{
			           				// A fresh snapshot is built on every fetch; if building it
			           				// fails, the error is logged and CurrentTaskInfo is cleared,
			           				// so no stale task is kept.
			           				CurrentTaskInfo = new TaskInfoCache(UnderlyingSesssion.CurrentTaskInfo);
			           			}
			           			catch (NullReferenceException exception)
			           			{
			           				Logger.WriteText("Exception handled");
			           				Logger.WriteException(exception);
			           				CurrentTaskInfo = null;
			           			}
			           			catch(Exception exception)
			           			{
			           				Logger.WriteException(exception);
								   CurrentTaskInfo = null;
							   	}

			           		}
			           		else
			           		{
			           			// Cleared when the session has no current task, so observers see
			           			// null instead of the last task.
			           			CurrentTaskInfo = null;
			           		}
			           		_safeSessionParamsChangedEvent.Raise(this, EventArgs.Empty);

			           		// The idle check runs after observers have received the final
			           		// statistics.
			           		if (CloseIfIdle)
			           		{
			           			CloseIfSessionIdle();
			           		}
			           	}))
				.CatchEvilRemotingException();
		}


		public event EventHandler<EventArgs> LongTaskStart
		{
			// Handlers are attached straight to the worker's events, not through a thread-safe
			// wrapper.
			add { _longOperationWorker.LongTaskStart += value; }
			remove { _longOperationWorker.LongTaskStart -= value; }
		}

		public event EventHandler<OperationWorkerEventArgs> LongTaskEnd
		{
			add { _longOperationWorker.LongTaskEnded += value; }
			remove { _longOperationWorker.LongTaskEnded -= value; }
		}

		public event EventHandler<EventArgs> SessionClosed
		{
			add { _safeSessionClosedEvent.AddHandler(value); }
			remove { _safeSessionClosedEvent.RemoveHandler(value); }
		}

		private void OnSessionClosed()
		{
			_safeSessionClosedEvent.Raise(this, EventArgs.Empty);
		}
	}
}
