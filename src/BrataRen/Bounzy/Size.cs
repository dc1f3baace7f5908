/*
 * Integer width and height pair, used for enemy grid size.
 */
namespace BrataRen.Bounzy
{
    public struct Size
    {
        public int width;
        public int height;

        public Size(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
