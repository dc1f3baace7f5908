/*
 * Implements analytics by logging alone: start, destroy, revenue tracking and event tracking each
 * write a custom-level line in the mock log colour, and nothing else is sent. All output goes
 * through one log writer created for the service's context name, and GetLogger builds a new one
 * from the runtime type if that field is ever null.
 */
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Logger;
using UnityEngine;

namespace BrataRen.Framework.Services.Analytics
{
    public static class AnalyticsServiceConstants
    {
        /// <summary>
        /// Context name used to obtain the log writer for this service.
        /// </summary>
        public static readonly string CONTEXT_NAME = "AnalyticsService";

        public static readonly string APPLICATION_ID = "ApplicationId";
        public static readonly string ENVIRONMENT = "Environment";
    }

    public class AnalyticsService : IAnalytics
    {

       LogWriter logWriter = GGLogger.GetLogWriter(AnalyticsServiceConstants.CONTEXT_NAME);

        public void Awake()
        {
        }

        public void Start()
        {
            GetLogger().Log(LogLevel.Custom, $"Mock Analytics starting.", GGLogger.DEFAULT_MOCK_LOG_COLOR);
        }

        public void Destroy()
        {
            // mock log
            GetLogger().Log(LogLevel.Custom, $"Mock Analytics destroying.", GGLogger.DEFAULT_MOCK_LOG_COLOR);

        }

        /// <summary>
        /// Logs the amount and always returns null; the parameters are ignored.
        /// </summary>
        public object CreateServerRevenueEvent(int i_amount, Dictionary<string, string> i_parameters = null)
        {
            GetLogger().Log(LogLevel.Custom, $"Creating Server Revenue Event: {i_amount}", GGLogger.DEFAULT_MOCK_LOG_COLOR);
            return null;
        }

        public void TrackRevenue(int amount, Dictionary<string, string> parameters = null)
        {
            // mock log
            GetLogger().Log(LogLevel.Custom, $"Tracking Revenue: {amount}", GGLogger.DEFAULT_MOCK_LOG_COLOR);
        }

        /// <summary>
        /// Logs the event name together with the event data serialized to JSON.
        /// </summary>
        public void TrackEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            // mock log
            GetLogger().Log(LogLevel.Custom, $"Tracking Event: {eventName} || Details: {Json.Serialize(eventData)}", GGLogger.DEFAULT_MOCK_LOG_COLOR);
        }

        /// <summary>
        /// Creates a writer only when the field is null; otherwise it returns the context-named
        /// writer from the field initializer.
        /// </summary>
        protected LogWriter GetLogger()
        {
            if (logWriter == null)
            {
                logWriter = GGLogger.GetLogWriter(this.GetType(), forceStack: false);
            }
            return logWriter;
        }
    }
}
