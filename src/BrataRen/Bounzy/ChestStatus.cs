namespace BrataRen.Bounzy
{
    public enum ChestStatus
    {
        NO_CHEST_TO_UNLOCK = 0,
        READY_TO_UNLOCK = 1,
        UNLOCKING = 2,
        UNLOCKED = 3,
        NO_CONNECTION = 4
    }
}
