/*
 * Event data that carries the id of the item whose version control was turned off; the id is set
 * in the constructor and can only be read after that.
 */
namespace JalraNia.RemoteCommunication.Actions.VersionControl
{
	public class VersionControlTurnedOffSuccessfullyEventArgs : System.EventArgs
	{
		private long _itemId;

		public VersionControlTurnedOffSuccessfullyEventArgs(long itemId)
		{
			this._itemId = itemId;
		}

		public long ItemId => _itemId;
	}
}
