/*
 * Pairs a live event record with its current stage, start stage and completion flag.
 */
using BrataRen.Framework.Services.GameBackend.LiveEvent;

namespace BrataRen.Bounzy
{
    public class LiveEventData
    {
        public LiveEventRO ro;
        public int stage;
        public int startStage;
        public bool isCompleted;
    }
}
