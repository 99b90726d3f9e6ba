using System;
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// List of all transfer tasks excluding the current transferred one
    /// </summary>
    /// <remarks>
    /// Works very similar to <see cref="ReadOnlyCollection{T}"/>
    /// except following differences:
    /// - can throw <see cref="InvalidOperationException"/> instead of <see cref="ObjectDisposedException"/> when disposed
    /// - provides <see cref="PreserveTasks"/> functionality - to avoid exceptions
    /// when user is enumerating and new task is added to the queue.
    /// Tasks added to the queue will be available from <see cref="TasksList"/> after next
    /// call to <see cref="Dispose"/>.
    /// </remarks>
    /// <threadsafety>
    ///  - List can be disposed only from within the same thread that
    ///    is holding it. To enable disposing list from another thread
    ///    call PreserveTasks to ensure the list is not volatile in the context
    ///    of the other thread.
    ///  - List can be concurrently accessed by multiple
    ///    threads.
    ///  - <c>PreserveTasks is actually thread safe,
    ///     but semantically it makes no sense in multithreaded context anyway.</c>
    /// </threadsafety>
	public interface ITransferTasksList : IEnumerable<ITransferTask>, IDisposable
	{
		/// <summary>
		/// Modifies <see cref="TasksList"/> behavior for exceptions.
		/// All exceptions due to changes in user queue will be caught.
		/// </summary>
		void PreserveTasks();
	}
}
