/*
 * Two 32-bit halves, low then high, of one 64-bit file time value.
 */
namespace LorvaRex.SourceAccess.VSS
    {
    /// <summary>
    /// USELESS
    /// </summary>
    public struct FILETIME
        {
        public uint      dwLowDateTime;
        public uint      dwHighDateTime;
        }
    }
