using System;

namespace JalraNia.FunctionalSubsystems.CredentialsStore
{
    /// <summary>
    /// Credentials kept in the credentials store, which serializes them encrypted.
    /// </summary>
    [Serializable]
    public abstract class Credentials
    {
    }
}
