// Stands in for I2 Localization's ScriptLocalization: a term's translation in the current language, or the term itself when it has none.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term)
		{
			string translation = LanguageSourceFile.Translate(Term, LocalizationManager.CurrentLanguage);
			return string.IsNullOrEmpty(translation) ? Term : translation;
		}
	}
}
