/*
 * Gathers fixed game-balance numbers (currency rewards, stamina limits, unit life and a unit
 * range) and the string IDs of the enemy types. GetType turns such an ID into the matching
 * enemyType value.
 */
using UnityEngine;



public class ConstData
{
    public const int ChestDropMinHardCurrency = 1;
    public const int ChestDropMaxHardCurrency = 4;
    public const int HardCurrencyPerTili = 10;

    public const int TILI_DEFAULT = 10;
    public const int TILI_ADDMAX = 5;
    public const int TILI_MAX = 10;
    public const int TILI_ADDTIME = 1800;

    public const int SignChestSoftCurrency_min = 200;
    public const int SignChestSoftCurrency_max = 400;
    public const int SignChestHardCurrency_min = 2;
    public const int SignChestHardCurrency_max = 8;

    public const int FrountUnitLife = 10;
    public const int BackUnitLife = 10;

    public const int GetUnitRange = 15;


    public const string enemy_standard = "standard";
    public const string enemy_strong = "strong";
    public const string enemy_superstrong = "superstrong";
    public const string enemy_kulou = "kulou";
    public const string enemy_huoyuansu = "huoyuansu";
    public const string enemy_yanmo = "yanmo";
    public const string enemy_shitou = "shitou";
    public const string enemy_heilong = "BlackDragon";
    public const string enemy_honglong = "RedDragon";

    /// <summary>
    /// Matching is exact and case-sensitive, so "Standard" or "blackdragon" do not match. An
    /// unknown or null string falls through to et_none rather than throwing.
    /// </summary>
    public static ConstData.enemyType GetType(string type)
    {
        switch (type)
        {
            case ConstData.enemy_standard:
                return enemyType.et_standard;
            case ConstData.enemy_strong:
                return enemyType.et_strong;
            case ConstData.enemy_superstrong:
                return enemyType.et_superstrong;
            case ConstData.enemy_kulou:
                return enemyType.et_kulou;
            case ConstData.enemy_huoyuansu:
                return enemyType.et_huoyuansu;
            case ConstData.enemy_yanmo:
                return enemyType.et_yanmo;
            case ConstData.enemy_shitou:
                return enemyType.et_shitou;
            case ConstData.enemy_heilong:
                return enemyType.et_heilong;
            case ConstData.enemy_honglong:
                return enemyType.et_honglong;
            default:
                break;
        }
        return enemyType.et_none;
    }

    /// <summary>
    /// Unlike the constants above, this is a mutable static field, so code elsewhere can change it
    /// at run time; it starts as false.
    /// </summary>
    public static bool SUPORT_IAP = false;

    public enum enemyType
    {
        et_none,
        /// <summary>
        /// et_none is implicitly 0 and et_standard is set to 1, so the rest count up from there:
        /// et_strong is 2 and et_honglong is 9.
        /// </summary>
        et_standard = 1,
        et_strong,
        et_superstrong,
        et_kulou,
        et_huoyuansu,
        et_yanmo,
        et_shitou,
        et_heilong,
        et_honglong
    }



}
