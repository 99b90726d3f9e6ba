/*
 * Reply message 126, holding a one-byte flag for whether the rename succeeded.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class RenameItemResponse : BasicBoolResponse
    {
        public RenameItemResponse(bool itemRenamed)
            :base(126, itemRenamed)
        { 
        }
    }
}
