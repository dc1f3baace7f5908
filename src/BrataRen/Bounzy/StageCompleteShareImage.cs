/*
 * The share picture for a completed stage; its prefab holds all it shows, so Setup needs no data.
 */
namespace BrataRen.Bounzy
{
    public class StageCompleteShareImage : ShareImage
    {
    }
}
