/*
 * Holds a directory's remote files and a DirectorySynchronized flag as public fields.
 */
using System.Collections.Generic;

namespace JalraNia.RemoteCommunication
{
    public class DirectoryData
    {
        public ICollection<IRemoteFileData> Files;
        public bool DirectorySynchronized;
    }
}
