using System.Globalization;

namespace IBardSQLServerRestoreTool.ResourceStrings
{
    /// <summary>
    /// Hidden-string helper. Written as no decoder: a string id gives a stable token, its decimal
    /// text.
    /// </summary>
    static class ResourceStrings
    {
        public static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
