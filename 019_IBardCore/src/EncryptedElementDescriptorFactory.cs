/*
 * Answers an element check with a holder of the element's encryption algorithm; the cast to
 * IElementDescriptor throws if the descriptor does not implement it.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

sealed class EncryptedElementDescriptorFactory : ElementCheckBase {
    protected override PidlStreamHolder CreateDescriptor(
        IExtendedElementDescriptor descriptor) {
        return new EncryptionAlgorithmHolder(
            ((IElementDescriptor)descriptor).EncryptionAlgorithm);
    }
}
