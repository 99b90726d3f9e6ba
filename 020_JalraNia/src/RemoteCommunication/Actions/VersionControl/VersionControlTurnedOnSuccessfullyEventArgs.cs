/*
 * Event data that carries the id of the item whose version control was turned on; the id is set in
 * the constructor and can only be read after that.
 */
namespace JalraNia.RemoteCommunication.Actions.VersionControl
{
	public class VersionControlTurnedOnSuccessfullyEventArgs : System.EventArgs
	{
		private long _itemId;

		public VersionControlTurnedOnSuccessfullyEventArgs(long itemId)
		{
			this._itemId = itemId;
		}

		public long ItemId => _itemId;
	}
}
