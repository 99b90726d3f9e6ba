using System.Data.SQLite;

namespace DatabaseCommonTools
{
    /// <summary>
    /// A single schema step run through a command of an open connection.
    /// </summary>
    public interface IDatabaseUpgradeModule
    {
        void RunUpgrade(SQLiteCommand command);
    }
}
