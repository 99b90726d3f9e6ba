// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// A login of a stand-in server and its fixed server roles (FixPermissions of the SMO wrappers).
// SQL Server logins are what a ServerConnection with a login and password is checked against.
using System;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
    public sealed class Login
    {
        static readonly string[] FixedServerRoles =
            { "sysadmin", "securityadmin", "serveradmin", "setupadmin", "processadmin", "diskadmin", "dbcreator", "bulkadmin", "public" };

        /// <summary>A login to be created with Create.</summary>
        public Login(Server parent, string name)
        {
            Parent = parent;
            Name = name;
            LoginType = LoginType.WindowsUser;
        }

        internal Login(Server parent, StandInLogin login)
        {
            Parent = parent;
            Name = login.Name;
            LoginType = login.Type;
        }

        public Server Parent { get; private set; }

        public string Name { get; private set; }

        public LoginType LoginType { get; set; }

        public void Create()
        {
            Create(string.Empty);
        }

        /// <summary>The password counts for a SQL Server login only.</summary>
        public void Create(string password)
        {
            try
            {
                StandInInstance instance = Parent.Open();
                instance.Demand(Parent.ConnectionContext, new StandInSqlError(15247, "User does not have permission to perform this action."), "securityadmin");
                var logins = instance.ReadLogins();
                if (logins.Any(login => StandInInstance.NameComparer.Equals(login.Name, Name)))
                    throw new StandInSqlError(15025, string.Format("The server principal '{0}' already exists.", Name));
                logins.Add(new StandInLogin
                {
                    Name = Name,
                    Type = LoginType,
                    PasswordHash = LoginType == LoginType.SqlLogin ? StandInInstance.HashPassword(password) : string.Empty,
                });
                instance.WriteLogins(logins);
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("Create", string.Format("Login '{0}'", Name), e);
            }
        }

        public void AddToRole(string role)
        {
            try
            {
                StandInInstance instance = Parent.Open();
                if (!FixedServerRoles.Contains(role, StandInInstance.NameComparer))
                    throw new StandInSqlError(15151, string.Format("Cannot alter the server role '{0}', because it does not exist or you do not have permission.", role));
                instance.Demand(Parent.ConnectionContext, new StandInSqlError(15247, "User does not have permission to perform this action."), "securityadmin");
                var logins = instance.ReadLogins();
                StandInLogin login = logins.FirstOrDefault(l => StandInInstance.NameComparer.Equals(l.Name, Name));
                if (login == null)
                    throw new StandInSqlError(15151, string.Format("Cannot add the principal '{0}', because it does not exist or you do not have permission.", Name));
                if (!login.Roles.Contains(role, StandInInstance.NameComparer))
                    login.Roles.Add(role.ToLowerInvariant());
                instance.WriteLogins(logins);
            }
            catch (Exception e) when (!(e is FailedOperationException))
            {
                throw FailedOperationException.For("AddToRole", string.Format("Login '{0}'", Name), e);
            }
        }

        /// <summary>Every login is a member of public.</summary>
        public bool IsMember(string role)
        {
            StandInLogin login = Parent.Open().FindLogin(Name);
            return login != null
                && (StandInInstance.NameComparer.Equals(role, "public") || login.Roles.Contains(role, StandInInstance.NameComparer));
        }
    }

    public enum LoginType
    {
        WindowsUser = 0,
        WindowsGroup = 1,
        SqlLogin = 2,
    }
}
