namespace Utils
{
    /// <summary>
    /// Date and time formats shared by the log files.
    /// </summary>
    public static class DataFormattingUtil
    {
        /// <summary>
        /// Timestamp that is valid in a file name and sorts by time, e.g. 20240131-235959.
        /// </summary>
        public const string InvariantFilenameFormat = "yyyyMMdd-HHmmss";

        /// <summary>
        /// ISO 8601 local timestamp with milliseconds, e.g. 2024-01-31T23:59:59.123.
        /// </summary>
        public const string Iso8601TIMESTAMP_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.fff";
    }
}
