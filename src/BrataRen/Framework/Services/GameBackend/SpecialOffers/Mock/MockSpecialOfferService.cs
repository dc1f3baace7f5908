/*
 * Implements ISpecialOfferService with no offers: every request reports through onError that
 * none is available.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.SpecialOffers.Mock
{
	public class MockSpecialOfferService : ISpecialOfferService
	{
		public MockSpecialOfferService() { }

		public void GetSpecialOffer(Action<SpecialOffer> onSuccess, Action<GameBackendServiceException> onError, bool getFromCacheWhenPossible = true)
		{
			onError(new GameBackendServiceException("No special offer is available."));
		}
	}
}
