/*
 * Event data carrying the hibernated transfer task; the constructor rejects a null task by
 * throwing ArgumentNullException with a localized message.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public class TransferHibernatedEventArgs : EventArgs
	{
		private ITransferTask _task;

		public ITransferTask Task
		{
			get
			{
				return this._task;
			}
		}

		public TransferHibernatedEventArgs(ITransferTask task)
		{
			if (task == null)
			{
				throw new ArgumentNullException(Language.Static.getstr("e_s_TTM.TransferArgumentNull"));
			}
			this._task = task;
		}
	}
}
