/*
 * Event data listing the transfer tasks that were added; a null sequence throws
 * ArgumentNullException, while an empty one is accepted.
 */
using System;
using System.Collections.Generic;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	[Serializable]
	public class TransferTasksAddedEventArgs : EventArgs
	{
		private IEnumerable<ITransferTask> _tasks;

		public IEnumerable<ITransferTask> Tasks
		{
			get
			{
				return this._tasks;
			}
		}

		public TransferTasksAddedEventArgs(IEnumerable<ITransferTask> tasks)
		{
			if (tasks == null)
			{
				throw new ArgumentNullException(Language.Static.getstr("e_s_TTM.enumerableCannotBeNull"));
			}
			// The sequence is kept as passed, not copied, so a lazy source runs again each time a
			// handler enumerates Tasks.
			this._tasks = tasks;
		}
	}
}
