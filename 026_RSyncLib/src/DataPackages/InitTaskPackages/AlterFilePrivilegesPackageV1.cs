using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Sets the read, write, execute and delete rights on a path within a task. Body: the Int64
    /// task id, the path, then the four flags in that order.
    /// </summary>
    public class AlterFilePrivilegesPackageV1 : DataPackage
    {
        private readonly long taskOid;
        private readonly string path;
        private readonly bool readAllowed;
        private readonly bool writeAllowed;
        private readonly bool executeAllowed;
        private readonly bool deleteAllowed;

        public AlterFilePrivilegesPackageV1(RawPackage package) : base(PackageTypes.AlterFilePrivilegesV1)
        {
            ThrowIfPackageTypeDiffers(package);

            taskOid = package.ReadInt64();
            path = package.ReadString();
            readAllowed = package.ReadBool();
            writeAllowed = package.ReadBool();
            executeAllowed = package.ReadBool();
            deleteAllowed = package.ReadBool();
        }

        public AlterFilePrivilegesPackageV1(long taskOid, string path, bool readAllowed, bool writeAllowed, bool executeAllowed, bool deleteAllowed)
            : base(PackageTypes.AlterFilePrivilegesV1)
        {
            this.taskOid = taskOid;
            this.path = path;
            this.readAllowed = readAllowed;
            this.writeAllowed = writeAllowed;
            this.executeAllowed = executeAllowed;
            this.deleteAllowed = deleteAllowed;
        }

        public long TaskOid => taskOid;
        public string Path => path;
        public bool ReadAllowed => readAllowed;
        public bool WriteAllowed => writeAllowed;
        public bool ExecuteAllowed => executeAllowed;
        public bool DeleteAllowed => deleteAllowed;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(taskOid);
            package.WriteString(path);
            package.WriteBool(readAllowed);
            package.WriteBool(writeAllowed);
            package.WriteBool(executeAllowed);
            package.WriteBool(deleteAllowed);
            return package;
        }
    }
}
