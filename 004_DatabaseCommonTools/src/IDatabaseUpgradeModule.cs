using System.Data.SQLite;

namespace DatabaseCommonTools
{
    /// <summary>
    /// A single schema step run against an open connection.
    /// </summary>
    public interface IDatabaseUpgradeModule
    {
        void RunUpgrade(SQLiteConnection connection);
    }
}
