namespace LorvaRex.TransferTasksManagement.History
{
    /// <summary>
    /// The XML of a transfer group's log: a transferlog root holding one element per event, named
    /// after the event type (info, error, fatal, ...), with its time, event id, detail level and
    /// path as attributes and its details as a child element. The file always ends with the
    /// closing tag (TrailingContent), which every write steps back over.
    /// </summary>
    internal static class LogSchema
    {
        public const string OpenLog = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<transferlog>\r\n";
        public const string TrailingContent = "</transferlog>";
        public const string CantFindExpectedEndOfFileMsg = "The transfer log does not end with its closing tag";

        public const string ATTR_TIMESTAMP = "timestamp";
        public const string ATTR_EVENT_ID = "event_id";
        public const string ATTR_DETAIL_LEVEL = "detail_level";
        public const string ATTR_PATH = "path";

        public const string ELEMENT_DETAILS = "details";
        public const string ELEMENT_ERROR = "error";
        public const string ELEMENT_FATAL = "fatal";
    }
}
