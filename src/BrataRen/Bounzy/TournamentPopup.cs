/*
 * Drives a tournament leaderboard menu with two top-level tabs (global top list and friends), each
 * split into this-week and last-week sub-tabs, plus an around-me strip in the footer. Presenting
 * the menu resets it, resubscribes to the GameEvents leaderboard events and shows a loading
 * spinner. Loaded events rebuild every list from the tournament service using pooled rows, while a
 * Failed event or an 8-second timeout swaps the spinner for failure images. Rows are returned to
 * the ObjectPool before each refill, and the spinner and failure visuals have a top variant used
 * when the leaderboard already has entries and a middle/footer variant used when it is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataRen.Bounzy
{
    /**
  * Handles the pop up view
  */
    public class TournamentPopup : MenuSystem.Menu
    {
        public Button CloseTournament;
        public Button TournamentInfoButton;
        public Button TopListTabButton;
        public Button FriendsTabButton;
        public Button SetNameButton;

        public Image starSliderImage;

        /// <summary>
        /// Spinner objects: loadingTop is shown when the leaderboard already has entries,
        /// loadingMiddle and loadingFooter when it is empty; the fail objects below follow the same
        /// split.
        /// </summary>
        public GameObject loadingTop;
        public GameObject loadingMiddle;
        public GameObject loadingFooter;

        public GameObject failTop;
        public GameObject failMiddle;
        public GameObject failFooter;

        public GameObject leaderboardContainer;
        public GameObject leaderboardLastWeekContainer;
        public GameObject leaderboardFriendsContainer;
        public GameObject leaderboardLastWeekFriendsContainer;
        public GameObject aroundMeContainer;

        public ScrollRect leaderboardScroll;
        public ScrollRect leaderboardLastWeekScroll;
        public ScrollRect aroundMeScroll;

        public GameObject footerInfo;
        public GameObject footerRank;

        public GameObject topLeaderboards;
        public GameObject socialLeaderboards;

        public Button socialThisWeekTabButton;
        public Button socialLastWeekTabButton;
        public GameObject socialThisWeekContent;
        public GameObject socialLastWeekContent;

        public Button topThisWeekTabButton;
        public Button topLastWeekTabButton;
        public GameObject topThisWeekContent;
        public GameObject topLastWeekContent;

        public GameObject aroundMeContent;

        public GameObject socialThisWeekInviteFriendsText;
        public GameObject socialLastWeekInviteFriendsText;

        [SerializeField]
        private Button inviteButton;
        [SerializeField]
        private Button shareButton;
        /// <summary>
        /// -1 means no tab is selected yet, so the first SelectTab call always applies instead of
        /// hitting its early return.
        /// </summary>
        private int _selectedTab = -1;
        /// <summary>
        /// True until the first Prepare, which takes a different path on that first presentation.
        /// </summary>
        private bool _firstTime = true;

        /// <summary>
        /// Set by Loading and cleared by Refresh; the delayed OnTimeOut shows failure images only
        /// while it is still true, so a load that finishes within 8 seconds suppresses the timeout.
        /// </summary>
        private bool _timeOutCall = false;

        void Awake()
        {
            // The friends tab is visible only while the Facebook service reports a login; Refresh
            // checks this again after each load.
            FriendsTabButton.gameObject.SetActive(GameServices.GetFacebookService().IsLoggedIn());

            CloseTournament.onClick.AddListener(onCloseButtonClicked);
            TournamentInfoButton.onClick.AddListener(OnTournamentInfoClicked);
            SetNameButton.onClick.AddListener(OnSetNameClicked);

            TopListTabButton.onClick.AddListener(OnTopListTabClicked);
            FriendsTabButton.onClick.AddListener(OnFriendsTabClicked);

            topThisWeekTabButton.onClick.AddListener(OnTopThisWeekTabClicked);
            topLastWeekTabButton.onClick.AddListener(OnTopLastWeekTabClicked);

            socialThisWeekTabButton.onClick.AddListener(OnSocialThisWeekTabClicked);
            socialLastWeekTabButton.onClick.AddListener(OnSocialLastWeekTabClicked);

            shareButton.onClick.AddListener(OnShareButtonClicked);
            inviteButton.onClick.AddListener(OnInviteButtonClicked);
            // Starts on the top-list tab with both sub-tab groups on this week; the slider fill is
            // derived from the player's stars.
            SelectTab(0);
            SelectTopListTab(0);
            SelectSocialTab(0);


            starSliderImage.fillAmount = CalculateStarSliderRatio();
        }

        /// <summary>
        /// Records the opening screen under the "sharescreen" key in the DB before presenting the
        /// Share menu.
        /// </summary>
        private void OnShareButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("share_open", "tournament_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetDB().SetString("sharescreen", "chesthuntpopup", true);
            _menuManager.PresentMenu(MenuSystem.MenuType.Share);
        }

        private void OnInviteButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetFacebookService().ShowFriendInviteDialog();
        }

        private void OnEnable()
        {

            // If _selectedTab is already 0, SelectTab returns early without touching the sub-tabs,
            // so the next two calls reset them to this week explicitly.
            SelectTab(0);
            SelectTopListTab(0);
            SelectSocialTab(0);
            UiUtils.UpdateTournament();

            starSliderImage.fillAmount = CalculateStarSliderRatio();

            // Unsubscribing first keeps a handler from being attached twice when the menu is
            // enabled again or after Prepare has already subscribed; removing a delegate that is
            // not attached does nothing.
            OnDisable();
            GameEvents.OnLeaderboardLoaded += Refresh;
            GameEvents.OnSocialLeaderboardLoaded += Refresh;
            GameEvents.OnLeaderboardLoading += Loading;
            GameEvents.OnLeaderboardFailed += Failed;
        }

        private void OnDisable()
        {
            GameEvents.OnLeaderboardLoaded -= Refresh;
            GameEvents.OnSocialLeaderboardLoaded -= Refresh;
            GameEvents.OnLeaderboardLoading -= Loading;
            GameEvents.OnLeaderboardFailed -= Failed;
        }

        public void onCloseButtonClicked()
        {

            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "tournament_menu");
            _menuManager.Pop();
        }

        public void OnTournamentInfoClicked()
        {

            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("tournament_info", "tournament_menu");
            _menuManager.PresentMenu(MenuSystem.MenuType.TournamentInfoPopup);
        }

        public void OnSetNameClicked()
        {

            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("set_name", "tournament_menu");
            _menuManager.PresentMenu(MenuSystem.MenuType.NameChangePopup);
        }

        public void OnTopListTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            // Shares the "top20" event name with the this-week sub-tab handler.
            AnalyticsUtils.SendUIEvent("top20", "tournament_menu");

            SelectTab(0);
        }

        public void OnFriendsTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("friends_leaderboard", "tournament_menu");

            SelectTab(1);
        }

        public void OnTopThisWeekTabClicked()
        {

            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("top20", "tournament_menu");

            SelectTopListTab(0);
        }

        public void OnTopLastWeekTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("last_week", "tournament_menu");

            SelectTopListTab(1);
        }

        public void OnSocialThisWeekTabClicked()
        {

            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("friends_leaderboard", "tournament_menu");

            SelectSocialTab(0);
        }

        public void OnSocialLastWeekTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("last_week_friends_leaderboard", "tournament_menu");

            SelectSocialTab(1);
        }

        private void SelectTab(int index)
        {
            // Reselecting the current tab is ignored, which also leaves the current sub-tab choice
            // untouched.
            if (_selectedTab == index)
            {
                return;
            }

            topLeaderboards.SetActive(index == 0);
            socialLeaderboards.SetActive(index == 1);

            _selectedTab = index;

            // The toggle acts on the object two levels above each list container, not on the
            // container itself.
            leaderboardContainer.transform.parent.parent.gameObject.SetActive(_selectedTab == 0);
            leaderboardFriendsContainer.transform.parent.parent.gameObject.SetActive(_selectedTab == 1);

            // Child 1 of each tab button is shown only while that tab is not selected; the
            // selected tab's label gets the blue RGB (0, 105, 224) and the other one white.
            TopListTabButton.transform.GetChild(1).gameObject.SetActive(!(_selectedTab == 0));
            FriendsTabButton.transform.GetChild(1).gameObject.SetActive(!(_selectedTab == 1));
            TopListTabButton.GetComponentInChildren<TextMeshProUGUI>().color
            = _selectedTab == 0 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            FriendsTabButton.GetComponentInChildren<TextMeshProUGUI>().color
            = _selectedTab == 1 ? new Color(0, 105f / 255, 224f / 255) : Color.white;

            // Switching the top-level tab always resets both sub-tab groups to this week.
            SelectTopListTab(0);
            SelectSocialTab(0);
        }

        private void SelectTopListTab(int index)
        {
            // Only the first child of each content object is toggled; index 0 shows this week's
            // list and 1 last week's, and the matching button's text and image take the selected
            // blue.
            topThisWeekContent.transform.GetChild(0).gameObject.SetActive(index == 0);
            topLastWeekContent.transform.GetChild(0).gameObject.SetActive(index == 1);
            topThisWeekTabButton.GetComponentInChildren<TextMeshProUGUI>().color
            = index == 0 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            topThisWeekTabButton.GetComponentInChildren<Image>().color
            = index == 0 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            topLastWeekTabButton.GetComponentInChildren<TextMeshProUGUI>().color
             = index == 1 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            topLastWeekTabButton.GetComponentInChildren<Image>().color
             = index == 1 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
        }

        private void SelectSocialTab(int index)
        {
            // Same scheme as SelectTopListTab, applied to the friends sub-tabs.
            socialThisWeekContent.transform.GetChild(0).gameObject.SetActive(index == 0);
            socialLastWeekContent.transform.GetChild(0).gameObject.SetActive(index == 1);
            socialThisWeekTabButton.GetComponentInChildren<TextMeshProUGUI>().color
             = index == 0 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            socialThisWeekTabButton.GetComponentInChildren<Image>().color
             = index == 0 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            socialLastWeekTabButton.GetComponentInChildren<TextMeshProUGUI>().color
             = index == 1 ? new Color(0, 105f / 255, 224f / 255) : Color.white;
            socialLastWeekTabButton.GetComponentInChildren<Image>().color
              = index == 1 ? new Color(0, 105f / 255, 224f / 255) : Color.white;

        }

        internal override void Present(System.Action onComplete)
        {
            // Reset runs before Prepare so handlers are detached and old rows pooled before
            // anything is refilled or resubscribed; onComplete is called synchronously, with no
            // transition.
            Reset();
            Prepare();
            onComplete();
        }

        private void Prepare()
        {


            // The first presentation calls UiUtils.UpdateFlag instead of filling rows; later
            // presentations fill right away from the service's current data, so earlier results
            // show beneath the loading spinner.
            if (_firstTime)
            {
                UiUtils.UpdateFlag("_");
                _firstTime = false;
            }
            else
            {
                FillLeaderboards();
            }

            // Loading is called directly so the spinner and timeout start before any event
            // arrives; the subscriptions that follow are undone by Reset or OnDisable.
            Loading();
            GameEvents.OnLeaderboardLoaded += Refresh;
            GameEvents.OnSocialLeaderboardLoaded += Refresh;
            GameEvents.OnLeaderboardLoading += Loading;
            GameEvents.OnLeaderboardFailed += Failed;
            base.OnMenuWillAppear();
            TutorialController.context.AddTrigger("chest_hunt_step2");
        }

        private void Reset()
        {
            GameEvents.OnLeaderboardLoaded -= Refresh;
            GameEvents.OnSocialLeaderboardLoaded -= Refresh;
            GameEvents.OnLeaderboardLoading -= Loading;
            GameEvents.OnLeaderboardFailed -= Failed;
            ClearLeaderboards();
            // The share button stays hidden until a Refresh after a successful load.
            shareButton.gameObject.SetActive(false);
        }

        private void FillUserRank()
        {

            // Fills the footer strip with the rows around the player and scrolls it so the
            // player's rank is in view.
            TournamentUserData[] aroundMeLeaderBoard = GameServices.GetTournamentService().GetAroundMeLeaderBoard();

            for (int i = 0; i < aroundMeLeaderBoard.Length; i++)
            {

                CreateTournamentUserRow(aroundMeLeaderBoard[i], aroundMeContent.transform);
            }

            // Each row is 64 units tall, so 5 entries give a content height of 320.
            aroundMeContent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * aroundMeLeaderBoard.Length);

            // Skipping the scroll on an empty list also keeps GetRankRatio from dividing by zero.
            if (aroundMeLeaderBoard.Length > 0)
            {
                aroundMeScroll.verticalNormalizedPosition =
                    GetRankRatio(GameServices.GetTournamentService().GetAroundMeLeaderBoardRank(),
                        aroundMeLeaderBoard.Length);
            }
        }

        private void CreateTournamentUserRow(TournamentUserData data, Transform parent)
        {
            // Rows come from the pool by key; SetParent with worldPositionStays false keeps the
            // row's local position, rotation and scale relative to the new parent instead of its
            // world pose.
            var row = ObjectPool.GetInstance().GetObject("TournamentUserInfo");
            row.transform.SetParent(parent, false);
            row.SetActive(true);
            row.GetComponent<TournamentUserInfoRow>().Init(data);
        }

        private void CreateTournamentUserFriendRow(TournamentUserData data, Transform parent)
        {
            // Same as CreateTournamentUserRow but takes the friends row from the pool; both kinds
            // are initialised through TournamentUserInfoRow.
            var row = ObjectPool.GetInstance().GetObject("TournamentFriendUserInfo");
            row.transform.SetParent(parent, false);
            row.SetActive(true);
            row.GetComponent<TournamentUserInfoRow>().Init(data);
        }

        /// <summary>
        /// Returns the star slider fill between 0 and 1: at or above the last badge limit it is
        /// exactly 1, otherwise each limit band i adds ratios[i] scaled by how far the stars got
        /// through that band. With assumed limits 10 then 50 and 30 stars, band 0 adds min(30,
        /// 10)/10 × 0.045 = 0.045, band 1 adds min(20, 40)/40 × 0.228 = 0.114, and later bands add
        /// 0.
        /// </summary>
        private float CalculateStarSliderRatio()
        {
            float currentStar = PlayerUtils.GetGame().player.stars;

            float ratio = 0f;

            if (currentStar >= Constants.TOURNAMENT_BADGE_STAR_LIMITS[Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length - 1])
            {
                ratio = 1f;
            }
            else
            {
                // Band weights in order; the limits array may have at most five entries, or
                // ratios[i] throws IndexOutOfRangeException.
                float[] ratios = new float[] { 0.045f, 0.228f, 0.228f, 0.228f, 0.23f };

                int diff = 0;
                int prev = 0;

                for (int i = 0; i < Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length; ++i)
                {
                    diff = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i] - prev;

                    // Stars below the band count as 0 and stars past it are capped at the band
                    // width, so each band adds between 0 and its full weight; currentStar is a
                    // float, so this is float division even though diff is an int.
                    ratio += (Mathf.Min(Mathf.Max(0, currentStar - prev), diff) / diff) * ratios[i];


                    prev = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i];
                }
            }

            return ratio;
        }

        private void Refresh()
        {
            // Clearing the flag first stops a pending timeout from later drawing failure images
            // over fresh data.
            _timeOutCall = false;
            SetFailImages(false, false);
            RemoveLoadingImages();
            // Clearing before filling sends rows from earlier loads back to the pool instead of
            // letting them pile up.
            ClearLeaderboards();
            FillLeaderboards();
            shareButton.gameObject.SetActive(true);
            FriendsTabButton.gameObject.SetActive(GameServices.GetFacebookService().IsLoggedIn());
        }

        private void Loading()
        {
            // An empty leaderboard picks the middle and footer spinners; otherwise only the top
            // spinner turns over the existing rows. Each spinner turns -360 degrees every 1.5
            // seconds, repeated 999 times.
            bool isLeaderboardEmpty = GameServices.GetTournamentService().GetLeaderBoard().Length == 0;
            SetFailImages(false, isLeaderboardEmpty);
            SetLoadingImages(isLeaderboardEmpty);
            if (isLeaderboardEmpty)
            {
                LeanTween.rotateAround(loadingMiddle, Vector3.forward, -360, 1.5f).setRepeat(999);
                LeanTween.rotateAround(loadingFooter, Vector3.forward, -360, 1.5f).setRepeat(999);
            }
            else
            {
                LeanTween.rotateAround(loadingTop, Vector3.forward, -360, 1.5f).setRepeat(999);
            }

            _timeOutCall = true;

            // Each call schedules its own 8-second timeout and none is cancelled; the flag alone
            // decides whether a timeout shows failure.
            LeanTween.delayedCall(8.0f, OnTimeOut);
        }

        private void OnTimeOut()
        {
            if (_timeOutCall)
            {
                // The failure variant again follows whether the leaderboard is empty at the moment
                // of the timeout.
                SetFailImages(true, GameServices.GetTournamentService().GetLeaderBoard().Length == 0);
            }
        }

        private void Failed()
        {
            // A reported failure always uses the empty-list variant, showing the middle and footer
            // images.
            SetFailImages(true, true);
        }

        private void SetLoadingImages(bool isLeaderboardEmpty)
        {
            loadingTop.SetActive(!isLeaderboardEmpty);
            loadingMiddle.SetActive(isLeaderboardEmpty);
            loadingFooter.SetActive(isLeaderboardEmpty);
        }

        private void SetFailImages(bool isFailed, bool isLeaderboardEmpty)
        {
            // Every change of failure state also stops and hides all spinners; a caller that wants
            // a spinner turns it back on afterwards, as Loading does.
            RemoveLoadingImages();

            failTop.SetActive(isFailed && !isLeaderboardEmpty);
            failMiddle.SetActive(isFailed && isLeaderboardEmpty);
            failFooter.SetActive(isFailed && isLeaderboardEmpty);
        }

        private void RemoveLoadingImages()
        {
            // Cancelling the tweens before hiding stops the repeating rotations from running on
            // hidden objects.
            LeanTween.cancel(loadingTop);
            LeanTween.cancel(loadingMiddle);
            LeanTween.cancel(loadingFooter);

            loadingTop.SetActive(false);
            loadingMiddle.SetActive(false);
            loadingFooter.SetActive(false);
        }

        /// <summary>
        /// Rebuilds all four lists from the tournament service; an empty friends list shows its
        /// invite text instead of rows. The footer shows the around-me rank strip only when
        /// PlayerUtils reports enough stars, otherwise an info panel.
        /// </summary>
        private void FillLeaderboards()
        {

            TournamentUserData[] leaderBoard = GameServices.GetTournamentService().GetLeaderBoard();
            TournamentUserData[] lastWeekLeaderBoard = GameServices.GetTournamentService().GetLastWeekLeaderBoard();

            TournamentUserData[] socialLeaderBoard = GameServices.GetTournamentService().GetSocialLeaderBoard();
            TournamentUserData[] socialLastWeekLeaderBoard = GameServices.GetTournamentService().GetSocialLastWeekLeaderBoard();

            for (int i = 0; i < leaderBoard.Length; i++)
            {
                CreateTournamentUserRow(leaderBoard[i], leaderboardContainer.transform);

            }

            for (int i = 0; i < lastWeekLeaderBoard.Length; i++)
            {
                CreateTournamentUserRow(lastWeekLeaderBoard[i], leaderboardLastWeekContainer.transform);
            }

            socialThisWeekInviteFriendsText.SetActive(socialLeaderBoard.Length == 0);
            socialLastWeekInviteFriendsText.SetActive(socialLastWeekLeaderBoard.Length == 0);

            for (int i = 0; i < socialLeaderBoard.Length; i++)
            {
                CreateTournamentUserFriendRow(socialLeaderBoard[i], leaderboardFriendsContainer.transform);
            }

            for (int i = 0; i < socialLastWeekLeaderBoard.Length; i++)
            {
                CreateTournamentUserFriendRow(socialLastWeekLeaderBoard[i], leaderboardLastWeekFriendsContainer.transform);
            }

            // Only the two top-list containers get an explicit height, 64 units per row.
            leaderboardContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * leaderBoard.Length);
            leaderboardLastWeekContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * lastWeekLeaderBoard.Length);

            if (PlayerUtils.HaveEnoughStarForTournament())
            {
                footerInfo.SetActive(false);
                footerRank.SetActive(true);

                FillUserRank();
            }
            else
            {
                footerInfo.SetActive(true);
                footerRank.SetActive(false);
            }
        }

        private void ClearLeaderboards()
        {
            Transform obj;

            // Detaching each child lowers childCount, which is what lets each while loop finish,
            // and it takes the pooled row out of the container.
            while (leaderboardContainer.transform.childCount > 0)
            {
                obj = leaderboardContainer.transform.GetChild(0);
                obj.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(obj.gameObject);
            }

            while (leaderboardLastWeekContainer.transform.childCount > 0)
            {
                obj = leaderboardLastWeekContainer.transform.GetChild(0);
                obj.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(obj.gameObject);
            }

            while (leaderboardFriendsContainer.transform.childCount > 0)
            {
                obj = leaderboardFriendsContainer.transform.GetChild(0);
                obj.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(obj.gameObject);
            }

            while (leaderboardLastWeekFriendsContainer.transform.childCount > 0)
            {
                obj = leaderboardLastWeekFriendsContainer.transform.GetChild(0);
                obj.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(obj.gameObject);
            }

            while (aroundMeContent.transform.childCount > 0)
            {
                obj = aroundMeContent.transform.GetChild(0);
                obj.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(obj.gameObject);
            }
        }

        /// <summary>
        /// Maps a 1-based rank to a ScrollRect vertical position where 1 is the top: rank 1 of 10
        /// gives 1.0, rank 6 of 10 gives 0.5 and rank 10 of 10 gives 0.1.
        /// </summary>
        private float GetRankRatio(float rank, float total)
        {
            return 1.0f - ((rank - 1.0f) / total);
        }

        internal override void OnBackButtonClicked()
        {
            // The back button takes the same close path, including its sound and analytics event.
            base.OnBackButtonClicked();
            onCloseButtonClicked();
        }
    }
}
