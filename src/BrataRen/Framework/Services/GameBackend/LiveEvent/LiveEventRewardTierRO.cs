namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains the data associated to one tier of a Live Event Reward
    /// </summary>
    public class LiveEventRewardTierRO
    {
        public LiveEventRewardTierRO()
        {
        }
    }
}
