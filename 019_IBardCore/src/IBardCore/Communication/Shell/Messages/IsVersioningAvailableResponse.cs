/*
 * Reply message 135, holding a one-byte flag for whether versioning is available.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class IsVersioningAvailableResponse : BasicBoolResponse
    {
        public IsVersioningAvailableResponse(bool isAvailable)
            :base(135, isAvailable)
        { 
        }
    }
}
