using System.Globalization;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// Hidden-string lookup. No decoder: each id gives a stable token, its decimal text.
    /// </summary>
    internal static class Settings
    {
        public static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
