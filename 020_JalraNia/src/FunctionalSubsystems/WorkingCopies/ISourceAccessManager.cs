/*
 * Opens an ISourceConnection for a local element, optionally with custom Credentials. The
 * connection is IDisposable, so the caller that creates it disposes it when done.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.RemoteCommunication;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface ISourceAccessManager
    {
        ISourceConnection CreateConnection(IBardLocalPath sourceElement);
        ISourceConnection CreateConnection(IBardLocalPath sourceElement, Credentials customCredentials);
    }
}
