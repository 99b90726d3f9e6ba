using System;
using System.Globalization;

namespace IBardHighLevel.TaskScheduler
{
    /// <summary>
    /// Names the operating-system task of each trigger of the logged user's schedules: the user's
    /// hash keeps the tasks of the profiles of one machine apart, the trigger id says which trigger
    /// the task raises.
    /// </summary>
    public class TriggerNamingService
    {
        private const string Prefix = "galraRix";
        private readonly string _userHash;

        public TriggerNamingService(string userHash)
        {
            _userHash = userHash;
        }

        private string OwnPrefix
        {
            get { return Prefix + "_" + _userHash + "_"; }
        }

        public string GetTaskName(long triggerId)
        {
            return OwnPrefix + triggerId.ToString(CultureInfo.InvariantCulture);
        }

        public bool IsOwnTask(string taskName)
        {
            long triggerId;
            return TryGetTriggerId(taskName, out triggerId);
        }

        /// <summary>
        /// The trigger id of one of the user's tasks; false for any other task.
        /// </summary>
        public bool TryGetTriggerId(string taskName, out long triggerId)
        {
            triggerId = 0;
            return taskName != null && taskName.StartsWith(OwnPrefix, StringComparison.Ordinal) &&
                   long.TryParse(taskName.Substring(OwnPrefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out triggerId);
        }
    }
}
