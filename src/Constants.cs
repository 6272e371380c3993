/// <summary>
/// Holds compile-time strings and ints shared across the game: preference keys, puzzle pack file
/// names, store and ad identifiers, and the feedback recipient.
/// </summary>
public class Constants
{
    /// <summary>
    /// The settings dialog's feedback button passes this as the mail recipient.
    /// </summary>
    public const string USER_FEEDBACK_EMAIL = "support@wordpuzzle.example";

    /// <summary>
    /// Changing the text of any key here means values already stored under the old text are no
    /// longer found by code that reads through this constant.
    /// </summary>
    public const string PREFERENCE_KEY_PUZZLE_LANGUAGE = "puzzle_language";
    /// <summary>
    /// Default index of the puzzle language preference.
    /// </summary>
    public const int DEFAULT_PUZZLE_LANGUAGE = 0;

    public const string PUZZLE_LANGUAGE_ENGLISH = "puzzle_en.pack";
    public const string PUZZLE_LANGUAGE_FRENCH = "puzzle_fr.pack";
    public const string PUZZLE_LANGUAGE_KOREAN = "puzzle_kr.pack";
    public const string HINT_COUNT = "hint_count";
    public const string PREFERENCE_KEY_HAS_PURCHASED = "has_purchased";
    public const string PLAYER_DATA_FILE_NAME_PREFIX = "playerData";

    public const string PREFERENCE_KEY_SOUND_SETTING = "sound";
	public const string PREFERENCE_KEY_LANUCH_COUNT = "lanuch_count";
	public const string PREFERENCE_KEY_LANUCH_TIME = "lanuch_time";
	public const string PREFERENCE_KEY_WIN_COUNT = "total_win_count";
	
    /// <summary>
    /// The settings dialog passes both store IDs to CommonUtil.RateApp; they hold the same text.
    /// </summary>
    public const string ANDROID_APP_ID = "com.crazy.letter.wordsearch";
    public const string IOS_APP_ID = "com.crazy.letter.wordsearch";
    public const string AD_MOB_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    public const string AD_MEIDUM_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public const string AD_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public const string PREFERENCE_KEY_SALES_PRODUCT_INDEX = "sales_product_index";
    public const string PREFERENCE_KEY_SALES_TIME = "sales_time";
	public const string TUISONGID = "com.crossword.bible.cookies.find.english";
}
