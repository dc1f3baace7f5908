/*
 * Named leaderboard whose Update refreshes the Rankings list and whose SetScore submits a score
 * with a status ID and a display name. The Update overloads add the index, around-me and social
 * options one at a time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem
{
    public interface ILeaderboard
    {
        string Name { get; set; }

	    void Update(Action onSuccess, Action<GameBackendServiceException> onError);
        
        void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex);
        
        void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard);
        
        void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard, bool isSocial);

        void SetScore(int score, int statusID, string displayName, Action onSuccess, Action<GameBackendServiceException> onError);
        
        List<Ranking> Rankings { get; }
    }
}
