/*
 * Extends ItemRemovedSuccessfullyEventArgs with a version id; the file id is passed to the base
 * class and comes back as ItemId.
 */
namespace JalraNia.RemoteCommunication.Actions.Remove
{
    public class FileVersionRemovedSuccessfullyEventArgs : ItemRemovedSuccessfullyEventArgs
    {
        private long versionId;

        public FileVersionRemovedSuccessfullyEventArgs(long fileId, long versionId)
            : base(fileId)
        {
            this.versionId = versionId;
        }

        public long VersionId
        {
            get
            { 
                return this.versionId; 
            }
        }
    }
}
