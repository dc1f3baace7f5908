/*
 * Analytics provider that records named events and revenue amounts. Each call takes optional
 * string-to-string parameters that default to null. CreateServerRevenueEvent returns its revenue
 * event as an untyped object.
 */
using System.Collections.Generic;
using BrataRen.Framework.Services;

namespace BrataRen.Framework.Services.Analytics
{
    public interface IAnalytics : IProvider
    {
        object CreateServerRevenueEvent(int i_amount, Dictionary<string, string> i_parameters = null);

        void TrackRevenue(int amount, Dictionary<string, string> parameters = null);

        void TrackEvent(string eventName, Dictionary<string, string> eventData = null);
    }
}
