/*
 * Pairs a name with its database type; both are set once in the constructor and read-only
 * afterwards.
 */
using System.Data;

namespace DatabaseCommonTools
{
    public class TableAttributeData
    {
        public readonly string Name;
        public readonly DbType DatabaseType;

        public TableAttributeData(string name, DbType databaseType)
        {
            this.DatabaseType = databaseType;
            this.Name = name;
        }
    }
}
