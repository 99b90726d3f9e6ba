using JalraNia.FunctionalSubsystems.Crypt;

namespace selriFen.WPF_ViewModels.Utils
{
    /// <summary>
    /// Texts shown for an encryption setting.
    /// </summary>
    public static class CryptUtils
    {
        public static string TranslateEncryptionType(EncryptionType encryptionType)
        {
            return encryptionType == EncryptionType.Aes256
                ? Language.Resource.ATEF_Encrypted
                : Language.Resource.ATEF_NotEncrypted;
        }

        /// <summary>
        /// A task's stored number (only 1 is encrypted); any other text, such as the label shown
        /// when several tasks differ, is returned as it is.
        /// </summary>
        public static string TranslateEncryptionType(string encrypted)
        {
            long value;
            if (!long.TryParse(encrypted, out value))
            {
                return encrypted;
            }
            return TranslateEncryptionType(value == 1 ? EncryptionType.Aes256 : EncryptionType.NoEncryption);
        }
    }
}
