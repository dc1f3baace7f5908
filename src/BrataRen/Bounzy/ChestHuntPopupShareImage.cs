/*
 * The share picture for the tournament popup; its prefab holds all it shows, so Setup needs no data.
 */
namespace BrataRen.Bounzy
{
    public class ChestHuntPopupShareImage : ShareImage
    {
    }
}
