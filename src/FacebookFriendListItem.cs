/*
 * One row of the Facebook friend list, bound to an FBFriend through SetUser. It shows the name,
 * stage, picture and badge, plus exactly one gift indicator chosen by UpdateGiftButton, which
 * re-runs whenever the friend's giftButtonStatusChanged fires. That subscription is made in
 * SetUser and removed in Clear, while button listeners follow OnEnable and OnDisable.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FacebookFriendListItem : MonoBehaviour
{
    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Image profileImage;

    [SerializeField]
    private Button sendGiftButton;

    [SerializeField]
    private Button acceptGiftButton;

    [SerializeField]
    private TextMeshProUGUI giftsCountText;

    [SerializeField]
    private Text stageText;

    [SerializeField]
    private GameObject giftAlreadySentIcon;

    [SerializeField]
    private GameObject processingGiftSendIcon;

    [SerializeField]
    private GameObject connectionErrorIcon;

    [SerializeField]
    private BadgeViewController badgeViewController;

    private FBFriend friend;
    public FBFriend Friend
    {
        get
        {
            return friend;
        }
    }

    void OnEnable()
    {
        sendGiftButton.onClick.AddListener(OnSendGiftButtonClicked);
        acceptGiftButton.onClick.AddListener(OnAcceptGiftButtonClicked);

        // A row can be enabled before SetUser, and UpdateGiftButton dereferences friend.
        if(friend != null)
        {
            UpdateGiftButton();
        }
    }

    void OnDisable()
    {
        sendGiftButton.onClick.RemoveListener(OnSendGiftButtonClicked);
        acceptGiftButton.onClick.RemoveListener(OnAcceptGiftButtonClicked);
    }

    void OnSendGiftButtonClicked()
    {
        // Marked before the request so the row shows the processing icon right away.
        friend.IsProcessingGiftSend = true;
        UpdateGiftButton();
        GameServices.GetFacebookService().SendGiftChest(friend);
    }

    void OnAcceptGiftButtonClicked()
    {
        // Gift count is refreshed whether or not a chest opened; the popup appears only on
        // success.
        bool didOpenChest =  GameServices.GetFacebookService().AcceptChestGift(friend);
        friend.UpdateGiftCount();
        if (didOpenChest)
        {
            Main.GetInstance().menuManager.PresentMenu(MenuSystem.MenuType.GiftChestOpenPopUp);
        }
    }

    public void SetUser(FBFriend friend)
    {
        this.friend = friend;
        nameText.text = friend.Name;
        stageText.text = friend.Stage.ToString();
        // Picture arrives through callbacks; on failure the current sprite is left as it is.
        friend.GetPicture(PictureLoaded, PictureFailedToLoad);
        friend.giftButtonStatusChanged.AddListener(UpdateGiftButton);
        UpdateGiftButton();
        badgeViewController.Init(friend.StatusId);
    }

    /// <summary>
    /// Only swaps the reference: texts, picture and the giftButtonStatusChanged subscription stay
    /// as SetUser left them.
    /// </summary>
    public void UpdateUser(FBFriend friend)
    {
        this.friend = friend;
    }

    /// <summary>
    /// Unsubscribes before dropping friend, so the old friend no longer updates this row.
    /// </summary>
    public void Clear()
    {
        nameText.text = string.Empty;
        if (friend != null)
        {
            friend.giftButtonStatusChanged.RemoveListener(UpdateGiftButton);
        }
        friend = null;
        profileImage.sprite = null;
    }

    void PictureLoaded(Texture2D texture)
    {
        profileImage.sprite = Util.CreateDefaultSpriteFromTexture(texture);
    }

    void PictureFailedToLoad()
    {

    }

    /// <summary>
    /// All indicators are hidden first, then one is shown by priority: connection error,
    /// processing, pending gifts, can gift, otherwise already sent. Example: a friend with 3
    /// pending gifts shows the accept button with "x3", even if a gift could also be sent.
    /// </summary>
    void UpdateGiftButton()
    {
        acceptGiftButton.gameObject.SetActive(false);
        sendGiftButton.gameObject.SetActive(false);
        giftAlreadySentIcon.SetActive(false);
        processingGiftSendIcon.SetActive(false);
        connectionErrorIcon.SetActive(false);

        if (friend.IsConnectionFailed)
        {
            connectionErrorIcon.SetActive(true);
        }
        else if (friend.IsProcessingGiftSend)
        {
            processingGiftSendIcon.SetActive(true);
        }
        else if (friend.HasGifts)
        {
            giftsCountText.text = String.Format("x{0}", friend.GiftCount);
            acceptGiftButton.gameObject.SetActive(true);
        }
        else if (FacebookServiceUtil.CanGiftToFriend(friend))
        {
            sendGiftButton.gameObject.SetActive(true);
        }
        else
        {
            giftAlreadySentIcon.gameObject.SetActive(true);
        }
    }
}
