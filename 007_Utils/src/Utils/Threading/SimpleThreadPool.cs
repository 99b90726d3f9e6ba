/*
 * Wraps a SmartThreadPool with one work-items group whose concurrency is 1, so queued actions run
 * one at a time on the pool's threads.
 */
using System;
using Amib.Threading;

namespace Utils.Threading
{
	public class SimpleThreadPool
	{
		public delegate void Action();

		protected SmartThreadPool _threadPool;
		private IWorkItemsGroup _workGroup;

		public SimpleThreadPool(string name, int minThreads, int maxThreads)
		{
			Init(name, minThreads, maxThreads);
		}

		void Init(string name, int miMinThreads, int miMaxThreads)
		{
			_threadPool = new SmartThreadPool(Int32.MaxValue, miMinThreads, miMaxThreads);
			_threadPool.Name = name;
			_workGroup = _threadPool.CreateWorkItemsGroup(1);
			_workGroup.Name = name;
			_threadPool.Start();
		}

		public IWorkItemResult QueueWorkItem(Action task)
		{
			// The lambda adapts this class's Action delegate to the pool, and the result comes
			// back in the local IWorkItemResult wrapper.
			return new IWorkItemResult(_workGroup.QueueWorkItem(() => task()));
		}

		public void Cancel()
		{
			// Cancel and Shutdown act on the whole pool, while WaitForIdle waits only for this
			// group.
			_threadPool.Cancel();
		}

		public void Shutdown()
		{
			_threadPool.Shutdown();
		}

		public string Name
		{
			get { return _threadPool.Name; }
		}

		internal IWorkItemsGroup GetWorkItemsGroup()
		{
			return _workGroup;
		}

		public void WaitForIdle()
		{
			_workGroup.WaitForIdle();
		}

	}
}
