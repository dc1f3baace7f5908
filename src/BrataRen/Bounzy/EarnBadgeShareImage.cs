/*
 * The share picture for a newly earned badge; its prefab holds all it shows, so Setup needs no data.
 */
namespace BrataRen.Bounzy
{
    public class EarnBadgeShareImage : ShareImage
    {
    }
}
