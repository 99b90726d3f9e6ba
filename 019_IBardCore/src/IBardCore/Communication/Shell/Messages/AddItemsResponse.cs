/*
 * Builds the reply with message ID 107, whose payload is one byte holding the add-items result
 * code.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class AddItemsResponse : BasicResponse
    {
        public AddItemsResponse(AddItemsResponseCode code)
            :base(107)
        { 
            InternalData.WriteByte( (byte)code );
        }
    }
}
