/*
 * Caches Facebook scores per user Id. Reads are served from the cache while an entry is fresh;
 * otherwise GetScores is called, which synchronously supplies scores for Ids "2" to "9". Each
 * GetScores result refreshes the cache for every positive score before the requested value is
 * picked out, so one miss fills entries for all returned Ids. SetScore caches the current user's
 * score under Id "1" and then asks the IFacebook service to raise SCORE_UPDATE. GetScoredFriends
 * returns friends, optionally with the current user, sorted by descending score.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrataRen.Framework.SceneAttach;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    /// <summary>
    /// An FBUser with a Score. GetScoredFriends copies only Id and Name into it, not RawData.
    /// </summary>
    public class ScoredFBUser : FBUser
    {
        public long Score;
    }

    public class ScoreImplementation
    {
        private readonly Dictionary<string, ScoreCache> _scoreCache = new Dictionary<string, ScoreCache>();
        /// <summary>
        /// Compared against the difference between two TimeUtils.GetTime values; entries older than
        /// this are fetched again.
        /// </summary>
        private const long SCORE_CACHE_EXPIRATION_DURATION = 3600L; 
        
        public ScoreImplementation()
        {

        }

        /// <summary>
        /// Uses no-op callbacks, so only the cache fill remains.
        /// </summary>
        public void WarmupCache(IFacebook fb)
        {
            GetScoredFriends(fb, true, res => { }, () => { });
        }

        public void SetScore(long score, Action successCallback, Action failureCallback)
        {
            // SetScore invokes this success lambda synchronously from its constructor.
            new SetScore(score, () =>
            {
                // "1" is the current user's Id. A score of zero or less is not cached, following
                // UpdateCache's rule.
                UpdateCache("1", score);
                successCallback();
                // Resolved after successCallback has run, so the callback sees the new cache value
                // before listeners get SCORE_UPDATE.
                var fbProvider = ServiceLocator.Instance.GetService<IFacebook>();
                fbProvider.UpdateFBScore();
            }, failureCallback);
        }

        public void GetMyScore(Action<long> successCallback, Action failureCallback)
        {
            var cached = GetCached ("1");

            if (cached != null)
            {
                successCallback(cached.Score);
            }
            else
            {
                new GetScores(results =>
                {
                    UpdateCachesFromDictionary(results);
                    
                    // GetScores returns only Ids "2" to "9". Without a fresh entry cached by
                    // SetScore, this path ends in failureCallback.
                    if (results.ContainsKey("1"))
                    {
                        long score = results["1"];
                        UpdateCache ("1", score);
                        successCallback (score);
                    }
                    else
                    {
                        failureCallback();
                    }
                }, failureCallback);
            }
        }

        public void GetScore(string facebookId, Action<long> successCallback, Action failureCallback)
        {
            var cached = GetCached (facebookId);

            if (cached != null)
            {
                successCallback(cached.Score);
            }
            else
            {
                new GetScores(results =>
                {
                    UpdateCachesFromDictionary(results);

                    // Ids absent from the results, such as "1", go to failureCallback. A returned
                    // Id goes to success even when its score was too low to cache.
                    if (results.ContainsKey(facebookId))
                    {
                        long score = results[facebookId];
                        UpdateCache (facebookId, score);
                        successCallback (score);
                    }
                    else
                    {
                        failureCallback();
                    }
                }, failureCallback);
            }
        }

        public void GetScoredFriends(IFacebook fbProvider, bool includeSelf, Action<ScoredFBUser[]> successCallback, Action failureCallback)
        {
            var allScoresFound = true;
            // A null friend list is treated as empty.
            var friends = fbProvider.GetFriends();
            
            if (friends == null)
            {
                friends = new FBUser[0];
            }
            
            var res = new List<ScoredFBUser>();

            // The current user is appended last, and only when GetMe returns a user.
            if (includeSelf && fbProvider.GetMe() != null)
            {
                var tmpFriendsArray = new FBUser[friends.Length + 1];

                for (var i = 0; i < friends.Length; ++i)
                {
                    tmpFriendsArray[i] = friends[i];
                }
                tmpFriendsArray[tmpFriendsArray.Length-1] = fbProvider.GetMe();
                friends = tmpFriendsArray;
            }
            
            // All or nothing: one stale or missing cache entry stops the loop and discards the
            // partial list so every score is reloaded.
            for (var i = 0; i < friends.Length; ++i)
            {
                var cached = GetCached(friends[i].Id);

                if (cached != null)
                {
                    ScoredFBUser user = new ScoredFBUser();
                    user.Id = friends[i].Id;
                    user.Name = friends[i].Name;
                    user.Score = cached.Score;
                    res.Add(user);
                }
                else
                {
                    allScoresFound = false;
                    break;
                }
            }

            if (allScoresFound)
            {
                res.Sort(new ScoreComparer());
                successCallback(res.ToArray());
            }
            else
            {
                res.Clear();
                // Only friends whose Id appears in the results are returned. With this data a self
                // entry added through includeSelf is left out, because "1" is not among the keys.
                // Example: friends "2" and "3" get 122 and 133 and come back as "3" then "2".
                new GetScores(results =>
                {
                    UpdateCachesFromDictionary(results);

                    foreach(var kvp in results)
                    {
                        var key = kvp.Key;
                        var value = kvp.Value;
                        ScoredFBUser friendFBUser = null;

                        // Linear search for each result key, so the cost grows with results times
                        // friends.
                        for (var j = 0; j < friends.Length; ++j)
                        {
                            if (friends[j].Id == key)
                            {
                                friendFBUser = new ScoredFBUser();
                                friendFBUser.Id = friends[j].Id;
                                friendFBUser.Name = friends[j].Name;
                                break;
                            }
                        }

                        if (friendFBUser != null)
                        {
                            friendFBUser.Score = value;
                            res.Add(friendFBUser);
                        }
                    }

                    res.Sort(new ScoreComparer());
                    successCallback(res.ToArray());
                }, failureCallback);
            }
        }

        private void UpdateCachesFromDictionary(Dictionary<string, long> scores)
        {
            foreach (var kvp in scores)
            {
                // Only positive scores are cached; UpdateCache repeats the same check.
                if (kvp.Value > 0)
                {
                    UpdateCache(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Zero or negative scores are ignored, so such users always miss the cache and trigger a
        /// refetch.
        /// </summary>
        private void UpdateCache(string userId, long score)
        {
            if (score > 0)
            {
                // An existing entry is updated in place with a new timestamp.
                if (_scoreCache.ContainsKey(userId))
                {
                    _scoreCache[userId].Score = score;
                    _scoreCache[userId].Timestamp = TimeUtils.GetTime();
                }
                else
                {
                    ScoreCache cache = new ScoreCache { Score = score, Timestamp = TimeUtils.GetTime() };
                    _scoreCache.Add(userId, cache);
                }
            }
        }

        private ScoreCache GetCached(string userId)
        {
            ScoreCache scoreCache = null;

            if (_scoreCache.ContainsKey(userId) && IsStillValid(_scoreCache[userId]))
            {
                scoreCache = _scoreCache[userId];
            }

            return scoreCache;
        }

        /// <summary>
        /// Example: an entry stored at 500 stays valid while GetTime() is below 4100.
        /// </summary>
        private bool IsStillValid(ScoreCache cachedScore)
        {
            return TimeUtils.GetTime() - cachedScore.Timestamp < SCORE_CACHE_EXPIRATION_DURATION;
        }
        
        #region Comparer
        
        /// <summary>
        /// Puts higher scores first. Equal scores compare as 0, and List.Sort is not stable, so
        /// their relative order may change.
        /// </summary>
        private class ScoreComparer : IComparer<ScoredFBUser>
        {
            public int Compare (ScoredFBUser x, ScoredFBUser y)
            {
                if (x.Score > y.Score)
                {
                    return -1;
                }
                else if (y.Score > x.Score)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        
        #endregion
        
        #region Internal classes

        private class ScoreCache
        {
            public long Score;
            public long Timestamp;
        }

        #endregion
    }

    #region GetScores

    /// <summary>
    /// Delivers a fixed score table to successCallback synchronously from the constructor.
    /// </summary>
    class GetScores
    {
        private readonly Action _failureCallback;
       
        private readonly Action<Dictionary<string, long>> _successCallback;

        public GetScores(Action<Dictionary<string, long>> successCallback, Action failureCallback)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;

            Callback();
        }

        private void Callback()
        {
            Dictionary<string,long> dict = new Dictionary<string, long>();
            for (int i = 2; i < 10; ++i)
            {
                // Each score is 100 + 11 × i: Id "2" gets 122 and Id "9" gets 199, all positive
                // and therefore all cacheable.
                dict.Add(i.ToString(), 100 + (i * 10) + i);
            }
            
            _successCallback(dict);

            return;
        }
    }
    #endregion

    #region SetScore Facebook LocalGames

    /// <summary>
    /// Reports success synchronously without storing the score; caching happens in
    /// ScoreImplementation.SetScore.
    /// </summary>
    class SetScore
    {
        private readonly Action _failureCallback;
        private readonly Action _successCallback;

        public SetScore(long score, Action successCallback, Action failureCallback)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;
            Callback();
        }

        private void Callback()
        {
            _successCallback();
            return;
        }
    }
    #endregion
}
