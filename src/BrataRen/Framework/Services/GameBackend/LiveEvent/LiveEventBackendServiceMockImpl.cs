using System;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// A mock implementation of the LiveEvent Service.
    /// </summary>
    public partial class LiveEventBackendServiceMockImpl : ILiveEventBackendService
    {
        public LiveEventBackendServiceMockImpl()
        {
        }

        //================================================================================
        // ILiveEventBackendService
        //================================================================================

        /// <summary>
        /// Gets the LiveEvent currently running.
        /// </summary>
        /// <param name="onSuccess">Success delegate called when the operation is completed successfully.</param>
        /// <param name="onError">Error delegate called when there is an error during the operation.</param>
        public void GetActiveLiveEvent(Action<LiveEventRO> onSuccess, Action<GameBackendServiceException> onError)
        {
            LiveEventRO mockedEvent = new LiveEventRO("OneThousandOneNights", "A test event", "Enter the test event to win test prizes", true, EnumLiveEventStatus.STARTED, "Android", "bouncywarriorsi", "2.5.0", 1503619200L, 1509321600L, 1506729600L, (LiveEventRewardRO)null, (LiveEventGachaRO)null, "icon", (System.Collections.Generic.Dictionary<int, string>)null, (string)null);
            if (onSuccess != null)
            {
                onSuccess(mockedEvent);
            }
        }
        /// <summary>
        /// Tells whether the given LiveEvent is active.
        /// </summary>
        /// <param name="i_id">The name of the LiveEvent entry to look for.</param>
        /// <param name="onSuccess">Success delegate called when the operation is completed successfully.</param>
        /// <param name="onError">Error delegate called when there is an error during the operation.</param>
        public void IsLiveEventActive(string i_id, Action<bool> onSuccess, Action<GameBackendServiceException> onError)
        {
            if (onSuccess != null)
            {
                onSuccess(true);
            }
        }
    }
}
