/*
 * The share picture for the tournament's end; its prefab holds all it shows, so Setup needs no data.
 */
namespace BrataRen.Bounzy
{
    public class ChestHuntEndShareImage : ShareImage
    {
    }
}
