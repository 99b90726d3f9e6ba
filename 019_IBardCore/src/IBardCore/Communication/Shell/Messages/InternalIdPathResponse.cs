/*
 * Builds reply message 131, carrying a full internal path serialized by WriteFullInternalPidl;
 * GetInternalIdPath sends it after resolving a remote path.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Utils;

namespace IBardCore.Communication.Shell.Messages
{

    internal class InternalIdPathResponse : BasicResponse
    {
        public InternalIdPathResponse(InternalPath response)
            : base(131)
        {
            InternalData.WriteFullInternalPidl(response);
        }
    }
}
