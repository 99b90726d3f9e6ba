/*
 * Builds reply message 127, whose payload is the given EncryptionType cast to a single byte.
 */
using JalraNia.FunctionalSubsystems.Crypt;

namespace IBardCore.Communication.Shell.Messages
{
    internal class GetEncryptionAlgorithmResponse : BasicResponse
    {
        public GetEncryptionAlgorithmResponse(EncryptionType encryptionAlgorithm)
            :base(127)
        { 
            InternalData.WriteByte((byte)encryptionAlgorithm);
        }
    }
}
