/*
 * Base for directories with no server folder behind them; both constructors mirror Directory's and
 * build the node's data from just a name through VirtualDirectoryInfo.
 */
using JalraNia.RemoteCommunication;

namespace CFS.Nodes.VirtualDirectories
{
    abstract class VirtualDirectory : Directory
    {
        protected VirtualDirectory(IRemoteDataProvider dataProvider, 
                                   Cache cache, 
                                   Directory parent, 
                                   string name) 
            : base(dataProvider, cache, parent, new VirtualDirectoryInfo(name))
        {
        }

        protected VirtualDirectory(IRemoteDataProvider dataProvider, 
                                   Cache cache, 
                                   ulong internalId, 
                                   Directory parent, 
                                   string name) 
            : base(dataProvider, cache, internalId, parent, new VirtualDirectoryInfo(name))
        {
        }
    }
}
