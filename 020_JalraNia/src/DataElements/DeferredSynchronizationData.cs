using System;
using RalvoRix.Paths;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A synchronization of a remote path that was put off for later.
    /// </summary>
    [Serializable]
    public class DeferredSynchronizationData
    {
        public DeferredSynchronizationData(long id, IBardVisualRemotePath remotePath)
        {
            Id = id;
            RemotePath = remotePath;
        }

        public long Id { get; set; }

        public IBardVisualRemotePath RemotePath { get; private set; }
    }
}
