/*
 * Stands in for a server leaderboard with fixed data. Update refills the list with four canned
 * players plus the current player's entry, then reports success half a second later through a
 * coroutine. The current player's entry is one object kept for the whole life of the instance, so
 * scores written by SetScore survive every Update. Reading Rankings sorts by score, highest first,
 * and renumbers the ranks.
 */
using BrataRen.Framework.Services.GameBackend.Social;

using System;
using System.Collections;
using System.Collections.Generic;
using BrataRen.Framework.SceneAttach;



namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem.Mock
{
	public class MockLeaderboard : ILeaderboard
	{
		/// <summary>
		/// Not kept sorted between reads; Rankings sorts it in place.
		/// </summary>
		private List<Ranking> _rankings;
		private Ranking _currentPlayersRanking;

		//------------------------------------------------------------------------
		public MockLeaderboard()
		{
			_rankings = new List<Ranking>();
			// Marked as the current player. Its score stays 0 until SetScore, so it lands last of
			// the five.
			_currentPlayersRanking = new Ranking(5, "Player Name", 0, 2, true);
		}

		//------------------------------------------------------------------------
		public String Name { get; set; }
		//------------------------------------------------------------------------
		public List<Ranking> Rankings
		{
			get
			{
				// Sorting and renumbering happen on every read. List.Sort is not stable, so
				// entries with equal scores may swap ranks between reads. Example: with scores
				// 100, 80, 75 and 60, a SetScore of 90 gives the current player rank 2.
				_rankings.Sort();
				for(int i = 0; i < _rankings.Count; i++)
				{
					_rankings[i].Rank = i+1;
				}
				return _rankings;
			}
		}
		
		//------------------------------------------------------------------------
		public void Update(Action onSuccess, Action<GameBackendServiceException> onError)
		{
            Update(onSuccess, onError, 0, false, false);
        }

        //------------------------------------------------------------------------
        public void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex)
        {
            Update(onSuccess, onError, leaderboardIndex, false, false);
        }

        //------------------------------------------------------------------------
        public void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard)
        {
            Update(onSuccess, onError, leaderboardIndex, isAroundMeLeaderboard, false);
        }

        //------------------------------------------------------------------------
        public void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard, bool isSocial)
		{
			// GameBackendService.GetLeaderboard sets Name just before calling; this is the only
			// error path.
			if (Name == null || Name == string.Empty)
			{
				onError(new GameBackendServiceException("You must set a name for the leaderboard before updating its content."));
				return;
			}

			// Clearing first stops repeated Updates from piling up duplicate rows.
			_rankings.Clear();

            Ranking firstPlayerRanking = new Ranking(1, "Player #1", 100, 2);
            Ranking secondPlayerRanking = new Ranking(2, "Player #2", 80, 2);
            Ranking thirdPlayerRanking = new Ranking(3, "Player #3", 75, 2);
            Ranking forthPlayerRanking = new Ranking(4, "Player #4", 60, 2);

            // Social users are attached only when isSocial is set. Otherwise the canned rows have
            // none, while the current player's entry keeps any SocialUser set by an earlier social
            // Update.
            if (isSocial)
            {
                firstPlayerRanking.SocialUser = new SocialUser("1", "Player #1", true, null, false);
                secondPlayerRanking.SocialUser = new SocialUser("2", "Player #2", false, null, false);
                thirdPlayerRanking.SocialUser = new SocialUser("3", "Player #3", false, null, false);
                forthPlayerRanking.SocialUser = new SocialUser("4", "Player #4", false, null, false);

                _currentPlayersRanking.SocialUser = new SocialUser("5", "Player Name", true, null, false);
            }

            // Each Add goes through Rankings, which re-sorts before adding. The last entry is
            // added unsorted, so order is settled on the next read.
            Rankings.Add(firstPlayerRanking);
            Rankings.Add(secondPlayerRanking);
            Rankings.Add(thirdPlayerRanking);
            Rankings.Add(forthPlayerRanking);
            Rankings.Add(_currentPlayersRanking);

            // The answer comes after a round trip, as the server's does: callers start listening after they ask.
            SceneAttachment.AttachCoroutine(AnswerLater(onSuccess));
		}

		private static IEnumerator AnswerLater(Action onSuccess)
		{
			// WaitForSeconds ties the delay to Unity's scaled game time.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			onSuccess();
		}
		
		//------------------------------------------------------------------------
		public void SetScore(int score, int statusID, string displayName, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			// Changes the shared current-player entry directly and calls onSuccess synchronously;
			// ranks only change on the next Rankings read.
			_currentPlayersRanking.Score = score;
			_currentPlayersRanking.StatusID = statusID;
      		_currentPlayersRanking.PlayerName = displayName;

      		onSuccess();
		}
	}
}
