/*
 * Reply message 123, holding a one-byte flag for whether the item is shared.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class IsSharedResponse : BasicBoolResponse
    {
        public IsSharedResponse(bool shared)
            :base(123, shared)
        { 
        }
    }
}
