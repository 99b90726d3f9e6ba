/*
 * Immutable event arguments holding a single item id set by the constructor;
 * FileVersionRemovedSuccessfullyEventArgs derives from this class.
 */
namespace JalraNia.RemoteCommunication.Actions.Remove
{
    using System;

    public class ItemRemovedSuccessfullyEventArgs : EventArgs
    {
        private long itemId;

        public ItemRemovedSuccessfullyEventArgs(long itemId)
        {
            this.itemId = itemId;
        }

        public long ItemId
        { 
            get 
            { 
                return this.itemId; 
            } 
        }
    }
}
