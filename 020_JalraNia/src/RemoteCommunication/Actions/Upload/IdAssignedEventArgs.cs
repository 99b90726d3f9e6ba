/*
 * Immutable event arguments carrying one long id, set by the constructor and exposed through the
 * read-only Id property.
 */
namespace JalraNia.RemoteCommunication.Actions.Upload
{
    using System;

    public class IdAssignedEventArgs : EventArgs
    {
        private long id;

        public IdAssignedEventArgs(long id)
        {
            this.id = id;
        }

        public long Id
        {
            get
            {
                return this.id;
            }
        }
    }
}
