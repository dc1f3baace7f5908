/*
 * A cell position in the enemy grid: column x and row y.
 */
namespace BrataRen.Bounzy
{
    public struct Index
    {
        public int x;
        public int y;

        public Index(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
