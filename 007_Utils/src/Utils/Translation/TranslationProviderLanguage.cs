namespace Utils.Translation
{
    /// <summary>
    /// Languages the user interface is translated into.
    /// </summary>
    public enum TranslationProviderLanguage
    {
        Pl,
        En,
        Fr,
        De,
    }
}
