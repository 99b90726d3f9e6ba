using System;
using System.Runtime.InteropServices;

namespace galraRix.Api.Structures
{
    /// <summary>
    /// One backup file of a database: its type as the server names it, when it was made, and its
    /// path on the account.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("90EC13A5-64A2-48D6-B047-303A9B19855A")]
    public class DBBackupFile
    {
        public string Type { get; set; }

        public DateTime CreationDate { get; set; }

        public string RemotePath { get; set; }
    }
}
