/*
 * Social login contract that fetches game friends and gift requests, sends and accepts gift chests
 * between friends, opens an invite dialog and refreshes a gift count badge.
 */
using BrataRen.Framework.Services;
using BrataRen.Bounzy;
using System.Collections.Generic;

public interface IFacebookService : IProvider
{
    bool IsLoggedIn();
    bool IsTryingToLogin();
    void LoginWithLoginButton();
    void Logout();
    void FetchGameFriendsList();
    void FetchGiftRequests();
    void SendGiftChest(FBFriend friend);
    bool AcceptChestGift(FBFriend friend);
    FBFriend GetChestGiftedByFriend();
    void ShowFriendInviteDialog();
    List<FBFriend> GetFriends();
    void UpdateGiftCountBadge();
}
