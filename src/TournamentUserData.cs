/*
 * Holds one leaderboard row: name, rank, star count, badge, whether the row is the local player,
 * and an optional social user.
 */
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.Social;

public class TournamentUserData
{
  public string Username { get; set; }
  public int Rank { get; set; }
  public int StarCount { get; set; }
  public int Badge { get; set; }
  public bool IsItMe { get; set; }
  public ISocialUser SocialUser { get; set; }
  /// <summary>
  /// A row counts as social exactly when a social user was attached; the constructor leaves it null
  /// unless one is passed.
  /// </summary>
  public bool IsSocialUser { get { return SocialUser != null; } }

  public TournamentUserData(string username, int rank, int starCount, int badge, bool isItMe = false, ISocialUser socialUser = null)
  {
    Username = username;
    Rank = rank;
    StarCount = starCount;
    Badge = badge;
    IsItMe = isItMe;
    SocialUser = socialUser;
  }

}
