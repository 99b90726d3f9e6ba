/*
 * Event data for a resumed transfer task; construction fails with ArgumentNullException on a null
 * task, so handlers can read Task without a null check.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public class TransferResumedEventArgs : EventArgs
	{
		private ITransferTask _task;

		public ITransferTask Task
		{
			get
			{
				return this._task;
			}
		}

		public TransferResumedEventArgs(ITransferTask task)
		{
			if (task == null)
			{
				throw new ArgumentNullException(Language.Static.getstr("e_s_TTM.TransferArgumentNull"));
			}
			this._task = task;
		}
	}
}
