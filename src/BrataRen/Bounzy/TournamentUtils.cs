/*
 * Converts tournament star counts into badge ids, and badge ids into name keys and localized
 * names. CalculateBadge yields an id from 51 to 55, or 0. GetBadgeName turns ids 1 to 50 into rank
 * names and maps 51 to 55 onto the fixed badge name array.
 */
using System;

using GameSparks.Core;
using System.Timers;

using UnityEngine;
using Random = UnityEngine.Random;
using I2.Loc;

namespace BrataRen.Bounzy
{ 
    /// <summary>
    /// A class only stores static methods in order to prevent repetitions.
    /// </summary>
    public static class TournamentUtils
    {     
        public static string GetBadgeName(int badgeId)
        {
            string result = string.Empty;
            
            // Id 51 maps to index 0 (Diamond) and 55 to index 4 (Bronze); any id outside 1 to 55
            // gives an empty string.
            if(badgeId > 0 && badgeId <= 50)
                result = "Rank_" + badgeId.ToString();
            else if(badgeId > 50 && badgeId <= 55)
                result = _badgeNames[(badgeId % 50) - 1];
            
            return result;
        }
        
        public static string GetBadgeNameForEvent(int badgeId)
        {
            // The prefix is added even when GetBadgeName returns an empty string.
            return "Badge_" + GetBadgeName(badgeId);
        }
        
        public static string GetBadgeNameTranslated(int badgeId)
        {
            string badgeIdentifier = GetBadgeName(badgeId);
            // An empty identifier skips the localization lookup and returns an empty string.
            string result = string.IsNullOrEmpty(badgeIdentifier) ? string.Empty : I2.Loc.ScriptLocalization.Get("key_ChestHunt" + badgeIdentifier);
            return result;
        }
        
        public static int CalculateBadge(int stars)
        {
            int result = 0;
            // Each limit that is met sets result to 55 - i, so the last index in the table whose
            // limit is met decides the badge. If none is met, the result stays 0.
            for(int i = 0; i < 5; i++)
            {
                if(stars >= Constants.TOURNAMENT_BADGE_STAR_LIMITS[i])
                {
                    result = 5 - i + 50;
                }
            }
            
            return result;
        }

        private static string[] _badgeNames = {"Diamond", "Platinum", "Gold", "Silver", "Bronze"};
    }
}   
