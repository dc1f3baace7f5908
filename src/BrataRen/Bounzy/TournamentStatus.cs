/*
 * Tournament states: resume, end or notification.
 */
namespace BrataRen.Bounzy
{
    public enum TournamentStatus
    {
        RESUME = 0,
        END = 1,
        NOTIFICATION = 2
    }
}
