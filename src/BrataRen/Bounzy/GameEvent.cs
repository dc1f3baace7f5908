/*
 * Game event keys: status changed, first unit returned, and END.
 */
namespace BrataRen.Bounzy
{
    public enum GameEvent
    {
        GAME_STATUS_CHANGED = 0,
        FIRST_UNIT_RETURNED = 1,
        END = 2
    }
}
