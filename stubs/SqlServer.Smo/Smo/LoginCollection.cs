// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The logins of a stand-in server, read from its folder at each use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class LoginCollection : IEnumerable<Login>
    {
        internal LoginCollection(Server parent)
        {
            Parent = parent;
        }

        public Server Parent { get; private set; }

        /// <summary>Null when there is no such login (names compare without case).</summary>
        public Login this[string name]
        {
            get
            {
                StandInLogin login = Parent.Open().FindLogin(name);
                return login == null ? null : new Login(Parent, login);
            }
        }

        public int Count
        {
            get { return Parent.Open().ReadLogins().Count; }
        }

        public bool Contains(string name)
        {
            return Parent.Open().FindLogin(name) != null;
        }

        public IEnumerator<Login> GetEnumerator()
        {
            return Parent.Open().ReadLogins().Select(login => new Login(Parent, login)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
