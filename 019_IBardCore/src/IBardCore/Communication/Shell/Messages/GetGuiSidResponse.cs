/*
 * Builds reply message 138, carrying one string written through the response stream's WriteString.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class GetGuiSidResponse : BasicResponse
    {
        public GetGuiSidResponse(string sid)
            :base(138)
        { 
            InternalData.WriteString(sid);
        }
    }
}
