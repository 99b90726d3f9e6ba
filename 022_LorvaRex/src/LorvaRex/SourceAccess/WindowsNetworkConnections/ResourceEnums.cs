
namespace LorvaRex.SourceAccess.WindowsNetworkConnections
    {
    /// <summary>
    /// The resource kinds of NETRESOURCE, with the Windows values.
    /// </summary>
    public enum RESOURCE_TYPE : int
        {
        RESOURCETYPE_ANY = 0,
        RESOURCETYPE_DISK = 1,
        RESOURCETYPE_PRINT = 2
        }

    public enum RESOURCE_DISPLAYTYPE : int
        {
        RESOURCEDISPLAYTYPE_GENERIC = 0,
        RESOURCEDISPLAYTYPE_DOMAIN = 1,
        RESOURCEDISPLAYTYPE_SERVER = 2,
        RESOURCEDISPLAYTYPE_SHARE = 3
        }

    public enum RESOURCE_USAGE : int
        {
        RESOURCEUSAGE_CONNECTABLE = 1,
        RESOURCEUSAGE_CONTAINER = 2
        }
    }
