/*
 * Spawn ratio for one enemy type in one region, with a cap on how many may be present at once.
 */
namespace BrataRen.Bounzy
{
    public struct SpawnProbability
    {
        public string type;
        public int region;
        public float ratio;
        public int maxConcurrentAmount;
    }
}
