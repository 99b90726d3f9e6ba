// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The databases of a stand-in server, read from its folder at each use (so no Refresh is needed).
// Reading connects, and throws ConnectionFailureException as SMO does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class DatabaseCollection : IEnumerable<Database>
    {
        internal DatabaseCollection(Server parent)
        {
            Parent = parent;
        }

        public Server Parent { get; private set; }

        /// <summary>Null when the server has no such database (names compare without case).</summary>
        public Database this[string name]
        {
            get
            {
                StandInDatabase database = Parent.Open().FindDatabase(name);
                return database == null ? null : new Database(Parent, database);
            }
        }

        public Database this[int index]
        {
            get { return new Database(Parent, Parent.Open().ListDatabases()[index]); }
        }

        public int Count
        {
            get { return Parent.Open().ListDatabases().Count; }
        }

        public bool Contains(string name)
        {
            return Parent.Open().FindDatabase(name) != null;
        }

        public IEnumerator<Database> GetEnumerator()
        {
            return Parent.Open().ListDatabases().Select(database => new Database(Parent, database)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
