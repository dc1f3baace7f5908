// Stand-in for the UnityEngine.UI.Extensions plug-in namespace (imported by the code; none of its types is used).
namespace UnityEngine.UI.Extensions
{
	public static class UIExtensionsInfo
	{
	}
}
