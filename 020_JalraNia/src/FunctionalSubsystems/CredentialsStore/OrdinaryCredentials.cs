using System;

namespace JalraNia.FunctionalSubsystems.CredentialsStore
{
    /// <summary>
    /// A user name and password, for a network share or a SQL Server login.
    /// </summary>
    [Serializable]
    public class OrdinaryCredentials : Credentials
    {
        public OrdinaryCredentials(string user, string password)
        {
            User = user;
            Password = password;
        }

        public string User { get; private set; }

        public string Password { get; private set; }
    }
}
