/*
 * Pooled leaderboard row that shows a user's rank, name, stars and badge, highlights the player's
 * own row, and for social users fetches a profile picture through the Facebook adapter.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using UnityEngine;
using UnityEngine.UI;

public class TournamentUserInfoRow : MonoBehaviour
{
    public GameObject rank;
    public GameObject username;
    public GameObject BadgePrefab;
    public GameObject starCount;
    public GameObject coloredBackground;
    public Image profilePic;

    public BadgeViewController badgeViewController;
    Sprite defaultSprite;

    private TournamentUserData data;

    void Awake()
    {
        // The sprite set on the prefab is kept as the fallback picture.
        if(profilePic != null && defaultSprite == null)
        defaultSprite = profilePic.sprite;
    }

    public void Init(TournamentUserData data)
    {
        // Data is stored before Reset because Reset reads it to decide whether to restore the
        // default picture.
        this.data = data;
        Reset();
        rank.GetComponent<TMPro.TextMeshProUGUI>().text = data.Rank.ToString();
        username.GetComponent<TMPro.TextMeshProUGUI>().text = data.Username;
        starCount.GetComponent<TMPro.TextMeshProUGUI>().text = data.StarCount.ToString();
        coloredBackground.SetActive(data.IsItMe);
        badgeViewController.Init(data.Badge);


        if (data.IsSocialUser)
        {
            GameServices.GetFacebookAdapter().GetPicture(data.SocialUser.SocialNetworkUserId,
                 (tex) =>
                 {
                     // A pooled row can be given another user before the picture arrives, so the
                     // texture is applied only if the current data still has the social id that
                     // was requested.
                     profilePic.sprite = defaultSprite;

                     if (this.data.IsSocialUser && this.data.SocialUser.SocialNetworkUserId.Equals(data.SocialUser.SocialNetworkUserId))
                     {
                         profilePic.sprite = Util.CreateDefaultSpriteFromTexture(tex);
                     }
                 },
              ()=> {
                  // On failure the default picture is shown.
                  profilePic.sprite = defaultSprite;
              });
        }
    }

    private void Reset()
    {
        rank.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty;
        username.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty;
        starCount.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty;
        coloredBackground.SetActive(false);

        if (data.IsSocialUser && profilePic != null)
        {
            profilePic.sprite = defaultSprite;
        }
    }
}
