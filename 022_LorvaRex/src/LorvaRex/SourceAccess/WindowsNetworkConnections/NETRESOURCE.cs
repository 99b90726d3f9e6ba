/*
 * Declares a managed copy of the Windows network resource record and its scope values, with fields
 * kept in order and strings marshalled for native calls.
 */
using System.Runtime.InteropServices;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
    {
    public enum RESOURCE_SCOPE : int
        {
        RESOURCE_CONNECTED = 1,
        /// <summary>
        /// Members without a value count up from 1, so RESOURCE_GLOBALNET is 2 and RESOURCE_CONTEXT
        /// is 5.
        /// </summary>
        RESOURCE_GLOBALNET,
        RESOURCE_REMEMBERED,
        RESOURCE_RECENT,
        RESOURCE_CONTEXT
        }

    public struct NETRESOURCE
        {
        public RESOURCE_SCOPE dwScope;
        public RESOURCE_TYPE dwType;
        public RESOURCE_DISPLAYTYPE dwDisplayType;
        public RESOURCE_USAGE dwUsage;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpLocalName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpRemoteName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpComment;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpProvider;
        }
    }
