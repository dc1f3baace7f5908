/*
 * Shows the player's Facebook friends as pooled list rows, one per friend id, and keeps them
 * sorted. Rows are added in Awake and on every friends-updated event while the menu is enabled,
 * and a change in any friend's gift status re-sorts them. While active, the menu asks the Facebook
 * service for gift requests every five seconds, and a logout event closes it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class FacebookFriendsListMenu : Menu
    {
        [SerializeField]
        Button InviteButton;
        [SerializeField]
        Button CloseButton;
        [SerializeField]
        GameObject noFriendsText;
        /// <summary>
        /// Keyed by friend id; rows are only added here, which lets UpdateFriends skip friends that
        /// already have one.
        /// </summary>
        Dictionary<string, FacebookFriendListItem> friendsListItems = new Dictionary<string, FacebookFriendListItem>();

        /// <summary>
        /// Starts at 0, so the first Update fetches at once; a fetch at Time.time 12.3 then blocks
        /// further fetches until 17.3.
        /// </summary>
        float nextRefreshTime;

        [SerializeField]
        Transform ListParent;

        private void Awake()
        {
            // Runs before OnEnable subscribes, so the rows reflect whatever friends the service
            // already holds when the menu wakes.
            UpdateFriends();
        }

        private void Start()
        {
            InviteButton.onClick.AddListener(OnInviteButtonClicked);
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
        }

        void Update()
        {
            if (nextRefreshTime > Time.time)
                return;

            nextRefreshTime = Time.time + 5f;
            GameServices.GetFacebookService().FetchGiftRequests();
        }

        private void OnEnable()
        {
            GameEvents.OnFacebookFriendsUpdated += UpdateFriends;
            GameEvents.OnFacebookLoggedOut += CloseMenu;
        }

        private void OnDisable()
        {
            GameEvents.OnFacebookFriendsUpdated -= UpdateFriends;
            GameEvents.OnFacebookLoggedOut -= CloseMenu;
        }

        public void OnInviteButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetFacebookService().ShowFriendInviteDialog();
        }

        public void OnCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "facebook_menu");
            _menuManager.Pop();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        void UpdateFriends()
        {
            List<FBFriend> friends = GameServices.GetFacebookService().GetFriends();
            // A null list leaves the existing rows and the no-friends label unchanged.
            if (friends == null)
                return;

            noFriendsText.SetActive(friends.Count == 0);

            //Check for new friends added to list
            for (int i = 0; i < friends.Count; i++)
            {
                if (friendsListItems.ContainsKey(friends[i].Id))
                    continue;
                CreateFriendListItem(friends[i]);
            }
            OrderFriendList();
        }

        void CreateFriendListItem(FBFriend friend)
        {
            GameObject friendGo = ObjectPool.GetInstance().GetObject("FacebookFriendListItem");
            friendGo.transform.SetParent(ListParent, false);
            friendGo.SetActive(true);
            FacebookFriendListItem listItem = friendGo.GetComponent<FacebookFriendListItem>();
            listItem.SetUser(friend);
            friendsListItems.Add(friend.Id, listItem);
            listItem.Friend.giftButtonStatusChanged.AddListener(OrderFriendList);
        }

        /// <summary>
        /// Sorts ascending by HasGifts, Stage, StatusId and Name, then moves each row to sibling
        /// index 0 in that order, so the visible order is reversed: for A without gifts and B with
        /// gifts, A goes to 0, then B goes above it.
        /// </summary>
        void OrderFriendList()
        {
            var ordredFriendList = friendsListItems
                .OrderBy(x => x.Value.Friend.HasGifts)
                .ThenBy(x => x.Value.Friend.Stage)
                .ThenBy(x => x.Value.Friend.StatusId)
                .ThenBy(x => x.Value.Friend.Name);
            foreach (var item in ordredFriendList)
                item.Value.transform.SetSiblingIndex(0);
        }

        private void CloseMenu()
        {
            // Pops only when this menu is on top, so a logout while another menu is showing leaves
            // that one in place.
            if (_menuManager.activeMenu.type == MenuType.FacebookFriendList)
                _menuManager.Pop();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnCloseButtonClicked();
        }
    }
}
