/*
 * Where on the screen a banner ad is placed.
 */
namespace BrataRen.Framework.Services.Advertising
{
    public enum BannerPosition
    {
        BottomCenter
    }
}
