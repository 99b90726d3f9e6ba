/*
 * Watches tracked method calls from a background thread and writes log entries for calls that run
 * too long. A caller brackets a call with SignalMethodStart and SignalMethodEnd. These add and
 * remove a timing record keyed by a new Guid in a dictionary guarded by its own lock. The worker
 * wakes every three seconds, or sooner when Stop pulses it, and logs a call's stack frame once the
 * call passes the 20-second deadlock timeout. It lists possible deadlocks when, in the same pass,
 * a call newly crossed that limit and more than two already had.
 */
using System;
using System.Threading;
using System.Diagnostics;


using System.Collections.Generic;

namespace ElriDor.GuiCommunication
{
	class DeadlockDetector
	{
		readonly Thread _worker;

		readonly TimeSpan _deadlockTimeout = TimeSpan.FromSeconds(20);
		readonly TimeSpan _methodTimeout = TimeSpan.FromSeconds(3);

		readonly Dictionary<Guid, MethodExecutionInfo> _list = 
			new Dictionary<Guid, MethodExecutionInfo>();

		public DeadlockDetector()
		{
			Stopped = false;
			_worker = new Thread(WorkerMethod);
			_worker.Start();
		}

		bool Stopped { get; set; }

		readonly object _waitLock = new object();

		void WorkerMethod()
		{
			Thread.CurrentThread.Name = "DeadlockDetector";
			while(!Stopped)
			{
				lock(_waitLock)
				{
					// Waits at most _methodTimeout, so a scan runs about every three seconds. Stop
					// pulses this lock to end the wait early, and Stopped is checked again under
					// the lock before scanning.
					Monitor.Wait(_waitLock, _methodTimeout);
					if(Stopped)
					{
						break;
					}
				}

				var possibleDeadlocks = new List<MethodExecutionInfo>();
				bool somebodyExceededDeadlockTimeout = false;
				lock (_list)
				{
					var currTime = DateTime.Now;
					foreach (var element in _list)
					{
						var executionInfo = element.Value;
						var executionTime = currTime - executionInfo.StartTime;
						if (executionTime > _deadlockTimeout)
						{
							if(!executionInfo.DeadlockTimeoutExceeded)
							{
								Utils.Logger.WriteText("deadlock timeout ({0})", executionTime);
								Utils.Logger.WriteText(executionInfo.MyStackFrame.ToString());
								executionInfo.DeadlockTimeoutExceeded = true;
								somebodyExceededDeadlockTimeout = true;
								// A newly flagged call is logged on its own in this pass and
								// counts toward possible deadlocks only from the next pass on.
								continue;
							}
							else
							{
								possibleDeadlocks.Add(executionInfo);
							}
						}

						if((executionTime > _methodTimeout) && (!executionInfo.MethodTimeoutExceeded))
						{
							executionInfo.MethodTimeoutExceeded = true;
						}
					}
					
				}
				if(somebodyExceededDeadlockTimeout && possibleDeadlocks.Count > 2)
				{
					Utils.Logger.WriteText("Possible deadlocks:");
					foreach (var executionInfo in possibleDeadlocks)
					{
						Utils.Logger.WriteText(executionInfo.MyStackFrame.ToString());
					}
				}
			}
		}

		public Guid SignalMethodStart()
		{
			var aGuid = Guid.NewGuid();
			lock(_list)
			{
				var executionInfo = new MethodExecutionInfo();
				_list.Add(aGuid, executionInfo);
				executionInfo.StartTime = DateTime.Now;
			}
			return aGuid;
		}

		public void SignalMethodEnd(Guid methodGuid)
		{
			var currTime = DateTime.Now;
			MethodExecutionInfo executionInfo;
			lock(_list)
			{
				// The indexer throws KeyNotFoundException for a Guid that SignalMethodStart never
				// issued or that was already ended, so each Guid must be ended exactly once.
				executionInfo = _list[methodGuid];
				_list.Remove(methodGuid);
			}
			if( (currTime - executionInfo.StartTime) > _methodTimeout)
			{
				Utils.Logger.WriteText("MethodTooLong");
                                Utils.Logger.WriteText(executionInfo.MyStackFrame.ToString());
			}
		}

		public void Stop()
		{
			Stopped = true;
			Pulse();
		}


		void Pulse()
		{
			lock(_waitLock)
			{
				Monitor.PulseAll(_waitLock);
			}
		}
	}

	public class MethodExecutionInfo
	{
		public MethodExecutionInfo()
		{
			DeadlockTimeoutExceeded = false;
			MethodTimeoutExceeded = false;
			// StackFrame(3) skips three frames above this constructor. With SignalMethodStart as
			// frame 1, it records the caller of whatever called SignalMethodStart.
			MyStackFrame = new StackFrame(3);
		}

		public StackFrame MyStackFrame
		{
			get; private set;
		}

		public bool DeadlockTimeoutExceeded { get; set; }

		public bool MethodTimeoutExceeded { get; set; }

		public DateTime StartTime { get; set; }
	}
}
