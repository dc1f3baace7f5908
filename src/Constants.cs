/*
 * Gathers the game's fixed values in one static class with no methods. Nested static classes group
 * string identifiers for parameters, screens, analytics fields, events, funnel steps, gifting
 * keys, animations, ad units, hats, sharing and live events. The outer class holds numeric tuning
 * values, positions, timings and storage keys. Readers use qualified names such as
 * Constants.Screen.MAIN. Members declared const are copied at compile time into each place that
 * reads them, while the static readonly and plain static members are read at run time. UnityEngine
 * is imported only for Vector3.
 */
using UnityEngine;


/// <summary>
/// Two kinds of member can change while the program runs: KEY_GAIN_TUTORIAL_DELAY and
/// INPUT_SMOOTHING are plain static fields that any code can reassign, and the elements of the two
/// readonly arrays stay writable. Every other member keeps its declared value.
/// </summary>
public static class Constants
{

    /// <summary>
    /// These values equal the same-named members of Event for barracks, wall, forge and magic_well,
    /// so a bare string does not show which group it came from.
    /// </summary>
    public static class Parameter
    {
        public const string BARRACKS            = "barracks";
        public const string WALL                = "wall";
        public const string FORGE               = "forge";
        public const string UNITS               = "units";
        public const string MAGIC_WELL          = "magic_well";
        public const string HERO_UNIT           = "hero_unit"; 
 
    }

    /// <summary>
    /// Suffixes are not uniform (_menu, _popup, _panel or none, as in magic_well, share and
    /// sale_store), so copy each exact string rather than building it from a base name plus a
    /// suffix.
    /// </summary>
    public static class Screen
    {
        public const string MAIN = "main_menu";
        public const string WALL = "wall_menu";
        public const string STORE = "store_menu";
        public const string BARRACKS = "barracks_menu";
        public const string FORGE = "forge_menu";
        public const string SETTINGS = "settings_menu";
        public const string INGAME = "ingame_menu";
        public const string PAUSE = "pause_menu";
        public const string ENDGAME = "endgame_menu";
        public const string GENERIC = "generic_popup";
        public const string ARMY_MANAGER = "army_manager_menu";
        public const string MAGIC_WELL = "magic_well";
        public const string HERO_UNIT_INFO = "hero_unit_info";
        public const string STAGE_COMPLETED = "stage_completed";
        public const string CHEST_POPUP = "chest_popup";
        public const string TOURNAMENT = "tournament_menu";
        public const string TOURNAMENT_INFO = "tournament_info_menu";
        public const string NAME_CHANGE = "name_change";
        public const string SHARE = "share";
        public const string FACEBOOK = "facebook_menu";
        public const string FACEBOOK_LOGOUT = "facebook_logout_menu";
        public const string BADGE_GAIN = "badge_gain_popup";
        public const string SAGA_MAP_MENU = "saga_map_menu";
        public const string LIVE_EVENT_MAP_MENU = "live_event_map_menu";
        public const string LIVE_EVENT_LEVEL_REQUIREMENT_POPUP = "live_event_level_requirement_popup";
        public const string LIVE_EVENT_STARTED_POPUP = "live_event_started_popup";
        public const string LIVE_EVENT_UPCOMING_POPUP = "live_event_upcoming_popup";
        public const string LIVE_EVENT_COMPLETED_POPUP = "live_event_completed_popup";
        public const string HAT_SELECT_POPUP = "hat_select_popup";
        /// <summary>
        /// Differs from Event.BUY_TILI, which is buy_tili without the _panel suffix, so the two are
        /// not interchangeable.
        /// </summary>
        public const string BUY_TILI = "buy_tili_panel";
        public const string SALE_STORE = "sale_store";
    }

    /// <summary>
    /// Field and event names sent with analytics records. Changing any value changes the name that
    /// gets recorded, so records written before and after the change would no longer line up under
    /// one name.
    /// </summary>
    public static class Analytics
    {
        public const string START = "start";
        public const string ENDGAME = "endgame";
        public const string RESTART = "restart";
        public const string GAMECENTER = "gamecenter";
        public const string AD_INSTALL = "ad_install";
        public const string TUTORIAL_FUNNEL = "tutorial_funnel";
        public const string HINT_FUNNEL = "hint_funnel";
        public const string STORE_FUNNEL = "store_funnel";
        public const string STORE_TYPE = "store_type";
        public const string HIGHSCORE = "highscore";
        public const string UI = "ui";
        public const string SKIN = "skin";
        public const string ECON_EARN = "econ_earn";
        public const string ECON_SPEND = "econ_spend";
        public const string TYPE = "type";
        public const string SCREEN = "screen";
        public const string MS_TIMESTAMP = "ms_timestamp";
        public const string STEP = "step";
        public const string CURRENCY = "currency";
        public const string GOLD = "gold";
        public const string DIAMOND = "diamond";
        public const string STAGE = "stage";
        public const string STAGE_INDEX = "stage_index";
        public const string BARRACKS_LEVEL = "barracks_level";
        public const string WALL_LEVEL = "wall_level";
        public const string FORGE_LEVEL = "forge_level";
        public const string ITEM = "item";
        public const string ITEM_LEVEL = "item_level";
        public const string LEVEL = "level";
        public const string USER_LEVEL = "u_level";
        public const string LEVEL_INDEX = "level_index";
        public const string LEVEL_UP = "level_up";
        public const string AMOUNT = "amount";
        public const string DURATION = "duration";
        public const string AVG_ATTACK_DUR = "avg_attack_dur";
        public const string MAX_ATTACK_DUR = "max_attack_dur";
        public const string MOVES_COUNT = "moves_count";
        public const string GOLD_COUNT = "gold_count";
        public const string DIAMOND_COUNT = "diamond_count";
        public const string STAR_COUNT = "star_count";
        public const string XP_EARNED = "xp_earned";
        public const string GOLD_SPENT = "gold_spent";
        public const string DAMAGE_TAKEN = "damage_taken";
        public const string DAMAGE_DEALT = "damage_dealt";
        public const string HEALTH_LEFT = "health_left";
        public const string ENEMIES_KILLED = "enemies_killed";
        public const string ARMY_DAMAGE = "army_damage";
        public const string DAMAGE_END = "damage_end";
        public const string DAMAGE_START = "damage_start";
        public const string LAST_WAVE = "last_wave";
        /// <summary>
        /// Same string as Event.SUCCESS and EventFunnel.SUCCESS. CANCEL and RESTART in this class
        /// likewise repeat values found in Event.
        /// </summary>
        public const string SUCCESS ="success";
        public const string LEAVE = "leave";
        public const string LOSE = "lose";
        public const string FAST_FORWARD ="fast_forward";
        public const string CANCEL = "cancel";
        public const string ARMY_SIZE ="army_size";
        public const string UNLOCK = "unlock";
        public const string HIT_COUNT = "hit_count";
        public const string DEATH_WAVE = "death_wave";
        public const string CHEST ="chest";
        public const string UNIT_LEVEL = "unit_level";
        public const string UNIT_PLACE = "unit_place";
        public const string TIME = "time";
        public const string TUTORIAL_ID = "type";
        public const string TOURNAMENT = "tournament";
        public const string STAR = "star";
        public const string NAME_CHANGE = "name_change";
        public const string NAME = "name";
        public const string LANGUAGE = "language";
        public const string BADGE_EARN = "badge_earn";
        public const string BADGE = "badge";
        public const string HIGHEST_BADGE = "highest_badge";
        public const string COUNTRY = "country";
        // Facebook Analytics
        public const string ID = "id";

        public const string FB_PROFILE = "fb_profile";

        public const string FIRST_NAME = "first_name";

        public const string LAST_NAME = "last_name";

        public const string MIN_AGE = "min_age";

        public const string MAX_AGE = "max_age";

        public const string GENDER = "gender";

        public const string LOCALE = "locale";

        public const string TIMEZONE = "timezone";

        public const string VERIFIED = "verified";

        public const string FB_INVITE = "fb_invite";

        public const string CHEST_GIFT = "chest_gift";

        public const string FACEBOOK_ID = "facebook_id";

        public const string FACEBOOK_CONNECT_FUNNEL = "fb_connect_funnel";
        //Live Events

        public const string LIVE_EVENT_NAME = "event_name";
        /// <summary>
        /// These values, like LIVE_EVENT_NAME above, begin with event_ rather than live_event_, so
        /// they do not match the member names.
        /// </summary>
        public const string LIVE_EVENT_STAGE = "event_stage";
        public const string LIVE_EVENT_FUNNEL = "event_funnel";
        public const string LIVE_EVENT_REWARD = "event_reward";


        //Hats
        public const string HAT_SELECTION = "hat_selection";
        public const string HAT_ID = "hat_id";
        public const string HAT = "hat";
        public const string REWARD_ID = "reward_id";

        /// <summary>
        /// Enemy types are recorded as three-letter codes. The ranged enemy and its projectile use
        /// arc and arw, which are not abbreviations of their member names, so look codes up here
        /// rather than deriving them.
        /// </summary>
        public const string ENEMY_STANDARD = "std";
        public const string ENEMY_STRONG = "str";
        public const string ENEMY_SHIELDED = "shl";
        public const string ENEMY_FAST = "fst";
        public const string ENEMY_REGENERATOR = "rgn";
        public const string ENEMY_GHOST = "gst";
        public const string ENEMY_RANGED = "arc";
        public const string ENEMY_RANGED_PROJECTILE = "arw";
    }

    /// <summary>
    /// Action names. Several equal strings in other groups: barracks, wall, forge and magic_well
    /// match Parameter, success matches Analytics and EventFunnel, and star matches Analytics.STAR
    /// and STAR_KEY. Matching on the value alone can therefore mix groups.
    /// </summary>
    public static class Event
    {
        public const string NEWGAME             = "newg";
        public const string MIDGAME             = "midg";
        public const string CLOSE               = "close";
        public const string PLAY                = "play";
        public const string RATING              = "rating";

        public const string SOUND_ON            = "sound_on";
        public const string SOUND_OFF           = "sound_off";
        public const string MUSIC_ON            = "music_on";
        public const string MUSIC_OFF           = "music_off";

        public const string BARRACKS            = "barracks";
        public const string WALL                = "wall";
        public const string FORGE               = "forge";
        public const string SETTINGS            = "settings";
        public const string STORE               = "store";
        public const string SHOP_STORE          = "shop_store";
        public const string COIN_STORE          = "coin_store";
        public const string DIAMOND_STORE       = "diamond_store";
        public const string UPGRADE_STORE       = "upgrade_store";
        public const string PAUSE               = "pause";
        public const string HOME                = "home";
        public const string RESTART             = "restart";
        public const string RESUME              = "resume";
        public const string ABOUT               = "about";
        public const string SUPPORT             = "support";
        public const string RESTORE_PURCHASE    = "restore_purchase";
        public const string UPGRADE             = "upgrade";
        public const string BUY                 = "buy";
        public const string CONVERT             = "convert";
        public const string KILL                = "kill";
        public const string IAP                 = "iap";
        public const string SELL                = "sell";
        public const string ARMY_MANAGER        = "army_manager";

        public const string STORE_OPEN          = "store_open";
        public const string ITEM_CLICKED        = "item_clicked";
        public const string CANCEL              = "cancel";
        public const string FAIL                = "fail";
        public const string SUCCESS             = "success";

        public const string POWERUP             = "powerup";
        public const string MAGIC_WELL          = "magic_well";
        public const string HERO_UNIT_INFO      = "hero_unit_info";

        public const string CHEST               = "chest";
        public const string GIFT               = "gift";
        public const string BADGE_REWARD        = "badge_reward";
        public const string END                 = "end";
        public const string REWARDED            = "rewarded";

        public const string METEOR              = "meteor";
        public const string LIGHTNING           = "lightning";

        public const string METEOR_REWARDED     = "meteor_rewarded";
        public const string LIGHTNING_REWARDED  = "lightning_rewarded";
        public const string CHEST_OPEN_REWARDED = "chest_open_rewarded";
        public const string EXTRA_GOLD_REWARDED = "extra_gold_rewarded";
        public const string TOURNAMENT          = "tournament";
        public const string TOURNAMENT_INFO     = "tournament_info";

        public const string FACEBOOK            = "facebook";
        public const string SET_NAME            = "set_name";
        public const string LEADERBOARD         = "top20";
        public const string LAST_WEEK_LEADERBOARD = "last_week";
        public const string FRIENDS_LEADERBOARD = "friends_leaderboard";
        public const string LAST_WEEK_FRIENDS_LEADERBOARD = "last_week_friends_leaderboard";

        public const string STAR                = "star";

        public const string FB_TAP = "fb_tap";

        public const string FB_CONNECT = "fb_connect";

        public const string FB_CLOSE = "fb_close";

        public const string FB_SUCCESS = "fb_success";

        public const string FB_FAIL = "fb_fail";

        /// <summary>
        /// The logout values drop the fb_ prefix used by FB_TAP through FB_FAIL just above.
        /// </summary>
        public const string FB_LOGOUT = "logout";

        public const string FB_LOGOUT_CONFIRM = "logout_confirm";

        public const string FB_LOGOUT_CANCEL = "logout_cancel";

        public const string FB_LOGOUT_CLOSE = "logout_close";

        public const string SHARE_OPEN = "share_open";

        public const string SHARE = "share";

        public const string LIVE_EVENT = "live_event";

        public const string BUY_TILI = "buy_tili";

    }

    public static class EventFunnel
    {
        public const string CLICK                = "click";
        public const string VISIBLE              = "visible";
        public const string PRE_EVENT            = "pre_event";
        public const string CONFIRM_OKAY         = "confirm_okay";
        public const string CONFIRM_CANCEL       = "confirm_cancel";
        public const string OFFLINE              = "offline";
        public const string SUCCESS              = "success";
    }

    /// <summary>
    /// These keys are PascalCase, unlike the snake_case strings elsewhere. The two _PREFIX values
    /// end in an underscore, so any text appended after them stays separated from the fixed part.
    /// </summary>
    public static class FacebookGifting
	{
		public const string GIFT_RESET_TIME  				= "GiftResetTime";
		public const string GIFT_SEND_TO_FRIEND_PREFIX		= "GiftSentToFriend_";
		public const string GIFT_COUNT_FROM_FRIEND_PREFIX	= "GiftCountFromFriend_";
        public const string LAST_ONLINE_TIME                = "LastOnlineTime";
        public const string GIFT_RECEIVED_TODAY             = "GiftReceivedToday"; 

    }

    /// <summary>
    /// IDLE2 is capitalized as Idle2 while the others are lower case. Default string equality in C#
    /// is case-sensitive, so the exact casing must be kept wherever these values are compared.
    /// </summary>
    public static class Anim
    {
        public const string GET_HIT     = "gethit";
        public const string ATTACK      = "attack";
        public const string SPECIAL     = "special";
        public const string IDLE        = "idle";
        public const string IDLE2       = "Idle2";
    }

    public static  class AdUnit
    {
        public const string REWARDED_VID = "REWARDED_VID";
        public const string INTERSTITIAL = "INTERSTITIAL";
        public const string BANNER       = "BANNER";
    }


    /// <summary>
    /// SELECTED_HAT_ID is a snake_case key name, while DEFAULT_HAT_ID is a PascalCase hat
    /// identifier value, so the two are not the same kind of string.
    /// </summary>
    public static class HatConstants
    {
        public const string SELECTED_HAT_ID = "selected_hat_id";

        public const  string DEFAULT_HAT_ID   = "HatDefault";
    }

    /// <summary>
    /// Share screen tags are lower case with no separators (chesthuntend, earnbadge), unlike the
    /// snake_case used elsewhere.
    /// </summary>
    public static class Sharing
    {
        public const string TYPE              = "sharescreen";
        public const string ACADEMY           = "academy";
        public const string CHEST_HUNT_END    = "chesthuntend";
        public const string CHEST_HUNT_POPUP  = "chesthuntpopup";
        public const string EARN_BADGE        = "earnbadge";
        public const string LAB               = "lab";
        public const string STAGE_COMPLETE    = "stagecomplete";
    }

    public const float BUTTON_TIMEOUT               = 0.1f;
    public const float CANCEL_ANIM_TIME_LASTHIT     = 7.0f;
    public const float CANCEL_ANIM_TIME_BASEDURATION= 10.0f;
    public const float CANCEL_ANIM_TIME_BYUNIT      = 0.1f;
    /// <summary>
    /// The Y thresholds are ordered UNIT_TRIGGER_Y (-10) &lt; ACTIVATE_UNIT_THRESHOLD_Y (-8.8) &lt;
    /// HERO_UNIT_THRESHOLD_Y (-8.4) &lt; DEACTIVATE_UNIT_THRESHOLD_Y (-8). Changing one value can
    /// swap that order.
    /// </summary>
    public const float ACTIVATE_UNIT_THRESHOLD_Y    = -8.8f;
    public const float ACTIVATE_UNIT_THRESHOLD_X     = 5.7f;
    public const float DEACTIVATE_UNIT_THRESHOLD_Y  = -8f;
    public const float HERO_UNIT_THRESHOLD_Y        = -8.4f;
    public const float UNIT_TRIGGER_Y               = -10f;
    public const float AUTOMATIC_FASTFORWARD_START_TIME = 5.0f;
    /// <summary>
    /// A multiplier: for example, a velocity of 10 becomes 17 when multiplied by 1.7.
    /// </summary>
    public const float AUTOMATIC_FASTFORWARD_VELOCITY_MULTIPLIER = 1.7f;
    public const int NUMBER_OF_FIXED_STAGES         = 10;
    /// <summary>
    /// Both enemy start levels, 15 and 31, lie above NUMBER_OF_FIXED_STAGES (10).
    /// </summary>
    public const int SHIELD_ENEMY_START_LEVEL       = 15;
    public const int RANGED_ENEMY_START_LEVEL       = 31;
	public const int CHEST_COST 					= 30;
    /// <summary>
    /// Multiplying the int CHEST_COST by this float gives a float, for example 30 * 0.5f = 15f.
    /// Storing the product in an int needs an explicit cast.
    /// </summary>
    public const float CHEST_REWARDED_MULTIPLIER    = 0.5f;
	public const float LAST_HIT_TIME                = 4f;
    public const int UNIT_FIRST_UPGRADE_COST        = 800;
    public const int WALL_FIRST_UPGRADE_COST        = 600;
    /// <summary>
    /// The second unit upgrade cost (400) is half the first (800). The wall's first cost sits
    /// between them at 600.
    /// </summary>
    public const int UNIT_SECOND_UPGRADE_COST       = 400;
    public const float MIN_BOUNCE_ANGLE             = 4.5f;
    public const int POWERUP_HIGHLIGHT_GRID_THRESHOLD = 1;
    public const int STORMCALLER_HIT_SIZE           = 2;
    public const float STORMCALLER_HIT_MULTIPLIER   = 0.5f;
    public const int MIN_ENEMY_COUNT_FOR_METEOR_REMINDER    = 3;
    /// <summary>
    /// The minimum enemy count for the lightning reminder (22) is far above the one for the meteor
    /// reminder (3).
    /// </summary>
    public const int MIN_ENEMY_COUNT_FOR_LIGHTNING_REMINDER = 22;
    public const int TP_CONST                       = 20;
    /// <summary>
    /// Depth values are ordered ATTACK_LINE_Z (12) &lt; UNIT_Z (13) &lt; ENEMY_Z (15). The mage
    /// positions below sit at z 10, and CHEST_ITEMS_Z is negative. ENEMY_Z and UNIT_Z are written
    /// as int literals that convert implicitly to float.
    /// </summary>
    public const float ATTACK_LINE_Z                = 12f;
    public const float ENEMY_Z                      = 15;
    public const float UNIT_Z                       = 13;
    public const float CHEST_ITEMS_Z                = - 4.25f;
    /// <summary>
    /// The four CHESTANIM_TIME values sum to 0.5 + 0.325 + 0.425 + 0.75 = 2.0, which equals
    /// CHESTANIM_HATREWARD.
    /// </summary>
    public const float CHESTANIM_TIME1              = 0.5f;
    public const float CHESTANIM_TIME2              = 0.325f;
    public const float CHESTANIM_TIME3              = 0.425f;
    public const float CHESTANIM_TIME4              = 0.75f;
    public const float CHESTANIM_HATREWARD          = 2f;
    /// <summary>
    /// The three badge animation times sum to 0.75 + 0.6 + 0.6 = 1.95.
    /// </summary>
    public const float BADGEANIM_TIME1              = 0.75f;
    public const float BADGEANIM_TIME2              = 0.6f;
    public const float BADGEANIM_TIME3              = 0.6f;
    public const int BADGE_REWARD_MULTIPLIER        = 10;
    public const int TOURNAMENT_STAR_LIMIT          = 0;
    /// <summary>
    /// A multiplier of 1 leaves a value unchanged, so 7 stars stay 7. The star limit of 0 sits
    /// below every entry of TOURNAMENT_BADGE_STAR_LIMITS.
    /// </summary>
    public const int TOURNAMENT_STAR_MULTIPLIER     = 1;
    /// <summary>
    /// As a const bool, any if statement on it has a constant condition. The compiler treats the
    /// other branch as unreachable, and flipping the value requires rebuilding the code that reads
    /// it.
    /// </summary>
    public const bool ENABLE_WEEKLY_TOURNAMENT      = true;
    public const int TOURNAMENT_TOP_RANK_COUNT      = 50;
    /// <summary>
    /// Both arrays hold five entries: the star limits rise 50, 200, 400, 650, 1000, while the
    /// rewards fall 250, 200, 150, 100, 50. Keep the lengths equal if the two arrays are read by
    /// the same index. readonly fixes only the array reference, so an assignment such as
    /// TOURNAMENT_BADGE_REWARDS[0] = 0 still changes the value for every reader.
    /// </summary>
    public static readonly int[] TOURNAMENT_BADGE_STAR_LIMITS = new int[]{50, 200, 400, 650, 1000};
    public static readonly int[] TOURNAMENT_BADGE_REWARDS       = new int[]{250, 200, 150, 100, 50};

    /// <summary>
    /// Vector3 is a struct and cannot be const, so these fields are static readonly, and their
    /// components cannot be assigned through the readonly field. The two mage positions share x 0
    /// and z 10 and differ only in y (-11.38 against -6.66).
    /// </summary>
    public static readonly Vector3 MAGE_DEFAULT_POSITION = new Vector3(0,-11.38f, 10);
    public static readonly Vector3 MAGE_MAIN_MENU_POSITION = new Vector3(0,-6.66f, 10);

    /// <summary>
    /// 3 * 60 * 60 folds at compile time to 10800, which is three hours when counted in seconds.
    /// </summary>
    public const  int              CHEST_DURATION        = 3 * 60 * 60;

    public const float UNIT_START_FORCE = 75f;

	/// <summary>
	/// Only the y component is non-zero. INDICATOR_DIFF below is the zero vector, so adding it
	/// leaves a position unchanged.
	/// </summary>
	public static readonly Vector3 ATTACK_LINE_DIFF = new Vector3(0,2.5f,0);
    public static readonly Vector3 INDICATOR_DIFF =  new Vector3(0,0,0);

    public const int FACEBOOK_MAX_GIFT = 10;

    /// <summary>
    /// The per-friend limit equals the overall limit FACEBOOK_MAX_GIFT; both are 10.
    /// </summary>
    public const int FACEBOOK_MAX_GIFT_EACH_FRIEND = 10;

    public const bool IS_FACEBOOK_DAILY_RESET = true;
    
    /// <summary>
    /// 5 * 60 = 300, which is five minutes if read as seconds. The long type lets it be added to
    /// other long values without a cast.
    /// </summary>
    public const long FACEBOOK_GIFT_RESET_TIME=5*60;
	
    public const int FACEBOOK_TIMEOUT_TIME = 12;

    public const float FACEBOOK_REFRESH_INTERVAL=5.0f;

    /// <summary>
    /// Neither const nor readonly: any code can reassign it at run time, and every later read sees
    /// the new value. For the same reason it cannot be used where a constant expression is
    /// required.
    /// </summary>
    public static float KEY_GAIN_TUTORIAL_DELAY = 1.0f;

    public const int NE_FPS = 10;
    public const int SE_FPS = 10;
    public const int B_FPS = 50;

    /// <summary>
    /// 7.0f / 8.0f folds to 0.875. Written with int literals, 7 / 8 would be integer division and
    /// give 0.
    /// </summary>
    public const float SAFE_SPACE_SCREEN_TOP = 7.0f / 8.0f;

    /// <summary>
    /// A mutable static like KEY_GAIN_TUTORIAL_DELAY, so reassigning it at run time affects every
    /// reader.
    /// </summary>
    public static int INPUT_SMOOTHING = 5;

    public const int REVIEW_REQUEST_LEVEL = 50;

   
    //Saga Map
    public const int REGION_PER_ADVANCEMENT         = 2;
    public const int EXTRA_REGION_DISPLAY_NEXT_REGION = 1;
    public const float SAGA_MAP_ACTIVE_SCALE = 1.5f;
    public const float SAGA_MAP_PLAYER_MOVE_TIME = 0.65f;
    public const float SAGA_MAP_SCROLL_ANIMATION_MIN_TIME = 1f;
    public const float SAGA_MAP_SCROLL_ANIMATION_MAX_TIME = 2.5f;
    public const float CLOUDS_CLEAR_TIME = 0.5f;
    public const float CLOUDS_CLEAR_VARIANCE = 0.7f;
    /// <summary>
    /// CLOUDS_CLEAR_GAP (1200) is on a far larger scale than the other saga map values, which all
    /// lie between 0.5 and 2.5.
    /// </summary>
    public const float CLOUDS_CLEAR_GAP = 1200f;

    // - Saga Map -




    public static class LiveEventConstants
    {
        public const float REFRESH_INTERVAL = 3f;

        public const int  SEE_LEVEL_REQUIREMENT = 3;

        /// <summary>
        /// The level for seeing live events (3) is below the level for joining them (10).
        /// </summary>
        public const int JOIN_LEVEL_REQUIREMENT = 10;

        /// <summary>
        /// These reward type strings equal Analytics.GOLD and Analytics.DIAMOND.
        /// </summary>
        public const string REWARD_GOLD = "gold";

        public const string REWARD_DIAMOND = "diamond";
    }



    /// <summary>
    /// Storage key names run from here through HAT_UNLOCK_PREFIX_KEY. If values are persisted under
    /// these strings, changing one leaves anything saved under the old string unread.
    /// HIGH_SCORE_KEY and STAR_KEY repeat Analytics.HIGHSCORE and Analytics.STAR.
    /// </summary>
    public const string SCORE_KEY = "score";
    public const string HIGH_SCORE_KEY = "highscore";
    public const string TUTORIAL_COMPLETED_KEY = "tutorial";
    public const string GAME_INDEX_KEY = "game_index";
    public const string TUTORIAL_INDEX_KEY = "tutorialindex";
    public const string TEMP_SCORE_KEY = "tempscore";
    public const string SAVE_GAME_KEY = "savegame";
    public const string SAVE_ANALYTICS_KEY = "saveanalytics";
    public const string STAR_KEY = "star";
    public const string HAS_ACTIVE_CHEST_KEY = "hasactivechest";
    public const string CHEST_UNLOCK_START_KEY = "chestunlockstart";
    public const string HAS_LEVELED_UP_KEY = "hasleveledup";
    public const string PENDING_VERIFICATION = "pendingverification";
    public const string TRY_SYNC_DIDIAP = "trysyncdidiap";
    public const string UPDATE_STAGE_KEY = "updatestage";
    /// <summary>
    /// Both prefix keys end in an underscore, so text appended after them stays separate from the
    /// fixed part.
    /// </summary>
    public const string REGION_UNLOCK_PREFIX_KEY = "regionunlockat_";
    public const string HAT_UNLOCK_PREFIX_KEY = "hatunlockstatus_";

    public const string SHARE_TEXT = "Beat my score! #bounzygame http://share.example";

    public const string SEND = "send";
    public const string RECEIVE = "receive";
    public const string TIMER = "timer";

    public const string LIVE_EVENT_NAME_KEY = "liveeventnamekey";

    /// <summary>
    /// The three dropped-chest names share one prefix and differ only in their final word.
    /// </summary>
    public const string CHEST_DROPPED_DEFAULT = "BW_Chest_InGame";
    public const string CHEST_DROPPED_GOLD = "BW_Chest_Gold";
    public const string CHEST_DROPPED_DIAMOND = "BW_Chest_Diamond";
}
