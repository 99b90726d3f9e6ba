/*
 * Immutable event arguments pairing an item id with a file name, both set once by the constructor
 * and exposed read-only.
 */
namespace JalraNia.RemoteCommunication.Actions.Modify
{
    using System;

    public class FileNameChangedSuccessfullyEventArgs : EventArgs
    {
        private long itemId;
        private string fileName;

        public FileNameChangedSuccessfullyEventArgs(long itemId, string fileName)
        {
            this.itemId = itemId;
            this.fileName = fileName;
        }

        public long ItemId
        {
            get { return itemId; }
        }

        public string FileName
        {
            get { return fileName; }
        }
    }
}
