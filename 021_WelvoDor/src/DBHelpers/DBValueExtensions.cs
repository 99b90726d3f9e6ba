using DatabaseCommonTools;

namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// CommonDBHelpers.ConvertDBValue in the form the folder helper calls it, on the value read.
    /// </summary>
    internal static class DBValueExtensions
    {
        internal static T ConvertDBValue<T>(this object obj)
        {
            return CommonDBHelpers.ConvertDBValue<T>(obj);
        }
    }
}
