/*
 * Runs tasks on one background thread and keeps only the latest: setting NextTask replaces any
 * task not yet taken and wakes the thread, which takes and clears the slot under the lock and runs
 * the task outside it.
 */
using System;
using System.Threading;

namespace Utils.Threading
{
	public class OneTaskThread
	{
		private readonly Object _mutex = new Object();
		private readonly AutoResetEvent _sleeper = new AutoResetEvent(false);
		private bool _threadRunning;
		private Action _task;
		private Thread _thread;

		public OneTaskThread(string name)
		{
			_threadRunning = true;
			this._thread = new Thread(Proc) {Name = name, IsBackground = true};
			_thread.Start();
		}

		private void Proc()
		{
			while (_threadRunning)
			{
				// The event holds one signal, so several sets before the thread wakes collapse
				// into one run of the last task.
				_sleeper.WaitOne();

				Action task = null;

				lock (_mutex)
				{
					task = NextTask;
					_task = null;
				}

				// Running outside the lock lets a task set NextTask itself; that set signals
				// again, so the new task runs next.
				if (task != null)
					task();
			}
		}

		public Action NextTask
		{
			set
			{
				lock (_mutex)
				{
					this._task = value;
					_sleeper.Set();
				}
			}
			get
			{
				Action tmpTask;

				lock (_mutex)
					tmpTask = _task;

				return tmpTask;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				GC.SuppressFinalize(this);

			// The woken thread still runs any pending task once before the loop ends.
			_threadRunning = false;
			_sleeper.Set();
		}

		public void Dispose()
		{
			this.Dispose(true);
		}
	}
}
