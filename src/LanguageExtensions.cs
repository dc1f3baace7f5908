/// <summary>
/// Converts between the game's Language values, their display names in their own language, and
/// Unity's SystemLanguage. Any value without a case of its own falls back to English.
/// </summary>
public static class LanguageExtensions {

	public static string GetName(this Language lang)
    {
		switch(lang) {
			case Language.DE: return "Deutsch";
			case Language.EN: return "English";
			case Language.ES: return "Español";
			case Language.FR: return "Français";
			case Language.IT: return "Italiano";
			case Language.PT_BR: return "Português (BR)";
			case Language.RU: return "русский язык";
			case Language.TR: return "Türkçe";
			default: return "English";
		}
	}

	public static Language ToLanguage(this UnityEngine.SystemLanguage systemLang) {
		switch (systemLang) {
			case UnityEngine.SystemLanguage.German: return Language.DE;
			case UnityEngine.SystemLanguage.English: return Language.EN;
			case UnityEngine.SystemLanguage.Spanish: return Language.ES;
			case UnityEngine.SystemLanguage.French: return Language.FR;
			case UnityEngine.SystemLanguage.Italian: return Language.IT;
			// SystemLanguage has a single Portuguese entry, so every Portuguese device maps to the
			// Brazilian variant.
			case UnityEngine.SystemLanguage.Portuguese: return Language.PT_BR;
			case UnityEngine.SystemLanguage.Russian: return Language.RU;
			case UnityEngine.SystemLanguage.Turkish: return Language.TR;
			// Unlisted device languages fall back to English; for example, SystemLanguage.Japanese
			// gives Language.EN.
			default: return Language.EN;
		}
	}

}
