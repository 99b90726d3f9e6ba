/*
 * Immutable event arguments pairing a file id with a Sid string, both fixed by the constructor;
 * SynchronizationRootRemovedEventArgs has the same shape.
 */
namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    using System;

    public class SynchronizationRootAddedEventArgs : EventArgs
    {
        private long fileId;
        private string sid;

        public SynchronizationRootAddedEventArgs(long fileId, string sid)
        {
            this.fileId = fileId;
            this.sid = sid;
        }

        public long FileId
        { 
            get
            {
                return this.fileId;
            } 
        }

        public string Sid 
        { 
            get
            {
                return this.sid; 
            }  
        }
    }
}
