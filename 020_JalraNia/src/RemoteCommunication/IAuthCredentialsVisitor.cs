/*
 * Visitor with one method for each credential kind: plain, auto, and the base IAuthCredentials.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IAuthCredentialsVisitor
    {
        void VisitPlainAuthCredentials( IPlainAuthCredentials aac );
        void VisitAutoAuthCredentials( IAutoAuthCredentials aac );
        void VisitAuthCredentials( IAuthCredentials aac );
    }
}
