/*
 * Always returns a new MockSpecialOfferService after passing a notice to
 * GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.SpecialOffers.Mock;

namespace BrataRen.Framework.Services.GameBackend.SpecialOffers
{
	public static class SpecialOfferFactory
	{
		public static ISpecialOfferService GetSpecialOfferServiceAdapter(String type = null)
		{
			GameBackendService.LogMock ("[SpecialOfferFactory] Using the mock adapter for special offers.");

			return new MockSpecialOfferService ();
		}
	}
}
