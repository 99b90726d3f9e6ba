/*
 * Returns a StreamDecoratorProvider for an EncryptionType; aliases such as Enigma and Aes256
 * arrive as the same value.
 */
namespace JalraNia.FunctionalSubsystems.Crypt
{
    public interface IStreamDecoratorProviderFactory
    {
        StreamDecoratorProvider GetProvider(EncryptionType type);
    }
}
