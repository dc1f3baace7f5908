/*
 * Tournament contract: authenticate, prepare leaderboards and refresh, then read availability,
 * weekly or not, and the remaining days and minutes. It also reads the player's score and ranks,
 * and the global, around-me, social and last-week leaderboards as TournamentUserData arrays. Score
 * changes arrive as plain ints through AddScore or SetScore.
 */
using BrataRen.Framework.Services;

public interface ITournamentService : IProvider
{
    bool IsTournamentAvailable();

    bool IsSocialTournamentAvailable();
    
    bool IsTournamentWeekly();

    void Authenticate();

    void PrepareLeaderBoards();

    void Refresh();

    void UpdatePlayerProfileData();

    void CheckForTournamentSession();

    void SetName(string playerName);

    void AddScore(int score);

    void SetScore(int score);

    int GetScore();

    int GetRemainingDayCount();

    int GetRemainingMinuteCount();

    TournamentUserData[] GetLeaderBoard();

    TournamentUserData[] GetLastWeekLeaderBoard();

    TournamentUserData[] GetAroundMeLeaderBoard();

    TournamentUserData[] GetSocialLeaderBoard();

    TournamentUserData[] GetSocialLastWeekLeaderBoard();

    int GetLastWeekLeaderBoardRank();

    int GetLeaderBoardRank();

    int GetAroundMeLeaderBoardRank();

    int GetSocialLeaderBoardRank();

    TournamentUserData GetPlayerLastWeek();
}
