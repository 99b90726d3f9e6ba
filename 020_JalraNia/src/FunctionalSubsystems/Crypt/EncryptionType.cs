namespace JalraNia.FunctionalSubsystems.Crypt
{
    /// <summary>
    /// Stored as a byte, so values must stay within 0 to 255.
    /// </summary>
    public enum EncryptionType : byte
    {
        NoEncryption = 0,
        Aes256 = 1,
        // Names the callers use for the same two values.
        None = NoEncryption,
        none = NoEncryption,
        NotEncrypted = NoEncryption,
        NonEncrypted = NoEncryption,
        RemoteSystem = NoEncryption,
        Encrypted = Aes256,
        Enigma = Aes256,
        DatabaseEncryption = NoEncryption
    }
}
