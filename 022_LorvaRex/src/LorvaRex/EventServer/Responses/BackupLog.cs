/*
 * Carries one backup's identifier, state, outcome and timestamps from a JSON response, with every
 * value kept as sent and exposed through IBackupLog.
 */
namespace LorvaRex.EventServer.Responses
{

    #region using

    using System;
    using Newtonsoft.Json;
    using JalraNia.RemoteCommunication;

    #endregion using

    [Serializable]
    public class BackupLog : IBackupLog
    {
        [JsonProperty("backupGuid")]
        public string BackupGuid { get; set; }
        [JsonProperty("backupState")]
        public string BackupState { get; set; }
        [JsonProperty("backupOutcome")]
        public string BackupOutcome { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable DateTime, so a missing key leaves DateTime.MinValue
        /// instead of null.
        /// </summary>
        [JsonProperty("backupLastActivityTime")]
        public DateTime BackupLastActivityTime { get; set; }
        [JsonProperty("backupCreationTime")]
        public DateTime BackupCreationTime { get; set; }
    }
}
