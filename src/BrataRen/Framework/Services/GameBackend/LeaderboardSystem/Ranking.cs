/*
 * One row of a leaderboard: rank, name, score, status and an optional social user, plus a flag
 * fixed at construction that marks the current player. Sorting a list of them orders by score,
 * highest first. Rank is not computed here and must be set by whoever sorts.
 */
using System;
using BrataRen.Framework.Services.GameBackend.Social;

namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem
{
	public class Ranking : IComparable<Ranking>
	{
		private bool _itIsMe;

		//------------------------------------------------------------------------
		public Ranking(int rank, String playerName, int score, int statusID, bool itIsMe = false)
		{
			Rank 		= rank;
			PlayerName	= playerName;
			Score 		= score;
			StatusID	= statusID;
			_itIsMe		= itIsMe;
		}

		#region - Properties
		public int Rank
		{
			get;
			set;
		}
		//------------------------------------------------------------------------
		public string PlayerName
		{
			get;
			set;
		}
		//------------------------------------------------------------------------
		public int Score
		{
			get;
			set;
		}
		//------------------------------------------------------------------------
		public int StatusID
		{
			get;
			set;
		}
		//------------------------------------------------------------------------
		public ISocialUser SocialUser
		{
			get;
			set;
		}
		//------------------------------------------------------------------------
		public bool ItIsMe
		{
			get
			{
				return _itIsMe;
			}
		}
		#endregion

		#region IComparable Implementation
		//------------------------------------------------------------------------
		/// <summary>
		/// Implementation of the IComparable interface to sort in DESCENDING order.
		/// </summary>
		public int CompareTo(Ranking otherRanking)
		{
			// The operands are swapped to reverse the order. For scores 100 and 80,
			// 80.CompareTo(100) is negative, so 100 comes first; equal scores compare as 0.
			return otherRanking.Score.CompareTo(Score);
		}
		#endregion
	}
}
