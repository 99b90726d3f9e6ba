// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The server listing (GetServers of the SMO wrappers): one row per server folder under the data
// folder that the setting SmoStandIn.DataFolder names.
using System.Data;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public static class SmoApplication
    {
        /// <summary>Columns Name (HOST or HOST\INSTANCE), Server, Instance, IsClustered, Version, IsLocal.</summary>
        public static DataTable EnumAvailableSqlServers()
        {
            return EnumAvailableSqlServers(false);
        }

        public static DataTable EnumAvailableSqlServers(bool localOnly)
        {
            return Table(StandInInstance.All().Where(instance => !localOnly || instance.IsLocal));
        }

        /// <summary>The instances of one computer.</summary>
        public static DataTable EnumAvailableSqlServers(string name)
        {
            string host = StandInInstance.FolderNameOf(name);
            return Table(StandInInstance.All().Where(instance => StandInInstance.NameComparer.Equals(instance.Host, host)));
        }

        static DataTable Table(System.Collections.Generic.IEnumerable<StandInInstance> instances)
        {
            var table = new DataTable("SqlServers");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Server", typeof(string));
            table.Columns.Add("Instance", typeof(string));
            table.Columns.Add("IsClustered", typeof(bool));
            table.Columns.Add("Version", typeof(string));
            table.Columns.Add("IsLocal", typeof(bool));
            foreach (StandInInstance instance in instances)
                table.Rows.Add(instance.Name, instance.Host, instance.InstanceName, false, StandInInstance.EngineVersion.ToString(), instance.IsLocal);
            return table;
        }
    }
}
