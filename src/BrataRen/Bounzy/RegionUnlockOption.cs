/*
 * A region is either unlocked by default or unlocked at a player stage.
 */
namespace BrataRen.Bounzy
{
    public enum RegionUnlockOption
    {
        unlockedByDefault = 0,
        unlocksAtPlayerStage = 1
    }
}
