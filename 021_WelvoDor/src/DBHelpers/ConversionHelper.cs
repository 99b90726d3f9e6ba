namespace CymeVel.DatabaseCommon
{
    /// <summary>
    /// Flags kept in INTEGER columns as 1 and 0. (011's DB helpers call it as well, under the same
    /// namespace: its place is 010, the lowest project that 011 and 021 both reference.)
    /// </summary>
    public static class ConversionHelper
    {
        public static bool LongToBool(long value)
        {
            return value != 0;
        }

        public static long BoolToLong(bool value)
        {
            return value ? 1L : 0L;
        }
    }
}
