/*
 * Difficulty levels from Easy to Hard, with Default last at 3.
 */
namespace BrataRen.Bounzy
{
    public enum EnemyDifficulty
    {
        Easy = 0,
        Normal = 1,
        Hard = 2,
        Default = 3
    }
}
