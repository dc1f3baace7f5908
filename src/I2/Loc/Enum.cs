/*
 * Shared localization types: the kinds of asset a term can hold, translation flags, a translation
 * request record, spreadsheet update modes, a language-disabled flag, and tag values for input
 * device and plural form.
 */
namespace I2.Loc
{
	public enum eTermType
	{
		Text=0,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		TextMeshPFont,
		Object,
	};

    /// <summary>
    /// The flags are byte-sized. AutoTranslated_All is 255, with every bit set, so it includes
    /// Normal (1) and Touch (2).
    /// </summary>
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch = 2,
        AutoTranslated_All = 255
    }

	public struct TranslationRequest
	{
		public string Term;
		public string Text;
		public string LanguageCode;
		public string[] TargetLanguagesCode;
		public string[] Results;
	}

    public enum eSpreadsheetUpdateMode
    {
	    None,
        Replace,
        Merge,
        AddNewTerms,
    }

    public enum eLanguageDataFlags
    {
        DISABLED = 1
    }

    public enum eTransTag_Input
    {
        Any = 0,
        PC = 1,
        Touch = 2,
    }

    public enum eTransTag_Plural
    {
        Any = 0,
        Zero = 1,
        One = 2,
        Many = 3,
    }
}
