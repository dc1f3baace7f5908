/// <summary>
/// Sound effect and music keys as string constants; NONE maps to the key "none". IN_GAME_MUSIC and
/// MENU_MUSIC name music tracks rather than effects. All keys are lowercase. Hero keys such as
/// hotshot_enter join the hero and the action with an underscore, while the other keys run their
/// words together, so no single rule builds a key from a name. Because these are const, their
/// values are copied into calling code when it compiles, so changing one means rebuilding
/// everything that uses it.
/// </summary>
public static class Effect
{
	public const string NONE = "none";
	public const string UI_TAP = "uitap";
	public const string PLAY = "play";
	public const string NEW_HIGHSCORE = "newhighscore";
	public const string HIT_WALL = "hitwall";
	public const string ENEMY_HIT = "enemyhit";
	public const string ENEMY_DESTROYED = "enemydestroyed";
	public const string LEVEL_WON = "levelwon";
	public const string LEVEL_LOST = "levellost";
	public const string LEVEL_UP = "levelup";
	public const string PURCHASE_SUCCESSFUL = "purchasesuccessful";
	public const string PURCHASE_FAILED = "purchasefailed";
	public const string UNIT_BOUGHT = "unitbought";
	public const string UNIT_SOLD = "unitsold";
	public const string UPGRADE_SUCCESSFUL = "upgradesuccessful";
	public const string IN_GAME_MUSIC = "ingamemusic";
	public const string MENU_MUSIC = "menumusic";
	public const string ENEMY_FIRE = "enemyfire";
	public const string WALL_DAMAGE = "walldamage";
	public const string METEOR_STRIKE_START = "meteorstrikestart";
	public const string METEOR_STRIKE_HIT = "meteorstrikehit";
	public const string LIGHTNING_STRIKE = "lightningstrike";
	public const string HOTSHOT_ENTER = "hotshot_enter";
	public const string HOTSHOT_HIT = "hotshot_hit";
	public const string JUGGERNAUT_ENTER = "juggernaut_enter";
	public const string JUGGERNAUT_HIT = "juggernaut_hit";
	public const string KAMIKAZE_HIT = "kamikaze_hit";
	public const string KAMIKAZE_READY = "kamikaze_ready";
	public const string NINJA_ENTER = "ninja_enter";
	public const string NINJA_HIT = "ninja_hit";
	public const string POISON_IVY_ENTER = "poison_ivy_enter";
	public const string POISON_IVY_HIT = "poison_ivy_hit";
	public const string POISON_IVY_TOUCH = "poison_ivy_touch";
	public const string STORMCALLER_ENTER = "stormcaller_enter";
	public const string STORMCALLER_HIT = "stormcaller_hit";
	public const string KEY_DROPPED = "keydropped";
	public const string CHEST_DROPPED = "chestdropped";
	public const string CHEST_APPEAR = "chestappear";
	public const string CHEST_UNLOCKED = "chestunlocked";
	public const string MAGIC = "magic";
	public const string ENEMY_ENTER = "enemyenter";
	public const string BOSS_KILL = "bosskill";
	public const string CANCEL_ATTACK = "cancelattack";
	public const string PRIZE_COUNT = "prizecount";
	public const string SPELL_NOTIFICATION = "spellnotification";
	public const string SPELL_UPGRADE = "spellupgrade";
	public const string BADGE_SCREEN = "badgescreen";
	public const string TOURNAMENT_SCREEN = "tournamentscreen";
	public const string DIAMOND_GAIN = "diamondgain";
	public const string CLOUDS = "clouds";
	public const string CLOUDS_SUCCESS = "cloudssuccess";
	public const string MAGE_MOVING = "magemoving";
	public const string SHIELD_HIT = "shieldhit";
	public const string DARK_HEALING = "darkhealing";
    public const string NINJA_MOVING = "ninjamoving";
    public const string GHOST = "ghost";
}
