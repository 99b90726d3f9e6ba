// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The SQL Server Agent job type; the callers create one only to load the Agent types early.
namespace Microsoft.SqlServer.Management.Smo.Agent
{
    public enum JobType
    {
        Local = 1,
        MultiServer = 2,
    }
}
