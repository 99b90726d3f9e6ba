using System;
using System.Threading;
using Amib.Threading;

namespace Utils.Threading
{
	/// <summary>
	/// Wrapper for native ResultObject
	/// </summary>
	public class IWorkItemResult
	{
		private Amib.Threading.IWorkItemResult  nativeObject;

		internal IWorkItemResult(Amib.Threading.IWorkItemResult obj)
		{
			this.nativeObject = obj;
		}

		/// <summary>
		/// Returns the untyped SmartThreadPool interface, not this wrapper type.
		/// </summary>
		public Amib.Threading.IWorkItemResult GetWorkItemResult()
		{
			return nativeObject.GetWorkItemResult();
		}

		public Amib.Threading.IWorkItemResult<TResult> GetWorkItemResultT<TResult>()
		{
			return nativeObject.GetWorkItemResultT<TResult>();
		}

		/// <summary>
		/// With no timeout, this blocks until the work item finishes.
		/// </summary>
		public object GetResult()
		{
			return nativeObject.GetResult();
		}
		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="millisecondsTimeout">Time out in milliseconds</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(int millisecondsTimeout, bool exitContext)
		{
			return nativeObject.GetResult(millisecondsTimeout, exitContext);
		}

		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="timeout">Time out as TimeSpan</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(TimeSpan timeout, bool exitContext)
		{
			return nativeObject.GetResult(timeout, exitContext);
		}

		/// <summary>
		/// The wait also ends if cancelWaitHandle is signalled before the timeout.
		/// </summary>
		public object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle)
		{
			return nativeObject.GetResult(millisecondsTimeout, exitContext, cancelWaitHandle);
		}

		public object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle)
		{
			return nativeObject.GetResult(timeout, exitContext, cancelWaitHandle);
		}

		/// <summary>
		/// Return the result, same as IResult.Result.
		/// Waits for infinite
		/// </summary>
		/// <param name="e">Exception returned from the executing function if it exists.
		/// Null if doesn't exist</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(out Exception e)
		{
			return nativeObject.GetResult(out e);
		}

		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="millisecondsTimeout">Time out in milliseconds</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <param name="e">Exception returned from the executing function if it exists.
		/// Null if doesn't exist</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(int millisecondsTimeout, bool exitContext, out Exception e)
		{
			return nativeObject.GetResult(millisecondsTimeout, exitContext, out e);
		}

		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="timeout">Time out as TimeSpan</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <param name="e">Exception returned from the executing function if it exists.
		/// Null if doesn't exist</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(TimeSpan timeout, bool exitContext, out Exception e)
		{
			return nativeObject.GetResult(timeout, exitContext, out e);
		}

		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="millisecondsTimeout">Time out in milliseconds</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <param name="e">Exception returned from the executing function if it exists.
		/// Null if doesn't exist</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e)
		{
			return nativeObject.GetResult(millisecondsTimeout, exitContext, cancelWaitHandle, out e);
		}

		/// <summary>
		/// Return the result, same as IResult.Result
		/// </summary>
		/// <param name="timeout">Time out as TimeSpan</param>
		/// <param name="exitContext">Same as in WaitHandle.WaitOne()</param>
		/// <param name="e">Exception returned from the executing function if it exists.
		/// Null if doesn't exist</param>
		/// <returns>Asynchronous result</returns>
		public object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e)
		{
			return nativeObject.GetResult(timeout, exitContext, cancelWaitHandle, out e);
		}

		/// <summary>
		/// Cancel the asynchronous computation
		/// </summary>
		/// <returns>Returns true if the work item was not completed, otherwise false.</returns>
		public bool Cancel()
		{
			return nativeObject.Cancel();
		}

		/// <summary>
		/// Cancel the asynchronous computation
		/// </summary>
		/// <param name="abortExecution">When true abort the working thread.</param>
		/// <returns>Returns true if the work item was not completed, otherwise false.</returns>
		public bool Cancel(bool abortExecution)
		{
			return nativeObject.Cancel(abortExecution);
		}

		public bool IsCompleted
		{
			get { return nativeObject.IsCompleted; }
		}

		public bool IsCanceled
		{
			get { return nativeObject.IsCanceled; }
		}

		public object State
		{
			get { return nativeObject.State; }
		}

		public WorkItemPriority WorkItemPriority
		{
			get { return nativeObject.WorkItemPriority; }
		}

		public object Result
		{
			get { return nativeObject.Result; }
		}

		/// <summary>
		/// Holds the exception the work item threw; this is not a thrown error.
		/// </summary>
		public object Exception
		{
			get { return nativeObject.Exception; }
		}
	}
}
