namespace JalraNia.FunctionalSubsystems.Crypt
{
    /// <summary>
    /// Stored as a byte, so values must stay within 0 to 255.
    /// </summary>
    public enum EncryptionType : byte
    {
        NoEncryption = 0,
        Aes256 = 1
    }
}
