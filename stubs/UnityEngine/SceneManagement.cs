// Stand-in for UnityEngine.SceneManagement: the game has one scene and calls nothing here; the namespace is imported.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
