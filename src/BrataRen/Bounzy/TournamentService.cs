/*
 * Runs the weekly star tournament on the game backend. It owns six leaderboards (current and last
 * week; overall, around the player and social), tracks the player's star score and badges, and
 * raises GameEvents as data arrives. Awake must run first, since it builds the boards and wires
 * their callbacks. PrepareLeaderBoards checks for a new week, then fetches the boards that the
 * login state allows. Scores are applied to local stars before they are sent.
 */
using System;
using UnityEngine;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.GameBackend;

namespace BrataRen.Bounzy
{
  public class TournamentService : ITournamentService, IProvider
  {
    TournamentLeaderboard _leaderboardNormal;
    TournamentLeaderboard _leaderboardLastWeek;
    TournamentLeaderboard _leaderboardAroundMe;
    TournamentLeaderboard _leaderboardLastWeekAroundMe;
    TournamentLeaderboard _leaderboardSocial;
    TournamentLeaderboard _leaderboardSocialLastWeek;
    int _userScore;
    int _attemptedScore;
    string _tournamentName;
    bool _isWeekly = true;
    bool _firstFetch = true;
    string _country;
    string _attemptedPlayerName;

    public TournamentService() { }

    public void Awake()
    {
      _isWeekly = true;

      if (_isWeekly)
      {
        _tournamentName = "local_overall_resetWeekly";
      }
      else
      {
        _tournamentName = "local_overall_resetDaily";
      }

      // The second argument is 0 for current boards and 1 for last-week ones; the third is true
      // for around-me boards and the fifth for social ones, matching the labels.
      _leaderboardNormal = new TournamentLeaderboard(_tournamentName, 0, false, false, false, "Leaderboard Normal");
      _leaderboardAroundMe = new TournamentLeaderboard(_tournamentName, 0, true, false, false, "Leaderboard Normal Around Me");
      _leaderboardLastWeek = new TournamentLeaderboard(_tournamentName, 1, false, false, false, "Leaderboard Normal Last Week");
      _leaderboardLastWeekAroundMe = new TournamentLeaderboard(_tournamentName, 1, true, false, false, "Leaderboard Normal Last Week Around Me");
      _leaderboardSocial = new TournamentLeaderboard(_tournamentName, 0, false, false, true, "Leaderboard Social");
      _leaderboardSocialLastWeek = new TournamentLeaderboard(_tournamentName, 1, false, false, true, "Leaderboard Social Last Week");

      // The normal board's handler also submits the score on first fetch and checks its badge, and
      // the last-week around-me handler resolves the ended-tournament state. Both then run the
      // same all-loaded check as the other non-social boards.
      _leaderboardNormal.OnFetch += OnLeaderboardFetched;
      _leaderboardLastWeek.OnFetch += CheckIfAllLeaderboardsLoaded;
      _leaderboardAroundMe.OnFetch += CheckIfAllLeaderboardsLoaded;
      _leaderboardLastWeekAroundMe.OnFetch += OnLeaderboardLastWeekRankingFetched;
      _leaderboardSocial.OnFetch += CheckIfAllSocialLeaderboardsLoaded;
      _leaderboardSocialLastWeek.OnFetch += CheckIfAllSocialLeaderboardsLoaded;
      _leaderboardNormal.OnFetchFail += OnLeaderboardFetchFail;

      GameEvents.OnFacebookLoggedIn += PrepareLeaderBoards;
    }

    public void Start()
    {

    }

    public void Destroy()
    {

    }

    #region Getters
    //=======================================================================
    // Getters
    //=======================================================================
    public TournamentUserData[] GetLeaderBoard()
    {
      return _leaderboardNormal.GetLeaderboard();
    }

    public TournamentUserData[] GetAroundMeLeaderBoard()
    {
      return _leaderboardAroundMe.GetLeaderboard();
    }

    public TournamentUserData[] GetLastWeekLeaderBoard()
    {
      return _leaderboardLastWeek.GetLeaderboard();
    }

    public TournamentUserData[] GetSocialLeaderBoard()
    {
      return _leaderboardSocial.GetLeaderboard();
    }

    public TournamentUserData[] GetSocialLastWeekLeaderBoard()
    {
      return _leaderboardSocialLastWeek.GetLeaderboard();
    }

    public int GetLastWeekLeaderBoardRank()
    {
      return _leaderboardLastWeek.GetRank();
    }

    public TournamentUserData GetPlayerLastWeek()
    {
      return _leaderboardLastWeekAroundMe.GetPlayer();
    }

    public int GetLeaderBoardRank()
    {
      return _leaderboardNormal.GetRank();
    }

    public int GetAroundMeLeaderBoardRank()
    {
      return _leaderboardAroundMe.GetRank();
    }

    public int GetSocialLeaderBoardRank()
    {
      return _leaderboardSocial.GetRank();
    }

    public int GetLastWeekAroundMeLeaderBoardRank()
    {
      return _leaderboardLastWeekAroundMe.GetRank();
    }

    //=======================================================================
    // Helpers
    //=======================================================================
    public int GetRemainingDayCount()
    {
      // Days until the next Monday in UTC, counting today: Sunday (0) gives 8 % 7 = 1, Wednesday
      // (3) gives 5, and Monday gives 0, which becomes a full 7.
      int remainder = 8 - (int)DateTime.UtcNow.DayOfWeek;
      int result = remainder % 7;
      return result == 0 ? 7 : result;
    }

    public int GetRemainingMinuteCount()
    {
      if (_isWeekly)
      {
        // Minutes until next Monday 00:00 UTC: days left times 1440 minus minutes gone today, e.g.
        // Sunday 18:00 gives 1440 - 1080 = 360.
        return (int)(24 * 60 * GetRemainingDayCount() - DateTime.UtcNow.TimeOfDay.TotalMinutes);
      }

      return (int)(24 * 60 - DateTime.UtcNow.TimeOfDay.TotalMinutes);
    }
    #endregion Getters

    public void Authenticate()
    {

    }

    public void Refresh()
    {
      _leaderboardNormal.Refresh();
      _leaderboardAroundMe.Refresh();
      _leaderboardLastWeek.Refresh();
      _leaderboardLastWeekAroundMe.Refresh();
      _leaderboardSocial.Refresh();
      _leaderboardSocialLastWeek.Refresh();
    }

    public bool IsTournamentWeekly()
    {
      return _isWeekly;
    }

    public bool IsTournamentAvailable()
    {
      return GameServices.GetBackendService().IsAuthenticated && _leaderboardNormal.HasLeaderboard();
    }

    public bool IsSocialTournamentAvailable()
    {
      return IsTournamentAvailable() && _leaderboardSocial.HasLeaderboard() && _leaderboardSocialLastWeek.HasLeaderboard();
    }

    public void PrepareLeaderBoards()
    {
      // Runs first so a new week resets local scores before any board is fetched.
      CheckForTournamentSession();

      if (GameServices.GetBackendService().IsAuthenticated)
      {
        // Prepare non-social leaderboard
        if (!_leaderboardNormal.IsLoading())
        {
          // The normal board's loading state alone guards all four fetches, so a call made while
          // it is loading fetches none of them.
          GameEvents.RaiseLeaderboardLoadingEvent();

          UpdatePlayerProfileData();

          _leaderboardNormal.Fetch();
          _leaderboardLastWeek.Fetch();
          _leaderboardAroundMe.Fetch();
          _leaderboardLastWeekAroundMe.Fetch();
        }
      }

      //prepare social here
      if (GameServices.GetFacebookService().IsLoggedIn() && GameServices.GetBackendService().IsAuthenticated)
      {
        if (!_leaderboardSocial.IsLoading())
        {
          _leaderboardSocial.Fetch();
          _leaderboardSocialLastWeek.Fetch();
        }
      }
    }

    void OnLeaderboardFetched()
    {
      // The first normal fetch submits the current attempted score unchanged. _firstFetch is
      // cleared only in OnSetScore, so if SetScore returns early, each later normal fetch submits
      // again.
      if (_firstFetch)
      {
        AddScore(0);
      }

      if (_leaderboardNormal.GetPlayer() != null)
        CheckForHighestBadge(_leaderboardNormal.GetPlayer().Badge);

      CheckIfAllLeaderboardsLoaded();
    }

    void OnLeaderboardLastWeekRankingFetched()
    {

      // CheckForTournamentSession sets 1 when a new week starts; here it resolves to 2 if the
      // player ended last week with stars, otherwise to 0.
      if (PlayerUtils.GetGame().player.currentTournamentEnded == 1)
      {
        TournamentUserData playerLWUD = GetPlayerLastWeek();
        if (playerLWUD != null && playerLWUD.StarCount > 0)
        {
          PlayerUtils.GetGame().player.currentTournamentEnded = 2;
        }
        else
        {
          PlayerUtils.GetGame().player.currentTournamentEnded = 0;
        }
      }

      CheckIfAllLeaderboardsLoaded();
    }

    void OnLeaderboardFetchFail()
    {
      GameEvents.RaiseLeaderboardFailedEvent();
    }

    void CheckIfAllLeaderboardsLoaded()
    {
      // Each non-social fetch callback ends here, so the loaded event fires once the last of the
      // four boards reports loaded.
      if (_leaderboardNormal.IsLoaded() && _leaderboardLastWeek.IsLoaded() &&
          _leaderboardAroundMe.IsLoaded() && _leaderboardLastWeekAroundMe.IsLoaded())
      {
        GameEvents.RaiseLeaderboardLoadedEvent();
      }
    }

    void CheckIfAllSocialLeaderboardsLoaded()
    {
      if (_leaderboardSocial.IsLoaded() && _leaderboardSocialLastWeek.IsLoaded())
      {
        GameEvents.RaiseSocialLeaderboardLoadedEvent();
      }
    }

    public void UpdatePlayerProfileData()
    {
      GameServices.GetBackendService().GetPlayerProfileData(OnPlayerProfileSuccess, OnPlayerProfileFail);
    }

    void OnPlayerProfileSuccess(PlayerProfileData playerProfileData)
    {
      _country = playerProfileData.Country;

      // A country of N/A is stored as the flag "_"; any other code is lowercased, e.g. "US"
      // becomes "us".
      string flag = _country != "N/A" ? _country.ToLower() : "_";
      GameServices.GetDB().SetString("flag", flag, true);
      UiUtils.UpdateFlag(flag);
    }

    void OnPlayerProfileFail(GameBackendServiceException exception)
    {
    }

    #region Refresh On Functions and flow
    //=======================================================================
    // Refresh On Functions and flow
    //=======================================================================
    public void SetName(string playerName)
    {
      // The requested name is held until the backend confirms, and only then written to player
      // data in OnSetNameSuccess.
      _attemptedPlayerName = playerName;
      GameServices.GetBackendService().SetDisplayName(playerName, false, OnSetNameSuccess, OnSetNameFail);
    }

    void OnSetNameSuccess()
    {
      PlayerUtils.GetGame().player.tournamentPlayerName = _attemptedPlayerName;
      PlayerUtils.GetGame().player.didChangePlayerName = true;

      GameServices.GetTournamentService().Refresh();

      UiUtils.UpdateTournamentName();
      GameEvents.RaiseSetNameSuccessEvent();

      AnalyticsUtils.SendNameChangeEvent(_attemptedPlayerName);
    }

    void OnSetNameFail(GameBackendServiceException ex)
    {
      GameEvents.RaiseSetNameFailedEvent();
    }

    public void AddScore(int score)
    {
      // Adds to the attempted score, not the confirmed one: 120 attempted plus 5 submits 125.
      score = _attemptedScore + score;
      SetScore(score);
    }

    public void SetScore(int score)
    {
      _attemptedScore = score;

      // If a new week has begun, the session check zeroes the attempted score, so 0 is applied and
      // sent. UpdateScore runs before the board and star checks, so local stars change even when
      // nothing is submitted.
      CheckForTournamentSession();
      UpdateScore();

      if (!_leaderboardNormal.HasLeaderboard())
      {
        Debug.Log("Could not find leaderboard.");
        return;
      }

      if (!PlayerUtils.HaveEnoughStarForTournament())
      {
        Debug.Log("You need " + 0 + " stars to join to tournament. You have " + PlayerUtils.GetGame().player.stars);
        return;
      }

      _leaderboardNormal.GetData().SetScore(_attemptedScore, PlayerUtils.GetGame().player.highestBadge, PlayerUtils.GetGame().player.tournamentPlayerName, OnSetScore, OnSetScoreError);
    }

    public int GetScore()
    {
      return _userScore;
    }

    void OnSetScore()
    {
      // The first submission, made from the first normal fetch, ends here without re-fetching;
      // each later success refreshes the boards.
      if (_firstFetch)
      {
        _firstFetch = false;
        return;
      }

      PrepareLeaderBoards();
    }

    void OnSetScoreError(GameBackendServiceException exception)
    {
      // A null exception ends the flow with no re-fetch. A prohibited display name resets the
      // player name before the boards are fetched again.
      if (exception == null)
      {
        return;
      }

      if (exception.rawAsJSON != null && exception.rawAsJSON.Contains("ERROR_DISPLAY_NAME_PROHIBITED"))
      {
        PlayerUtils.ResetPlayerName();
      }

      PrepareLeaderBoards();
    }

    void OnSetScoreSuccess()
    {
    }

    void UpdateScore()
    {
      _userScore = _attemptedScore;

      PlayerUtils.SetStars(_userScore, true);

      UiUtils.UpdateStarCount();
      UiUtils.UpdateTournamentName();

      CheckForBadge();
    }

    public void CheckForTournamentSession()
    {
      // With no score tracked yet in this session, both scores are seeded from the saved star
      // count.
      if (_userScore == 0 && _attemptedScore == 0)
      {
        _attemptedScore = PlayerUtils.GetGame().player.stars;
        _userScore = _attemptedScore;
      }

      DateTime today = DateTime.UtcNow;
      DateTime currentPeriodStats = today;

      if (_isWeekly)
      {
        // Steps back to Monday of the current week: Sunday (0) goes 6 days back, Wednesday 2. The
        // key is that Monday's day of year, e.g. a Wednesday on day 10 gives key 8, with no year
        // stored.
        int dc = (int)today.DayOfWeek - 1;
        if (dc < 0) dc = 6;
        currentPeriodStats = today.AddDays(-dc);
      }

      int dayKey = currentPeriodStats.DayOfYear;

      // A new week zeroes both scores, the current badge and the saved stars. It stores the new
      // key and marks the tournament ended (1) until the last-week board resolves it.
      if (dayKey != PlayerUtils.GetGame().player.lastTournamentDay)
      {
        _attemptedScore = 0;
        _userScore = 0;

        PlayerUtils.GetGame().player.currentTournamentBadge = 0;

        PlayerUtils.GetGame().player.lastTournamentDay = dayKey;

        PlayerUtils.GetGame().player.stars = _userScore;
        UiUtils.UpdateStarCount();
        PlayerUtils.GetGame().player.currentTournamentEnded = 1;
      }
    }

    void CheckForBadge()
    {
      PlayerData player = PlayerUtils.GetGame().player;
      int badgeId = TournamentUtils.CalculateBadge(player.stars);

      if (badgeId == 0)
      {
        return;
      }

      // Lower ids rank as better, and 0 in currentTournamentBadge means none yet. Only ids above
      // 50 are saved as the current badge, flagged as newly gained and sent to analytics.
      if (badgeId < player.currentTournamentBadge || player.currentTournamentBadge == 0)
      {
        // Present Badge if is new
        if (badgeId > 50)
        {
          PlayerUtils.SetCurrentBadge(badgeId);
          PlayerUtils.GetGame().player.userGainedNewBadge = badgeId;

          int stage = badgeId <= 50 ? 0 : player.stageLevel;
          AnalyticsUtils.SendBadgeEarnEvent(TournamentUtils.GetBadgeName(player.currentTournamentBadge), TournamentUtils.GetBadgeName(player.highestBadge), _country, stage);
        }
      }

      // Any non-zero badge reaches the highest-badge check, including ids of 50 or below.
      CheckForHighestBadge(badgeId);
    }

    void CheckForHighestBadge(int badgeId = 0)
    {
      // A smaller id replaces the stored one, and a stored 0 is replaced by any id, including 0.
      if (badgeId < PlayerUtils.GetHighestBadge() || PlayerUtils.GetHighestBadge() == 0)
      {
        PlayerUtils.SetHighestBadge(badgeId);
      }
    }

    #endregion Refresh On Functions and flow
  }
}
