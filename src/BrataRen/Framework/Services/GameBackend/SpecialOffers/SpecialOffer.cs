/*
 * A special offer the backend can hand out.
 */
namespace BrataRen.Framework.Services.GameBackend.SpecialOffers
{
	public class SpecialOffer
	{
	}
}
