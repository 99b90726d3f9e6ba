using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Utils
{
    /// <summary>
    /// Process-wide log. Initialize opens the general log file in the given directory; calls that
    /// pass a logged user context write to a log file of the same name in that user's profile
    /// directory. Before Initialize the calls write nothing.
    /// </summary>
    public static class Logger
    {
        // The file is archived when it passes 5 MB; files older than 30 days are deleted.
        private const long SizeLimitMegabytes = 5;
        private static readonly TimeSpan SessionLifetime = TimeSpan.FromDays(30);

        private static readonly object _lock = new object();
        private static readonly Dictionary<string, RollingLogWriter> _userWriters = new Dictionary<string, RollingLogWriter>(StringComparer.OrdinalIgnoreCase);
        private static RollingLogWriter _writer;
        private static string _fileName;

        public static bool IsInitialized
        {
            get { lock (_lock) return _writer != null; }
        }

        /// <summary>
        /// Opens the general log file <paramref name="fileName"/> in <paramref name="directory"/>.
        /// </summary>
        public static void Initialize(string fileName, string directory)
        {
            lock (_lock)
            {
                _fileName = fileName;
                _userWriters.Clear();
                _writer = new RollingLogWriter(null, directory, fileName, SizeLimitMegabytes, SessionLifetime);
            }
        }

        /// <summary>
        /// Writes the environment block (application, directories, OS and CLR versions) to the
        /// general log.
        /// </summary>
        public static void WriteHeaders(string version)
        {
            RollingLogWriter writer = GetWriter(null);
            if (writer != null)
                writer.WriteEnvironmentHeader(string.Format("{0} {1}", AppDomain.CurrentDomain.FriendlyName, version));
        }

        public static void WriteText(string format, params object[] args)
        {
            WriteText(null, format, args);
        }

        public static void WriteText(ILoggedUserContext userContext, string format, params object[] args)
        {
            RollingLogWriter writer = GetWriter(userContext);
            if (writer != null)
                writer.LogMessage(format, args ?? new object[0]);
        }

        public static void WriteException(Exception exception)
        {
            WriteException(null, exception);
        }

        public static void WriteException(ILoggedUserContext userContext, Exception exception)
        {
            RollingLogWriter writer = GetWriter(userContext);
            if (writer != null)
                writer.LogException(exception);
        }

        /// <summary>
        /// Returns the trace source of that name, one per log file; before Initialize a new
        /// source is returned that only reaches its trace listeners.
        /// </summary>
        public static SmartTraceSource GetTraceSource(string name, ILoggedUserContext userContext)
        {
            RollingLogWriter writer = GetWriter(userContext);
            return writer != null ? writer.GetTraceSource(name) : new SmartTraceSource(name, SourceLevels.Off, userContext);
        }

        /// <summary>
        /// The general writer for a null context, else the writer of the user's profile directory.
        /// </summary>
        private static RollingLogWriter GetWriter(ILoggedUserContext userContext)
        {
            lock (_lock)
            {
                if (_writer == null || userContext == null || string.IsNullOrEmpty(userContext.ProfileDirPath))
                    return _writer;

                RollingLogWriter writer;
                if (!_userWriters.TryGetValue(userContext.ProfileDirPath, out writer))
                {
                    writer = new RollingLogWriter(userContext, userContext.ProfileDirPath, _fileName, SizeLimitMegabytes, SessionLifetime);
                    _userWriters.Add(userContext.ProfileDirPath, writer);
                }
                return writer;
            }
        }
    }
}
