/*
 * Runs one background thread that takes RefreshOperations from a RefreshQueue and runs them. After
 * each run, the thread removes the operation's entry from a handler map shared with other code.
 * The monitor on mTasks guards the queue and the wake-up signals, and mSynchObject guards
 * mCurrentTask. Other threads use these locks to look up, take or remove queued operations, or
 * freeze the loader with EnterLocks/ExitLocks. Call Start once; Stop tells the loop to exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

/// <summary>
/// Handler for single thread.
/// </summary>
sealed class ElementLoader
{
	private readonly String mProcessedTaskIsNotMarchTaskToCheckForErrorMessage
		= "Processed task is not match task to check for error.";
	private readonly String mOnlyAfterBeggingTaskProcessingCanBeUsed
		= "Functions should be used only after beginning task processing";
	private readonly String mThreadIsAlreadyStartedEx = "Thread already started";
	private readonly object mSynchObject = new object();
	private readonly RefreshQueue mTasks;
	private readonly Thread mThread;
	private readonly CacheManager mProvider;
	private RefreshOperation mCurrentTask;
	private bool mStop;
	/// <summary>
	/// The map is keyed by the last id of an operation's path and is locked on its own monitor.
	/// </summary>
	private readonly IDictionary<ulong, ElementLoader> mHandlersMap;

	public ElementLoader(CacheManager aProvider, IDictionary<ulong, ElementLoader> aHandlersMap)
	{
		if (aHandlersMap == null)
		{
			throw new ArgumentNullException(Locale.FSModel_TaskHandler_ArgumentNullExceptionHandlerMap);
		}
		mProvider = aProvider;
		mHandlersMap = aHandlersMap;
		mTasks = new RefreshQueue();
		mThread = new Thread(new ThreadStart(() =>
																							{
																								while (true)
																								{
																									lock (mTasks)
																									{
																										// Waits only while the queue is empty and the loader
																										// is not stopped; Enqueue and GetByPath wake it.
																										// Once mStop is set the loop exits, even if
																										// operations are still queued.
																										if (mTasks.IsEmpty() && !mStop)
																										{
																											Monitor.Wait(mTasks);
																										}
																										if (mStop)
																										{
																											break;
																										}
																										lock (mSynchObject)
																										{
																											// mCurrentTask is set under mSynchObject, so a
																											// lookup that holds both locks finds the operation
																											// either queued or current, never in between.
																											this.mCurrentTask = mTasks.Dequeue();
																										}
																									}
																									if (mCurrentTask != null)
																									{
																										// Runs outside the mTasks lock, so other threads can
																										// keep enqueueing while the operation works.
																										mCurrentTask.Run();
																										lock (mHandlersMap)
																										{
																											mHandlersMap.Remove(mCurrentTask.GetPath().Last);
																										}
																										lock (mSynchObject)
																										{
																											mCurrentTask = null;
																										}
																									}
																								}
																							}));
		mThread.Name = String.Format(Locale.FSModel_TaskHandler_ThreadNameFormat, aProvider.GetRank().ToString());
		mThread.IsBackground = true;
		// A background thread does not keep the process alive.
		mThread.Priority = aProvider.GetPriority();
	}

	internal CacheManager GetOwner()
	{
		return mProvider;
	}

	/// <summary>
	/// Looks in the queue by the last id of the path, then at the current task. Throws
	/// ArgumentException if neither matches.
	/// </summary>
	public RefreshOperation GetById(ulong aTaskDescriptor)
	{
		RefreshOperation result = null;
		lock (mTasks)
		{
			lock (mSynchObject)
			{
				result = mTasks.FindByLastId(aTaskDescriptor);
				if (result == null)
				{
					if (this.mCurrentTask != null && this.mCurrentTask.GetPath().Last == aTaskDescriptor)
					{
						result = this.mCurrentTask;
					}
					else
					{
						throw new ArgumentException(mProcessedTaskIsNotMarchTaskToCheckForErrorMessage);
					}
				}
			}
		}
		return result;
	}

	public RefreshOperation GetByPath(InternalPath aTaskDescriptor)
	{
		RefreshOperation result = null;
		lock (mTasks)
		{
			// Removes the matching queued operation from the queue and hands it to the caller.
			// Throws if there is none.
			result = mTasks.TakeByPath(aTaskDescriptor);
			if (result == null)
			{
				throw new Exception(Locale.FSModel_TaskHandler_PushTaskException);
			}
			Monitor.Pulse(mTasks);
		}
		return result;
	}

	public void Enqueue(RefreshOperation aTaskHandler)
	{
		lock (mTasks)
		{
			mTasks.Add(aTaskHandler);
			Monitor.Pulse(mTasks);
		}
	}

	public IEnumerable<RefreshOperation> GetChildrenOf(ulong aTaskId)
	{
		IEnumerable<RefreshOperation> result = null;
		lock (mTasks)
		{
			// Removes every queued operation matching aTaskId from the queue and returns them.
			result = mTasks.RemoveWithId(aTaskId);
		}
		return result;
	}

	/// <summary>
	/// Locks are taken in the order queue, current-task field, then the current task's own sync
	/// root. Holding mSynchObject stops the loop from clearing mCurrentTask, so ExitLocks sees the
	/// same task. Both calls must be made on the same thread.
	/// </summary>
	public void EnterLocks()
	{
		Monitor.Enter(this.mTasks);
		Monitor.Enter(mSynchObject);
		if (this.mCurrentTask != null)
			Monitor.Enter(mCurrentTask.GetSyncRoot());
	}

	public void ExitLocks()
	{
		if (this.mCurrentTask != null)
			Monitor.Exit(this.mCurrentTask.GetSyncRoot());
		Monitor.Exit(mSynchObject);
		Monitor.Exit(mTasks);
	}

	public void Stop()
	{
		lock (this.mTasks)
		{
			// An operation already running finishes first; the thread exits at its next check.
			this.mStop = true;
			Monitor.PulseAll(this.mTasks);
		}
	}

	public void Start()
	{
		lock (mTasks)
		{
			// Throws if Stop has already been called.
			if (mStop)
			{
				throw new InvalidOperationException(mThreadIsAlreadyStartedEx);
			}
		}
		mThread.Start();
	}
}
