// Stand-in for the DOTween plug-in namespace (DG.Tweening): imported by the code, none of its members is called.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
