/*
 * Holds the game's sound assets as one ScriptableObject: an array of alternative clips for each
 * sound effect, and one clip for each of two music tracks. When Unity enables the asset, OnEnable
 * builds a string-keyed map over the effect arrays. GetEffectClip uses that map to pick one clip
 * from an array at random, so every variant in the array can be heard. GetMusic selects a track
 * from a Music value without using the map, so it does not depend on OnEnable having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioData : ScriptableObject 
{
    /// <summary>
    /// This field is not in the effect map: the "none" key maps to null instead, so looking up
    /// "none" returns no clip rather than this field.
    /// </summary>
    public AudioClip None;
    public AudioClip[] UI_TAP;
    public AudioClip[] PLAY;
    public AudioClip[] NEW_HIGHSCORE;
    public AudioClip[] HIT_WALL;
    public AudioClip[] ENEMY_HIT;
    public AudioClip[] ENEMY_DESTROYED;
    public AudioClip[] LEVEL_WON;
    public AudioClip[] LEVEL_UP;
    public AudioClip[] LEVEL_LOST;
    public AudioClip[] PURCHASE_SUCCESSFUL;
    public AudioClip[] PURCHASE_FAILED;
    public AudioClip[] UNIT_BOUGHT;
    public AudioClip[] UNIT_SOLD;
    public AudioClip[] UPGRADE_SUCCESSFUL;
    public AudioClip[] ENEMY_FIRE;
    public AudioClip[] WALL_DAMAGE;
    public AudioClip[] METEOR_STRIKE_HIT;
    public AudioClip[] METEOR_STRIKE_START;
    public AudioClip[] LIGHTNING_STRIKE;
    public AudioClip[] HOTSHOT_ENTER;
    public AudioClip[] HOTSHOT_HIT;
    public AudioClip[] JUGGERNAUT_ENTER;
    public AudioClip[] JUGGERNAUT_HIT;
    public AudioClip[] KAMIKAZE_HIT;
    public AudioClip[] KAMIKAZE_READY;
    public AudioClip[] NINJA_ENTER;
    public AudioClip[] NINJA_HIT;
    public AudioClip[] POISON_IVY_ENTER;
    public AudioClip[] POISON_IVY_HIT;
    public AudioClip[] POISON_IVY_TOUCH;
    public AudioClip[] STORMCALLER_ENTER;
    public AudioClip[] STORMCALLER_HIT;
    public AudioClip[] KEY_DROPPED;
    public AudioClip[] CHEST_DROPPED;
    public AudioClip[] CHEST_APPEAR;
    public AudioClip[] CHEST_UNLOCKED;
    public AudioClip[] MAGIC;
    public AudioClip[] ENEMY_ENTER;
    public AudioClip[] BOSS_KILL;
    public AudioClip[] CANCEL_ATTACK;
    public AudioClip[] PRIZE_COUNT;
    public AudioClip[] SPELL_NOTIFICATION;
    public AudioClip[] SPELL_UPGRADE;
    public AudioClip[] BADGE_SCREEN;
    public AudioClip[] TOURNAMENT_SCREEN;
    public AudioClip[] DIAMOND_GAIN;
    public AudioClip[] CLOUDS;
    public AudioClip[] CLOUDS_SUCCESS;
    public AudioClip[] MAGE_MOVING;
    public AudioClip[] SHIELD_HIT;
    public AudioClip[] DARK_HEALING;
    public AudioClip[] NINJA_MOVING;
    public AudioClip[] GHOST;
    public AudioClip IN_GAME_MUSIC;
    public AudioClip MENU_MUSIC;

    /// <summary>
    /// Keys are exact, case-sensitive strings. Some use underscores ("hotshot_enter") and others
    /// run words together ("enemyhit"), so a caller must pass the exact spelling listed in
    /// OnEnable.
    /// </summary>
    private Dictionary<string, AudioClip[]> effectToClipMap;

    void OnEnable()
    {
        // The map keeps the array references the fields hold at this moment. Later changes to an
        // array's elements show up in lookups, but assigning a new array to a field is not seen
        // until OnEnable runs again.
        effectToClipMap = new Dictionary<string, AudioClip[]>()
        {
            { "none", null },
            { "uitap", UI_TAP },
            { "play", PLAY },
            { "newhighscore", NEW_HIGHSCORE },
            { "hitwall", HIT_WALL },
            { "enemyhit", ENEMY_HIT },
            { "enemydestroyed", ENEMY_DESTROYED },
            { "levelwon", LEVEL_WON },
            { "levelup", LEVEL_UP },
            { "levellost", LEVEL_LOST },
            { "purchasesuccessful", PURCHASE_SUCCESSFUL },
            { "purchasefailed", PURCHASE_FAILED },
            { "unitbought", UNIT_BOUGHT },
            { "unitsold", UNIT_SOLD },
            { "upgradesuccessful", UPGRADE_SUCCESSFUL },
            { "enemyfire", ENEMY_FIRE },
            { "walldamage", WALL_DAMAGE },
            { "meteorstrikehit", METEOR_STRIKE_HIT },
            { "meteorstrikestart", METEOR_STRIKE_START },
            { "lightningstrike", LIGHTNING_STRIKE },
            { "hotshot_enter", HOTSHOT_ENTER },
            { "hotshot_hit", HOTSHOT_HIT },
            { "juggernaut_enter", JUGGERNAUT_ENTER },
            { "juggernaut_hit", JUGGERNAUT_HIT },
            { "kamikaze_hit", KAMIKAZE_HIT },
            { "kamikaze_ready", KAMIKAZE_READY },
            { "ninja_enter", NINJA_ENTER },
            { "ninja_hit", NINJA_HIT },
            { "poison_ivy_enter", POISON_IVY_ENTER },
            { "poison_ivy_hit", POISON_IVY_HIT },
            { "poison_ivy_touch", POISON_IVY_TOUCH },
            { "stormcaller_enter", STORMCALLER_ENTER },
            { "stormcaller_hit", STORMCALLER_HIT },
            { "keydropped", KEY_DROPPED },
            { "chestdropped", CHEST_DROPPED },
            { "chestappear", CHEST_APPEAR },
            { "chestunlocked", CHEST_UNLOCKED },
            { "magic", MAGIC },
            { "enemyenter", ENEMY_ENTER },
            { "bosskill", BOSS_KILL },
            { "cancelattack", CANCEL_ATTACK },
            { "prizecount", PRIZE_COUNT },
            { "spellnotification", SPELL_NOTIFICATION },
            { "spellupgrade", SPELL_UPGRADE },
            { "badgescreen", BADGE_SCREEN },
            { "tournamentscreen", TOURNAMENT_SCREEN },
            { "diamondgain", DIAMOND_GAIN },
            { "clouds", CLOUDS },
            { "cloudssuccess", CLOUDS_SUCCESS },
            { "magemoving", MAGE_MOVING },
            { "shieldhit", SHIELD_HIT },
            { "darkhealing", DARK_HEALING },
            { "ninjamoving", NINJA_MOVING },
            { "ghost", GHOST },
        };
    }

    public AudioClip GetEffectClip(string effect)
    {
        // The dictionary indexer throws KeyNotFoundException for any string not added in OnEnable.
        // If this runs before OnEnable, the map itself is still null.
        AudioClip[] clips = effectToClipMap[effect];
        // This covers the "none" key and any effect whose array is unassigned or empty in the
        // asset; the caller gets null and should play nothing.
        if (clips == null || clips.Length == 0)
            return null;
        // The integer overload of Random.Range excludes its upper bound, so with 3 clips the index
        // is 0, 1 or 2 and never goes out of range.
        return clips[Random.Range(0, clips.Length)];
    }

    public AudioClip GetMusic(Music music)
    {
        switch (music)
        {
            case Music.InGame:
                return IN_GAME_MUSIC;
            case Music.Menu:
                return MENU_MUSIC;
            // Any Music value other than Menu falls back to the in-game track.
            default:
                return IN_GAME_MUSIC;
        }
    }
}
