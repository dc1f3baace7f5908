/*
 * Loads one named leaderboard from the game backend and keeps a flattened copy of its rankings as
 * TournamentUserData rows. Fetch starts an asynchronous request; the success or error callback
 * updates the loading flags and raises OnFetch or OnFetchFail. While caching, the local player's
 * row takes the locally stored tournament name and, if enabled, a badge merged from the player's
 * highest badge. Refresh rebuilds the cache from the last loaded leaderboard without a network
 * call.
 */
namespace BrataRen.Bounzy
{
    using Framework.Services.GameBackend.LeaderboardSystem;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class TournamentLeaderboard
    {
        private ILeaderboard _leaderboard;
        private readonly string _name;
        private readonly int _index;
        private readonly bool _isPlayerCentered;
        private readonly bool _overrideWithLocalPlayer;
        private bool _leaderboardFirstLoaded;
        /// <summary>
        /// Starts true, so IsLoaded reports true before any fetch; HasLeaderboard is the flag that
        /// tells whether data ever arrived.
        /// </summary>
        private bool _leaderboardLoaded = true;
        private bool _leaderboardLoading;
        private readonly bool _isSocial;
        private List<TournamentUserData> _leaderboardCache = new List<TournamentUserData>();
        /// <summary>
        /// Rank of the local player's row, or 0 when the last cached leaderboard had no row for the
        /// player.
        /// </summary>
        private int _playerRank;
        private string debugId = "";

        public event LeaderboardHandler OnFetch;

        public event LeaderboardHandler OnFetchFail;

        public TournamentLeaderboard(string name, int index = 0, bool isPlayerCentered = false, bool overrideWithLocalPlayer = false, bool isSocial = false, string debugId = "")
        {
            this.debugId = debugId;
            this._name = name;
            this._index = index;
            this._isPlayerCentered = isPlayerCentered;
            this._overrideWithLocalPlayer = overrideWithLocalPlayer;
            this._isSocial = isSocial;
        }

        private void CacheLeaderboard(ILeaderboard leaderboard)
        {
            // The cache is rebuilt from scratch each time, so rows from an earlier load never
            // survive into the new one.
            this._leaderboardCache.Clear();
            this._playerRank = 0;
            foreach (Ranking ranking in leaderboard.Rankings)
            {
                string name = ranking.ItIsMe ? PlayerUtils.GetGame().player.tournamentPlayerName : ranking.PlayerName;
                int index = ranking.StatusID;
                int score = ranking.Score;
                if (this._overrideWithLocalPlayer && ranking.ItIsMe)
                {
                    int highestBadge = PlayerUtils.GetGame().player.highestBadge;
                    // Only the local player's badge is recomputed, from the stored highest badge
                    // and the server's status id; other rows keep the server value.
                    index = PlayerUtils.CalculateHigherBadge(highestBadge, ranking.StatusID);
                }
                if (ranking.ItIsMe)
                {
                    this._playerRank = ranking.Rank;
                }
                this._leaderboardCache.Add(new TournamentUserData(name, ranking.Rank, score, index, ranking.ItIsMe, ranking.SocialUser));
            }
        }

        public void Fetch()
        {
            this._leaderboardLoaded = false;
            this._leaderboardLoading = true;
            // The index, player-centered and social flags passed to the constructor are sent with
            // every request unchanged.
            GameServices.GetBackendService().GetLeaderboard(this._name, new Action<ILeaderboard>(this.OnLeaderboardLoaded), new Action<BrataRen.Framework.Services.GameBackend.GameBackendServiceException>(this.OnLeaderboardError), this._index, this._isPlayerCentered, this._isSocial);
        }

        public TournamentUserData[] GetLeaderboard()
        {
            // Returns a new array so callers cannot add or remove cache rows.
            TournamentUserData[] destination = new TournamentUserData[this._leaderboardCache.Count];
            this._leaderboardCache.CopyTo(destination);
            return destination;
        }

        public ILeaderboard GetData()
        {
            return this._leaderboard;
        }

        public int GetRank()
        {
            return this._playerRank;
        }

        public TournamentUserData GetPlayer()
        {
            // Gives the first row marked as the local player, or the default value when the player
            // is not on the leaderboard.
            return this._leaderboardCache.Find(delegate (TournamentUserData user) {
                return user.IsItMe;
            });
        }

        public bool HasLeaderboard()
        {
            return this._leaderboardFirstLoaded;
        }

        public bool IsLoaded()
        {
            return this._leaderboardLoaded;
        }

        public bool IsLoading()
        {
            return this._leaderboardLoading;
        }

        private void OnLeaderboardError(BrataRen.Framework.Services.GameBackend.GameBackendServiceException exception)
        {
            // On error the previous cache and leaderboard stay in place, so HasLeaderboard and
            // GetLeaderboard still show the last good data.
            this._leaderboardLoaded = false;
            this._leaderboardLoading = false;
            if (this.OnFetchFail != null)
            {
                this.OnFetchFail();
            }
        }

        private void OnLeaderboardLoaded(ILeaderboard leaderboard)
        {
            this.CacheLeaderboard(leaderboard);
            this._leaderboard = leaderboard;
            this._leaderboardFirstLoaded = true;
            this._leaderboardLoaded = true;
            this._leaderboardLoading = false;
            UnityEngine.Debug.Log("[Tournament] " + this.debugId + " - Loaded");
            if (this.OnFetch != null)
            {
                this.OnFetch();
            }
        }

        /// <summary>
        /// Re-runs the cache on the last leaderboard, picking up a changed local name or badge and
        /// raising OnFetch again; it does nothing before the first load.
        /// </summary>
        public void Refresh()
        {
            if (this._leaderboardFirstLoaded)
            {
                this.OnLeaderboardLoaded(this._leaderboard);
            }
        }

        public delegate void LeaderboardHandler();
    }
}
