/*
 * Builds world data for a stage. The plain overload uses an empty event id and the regular stage
 * rules; the other builds an event stage from the named event's data.
 */
namespace BrataRen.Bounzy
{
    public static class WorldFactory
    {
        public static WorldData CreateNew(int stageLevel)
        {
            return new WorldData
            {
                eventId = string.Empty,
                stage = StageFactory.CreateStage(stageLevel)
            };
        }

        public static WorldData CreateNew(int stageLevel, int eventLevel, string eventId)
        {
            return new WorldData
            {
                eventId = eventId,
                stage = StageFactory.CreateStage(stageLevel, eventLevel, eventId)
            };
        }
    }
}
