// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// What Backup and Restore share: the database, the backup device (one file), and the
// PercentComplete event raised every PercentCompleteNotification percent while bytes are copied.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SqlServer.Management.Smo
{
    public abstract class BackupRestoreBase
    {
        protected BackupRestoreBase()
        {
            Devices = new BackupDeviceList();
            PercentCompleteNotification = 10;
        }

        public BackupDeviceList Devices { get; private set; }

        public string Database { get; set; }

        public int PercentCompleteNotification { get; set; }

        public event PercentCompleteEventHandler PercentComplete;

        /// <summary>
        /// The device's file. The stand-in knows one file device per backup set; a name without a
        /// folder lies in the server's backup directory, as SQL Server places it.
        /// </summary>
        internal string DevicePath(StandInInstance instance)
        {
            if (Devices.Count == 0)
                throw new SmoException("The Devices collection is empty: add the backup device.");
            if (Devices.Count > 1)
                throw new SmoException("The SQL Server stand-in reads and writes one backup device per backup set.");
            BackupDeviceItem device = Devices[0];
            if (device.DeviceType != DeviceType.File)
                throw new SmoException(string.Format("The SQL Server stand-in knows file backup devices only, not {0}.", device.DeviceType));
            string path = device.Name;
            if (!Path.IsPathRooted(path))
                path = Path.Combine(Path.Combine(instance.Folder, "Backup"), path);
            return Path.GetFullPath(path);
        }

        /// <summary>Reports (done, total) progress through PercentComplete, once per step crossed.</summary>
        internal Action<long, long> Progress()
        {
            int step = Math.Max(1, Math.Min(100, PercentCompleteNotification));
            int next = step;
            return (done, total) =>
            {
                long percent = total <= 0 || done >= total ? 100 : done * 100 / total;
                for (; next <= percent; next += step)
                {
                    var handler = PercentComplete;
                    if (handler != null)
                        handler(this, new PercentCompleteEventArgs(next, string.Format("{0} percent processed.", next)));
                }
            };
        }
    }

    public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

    public class PercentCompleteEventArgs : EventArgs
    {
        public PercentCompleteEventArgs(int percent, string message)
        {
            Percent = percent;
            Message = message;
        }

        public int Percent { get; private set; }

        public string Message { get; private set; }
    }

    public sealed class BackupDeviceItem
    {
        public BackupDeviceItem()
        {
        }

        public BackupDeviceItem(string name, DeviceType deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }

        /// <summary>For a File device, the backup file's path.</summary>
        public string Name { get; set; }

        public DeviceType DeviceType { get; set; }
    }

    public sealed class BackupDeviceList : List<BackupDeviceItem>
    {
        public void AddDevice(string name, DeviceType deviceType)
        {
            Add(new BackupDeviceItem(name, deviceType));
        }
    }

    public enum DeviceType
    {
        LogicalDevice = 0,
        Tape = 1,
        File = 2,
        Pipe = 3,
        VirtualDevice = 4,
    }
}
