/*
 * Stores Credentials by int index. TryFindCredentials, DeleteCredentials and one SaveCredential
 * overload take that index, while the other SaveCredential overload takes none and returns an int.
 */
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.CredentialsStore
{
    public interface ICredentialsStore
    {
        int SaveCredential(Credentials credentials);
        ICollection<Credentials> GetAllCredentials();
        Credentials TryFindCredentials(int idx);
        void SaveCredential(Credentials credentials, int idx);
        void DeleteCredentials(int idx);
    }
}
