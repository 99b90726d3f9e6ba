/*
 * Event data holding the updated transfer task; the constructor rejects a null task.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	[Serializable]
	public class TransferTaskUpdatedEventArgs : EventArgs
	{
		private ITransferTask _task;

		public ITransferTask Task
		{
			get
			{
				return this._task;
			}
		}

		public TransferTaskUpdatedEventArgs(ITransferTask task)
		{
			if (task == null)
			{
				// On a null task, a localized notice is written to standard output first, and only
				// then is ArgumentNullException thrown.
				Console.WriteLine(Language.Static.getstr("e_s_TTM.TaskUpdated"));
				throw new ArgumentNullException(Language.Static.getstr("e_s_TTM.TransferArgumentNull"));
			}
			this._task = task;
		}
	}
}
