/*
 * Fetches a SpecialOffer. getFromCacheWhenPossible defaults to true, so a caller passes false to
 * skip the cache.
 */
using System;
using BrataRen.Framework.Services.GameBackend.SpecialOffers;

namespace BrataRen.Framework.Services.GameBackend.SpecialOffers
{
    public interface ISpecialOfferService
    {
        void GetSpecialOffer(Action<SpecialOffer> onSuccess, Action<GameBackendServiceException> onError, bool getFromCacheWhenPossible = true);
    }
}
