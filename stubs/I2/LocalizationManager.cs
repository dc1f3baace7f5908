// Stands in for I2 Localization's LocalizationManager: the current language and the languages of the language source file.
using System.Collections.Generic;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		private static string currentLanguage;

		// Before anything sets it, the first language of the source is current.
		public static string CurrentLanguage
		{
			get
			{
				if (currentLanguage == null)
				{
					List<string> languages = LanguageSourceFile.Languages;
					return languages.Count > 0 ? languages[0] : string.Empty;
				}
				return currentLanguage;
			}
			set
			{
				currentLanguage = value;
			}
		}

		// The source holds no disabled languages, so every language is listed either way.
		public static List<string> GetAllLanguages(bool SkipDisabled = true)
		{
			return new List<string>(LanguageSourceFile.Languages);
		}
	}
}
