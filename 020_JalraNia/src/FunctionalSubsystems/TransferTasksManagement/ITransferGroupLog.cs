/*
 * Log for one transfer group. It takes events by type, each with an optional local file, event id,
 * text or XML-serializable details, and a detail level that defaults to 0. The log can be closed
 * or removed, and it can be condensed into an ITransferLogSummary.
 */
using RalvoRix.Paths;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public interface ITransferGroupLog
    {
        void Close();
        void Remove();  // usuwa logi z dysku 

        void Log(LogEventType type, IBardLocalPath transferingFile, string message, int detailLevel = 0);
        void Log(LogEventType type, string eventId, int detailLevel = 0);
        void Log(LogEventType type, System.Exception e, int detailLevel = 0);
        void Log(LogEventType type, string eventId, string details, int detailLevel = 0);

        void Log(LogEventType type, IBardLocalPath transferingFile, string eventId, string details, int detailLevel = 0);
        void Log(LogEventType type, IBardLocalPath transferingFile, string eventId, ITransferEventDetails details, int detailLevel = 0);
        void Log(LogEventType type, string eventId, ITransferEventDetails details, int detailLevel = 0);

        /// <summary>
        /// Takes an exception together with the local path it concerns, unlike the plain exception
        /// overload above.
        /// </summary>
        void LogTranslated(System.Exception e, IBardLocalPath localPath, int detailLevel = 0);
        ITransferLogSummary PrepareSummary();
    }
}
