// Stand-in for UnityEngine.SocialPlatforms: imported by the game, nothing in it is used.
namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope
	{
		Today = 0,
		Week = 1,
		AllTime = 2
	}
}
