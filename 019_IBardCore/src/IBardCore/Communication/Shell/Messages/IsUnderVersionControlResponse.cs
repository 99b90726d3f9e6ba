/*
 * Reply message 134, holding a one-byte flag for whether the item is versioned.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class IsUnderVersionControlResponse : BasicBoolResponse
    {
        public IsUnderVersionControlResponse(bool isVersioned)
            :base(134, isVersioned)
        { 
        }
    }
}
