// Stand-in for the ArabicSupport plug-in namespace: imported by the code, none of its members is called.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
	}
}
