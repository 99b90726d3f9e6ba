using Utils.Translation;

namespace Language
{
	/// <summary>
	/// Texts looked up by their resource key (020's transfer event ids and messages). Like the
	/// properties of Resource, each lookup goes through TranslationManager; a key with no text
	/// comes back unchanged, so the key itself is the stable token.
	/// </summary>
	public static class Static
	{
		public static string getstr(string key)
		{
			return TranslationManager.GetString(key);
		}
	}
}
