/*
 * Relays a transfer task's Updated notifications as a plain Updated event whose sender is the
 * wrapper and whose arguments are EventArgs.Empty.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	[Serializable]
	public class TransferTaskInfoWrapper
	{
		private ITransferTask _tt;

		public event EventHandler<EventArgs> Updated;

		public TransferTaskInfoWrapper(ITransferTask tt)
		{
			this._tt = tt;
			// A null task throws NullReferenceException here.
			this._tt.Updated += this.dtt_Updated;
		}

		public void dtt_Updated(object sender, TransferTaskUpdatedEventArgs e)
		{
			this.OnUpdated();
		}

		public void OnUpdated()
		{
			if (this.Updated != null)
			{
				this.Updated(this, EventArgs.Empty);
			}
		}
	}
}
