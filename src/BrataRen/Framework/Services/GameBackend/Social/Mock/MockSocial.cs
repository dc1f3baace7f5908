/*
 * Implements ISocial with the same users as the mock Facebook adapter: connecting yields the
 * player's own user and the friend list holds the mock friends. Callbacks run one frame later,
 * as a real network answer would, so a caller is never called back inside its own request.
 * onError is never called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services.SocialNetwork.Facebook;

namespace BrataRen.Framework.Services.GameBackend.Social.Mock
{
	public class MockSocial : ISocial
	{
		private readonly string _socialType;
		private bool _isConnected;

		public MockSocial(string socialType)
		{
			_socialType = socialType;
		}

		public bool IsConnected
		{
			get { return _isConnected; }
		}

		public void Connect(Action<ISocialUser> onSuccess, Action<GameBackendServiceException> onError)
		{
			new GetMe(self => NextFrame(() =>
			{
				_isConnected = true;
				onSuccess(ToSocialUser(self, true));
			}), null);
		}

		public void RequestGameFriendList(Action<ISocialUser[]> onSuccess, Action<GameBackendServiceException> onError)
		{
			new GetFriends(friends => NextFrame(() =>
			{
				ISocialUser[] users = new ISocialUser[friends.Length];
				for (int i = 0; i < friends.Length; i++)
				{
					users[i] = ToSocialUser(friends[i], false);
				}
				onSuccess(users);
			}), null);
		}

		public void AppInvite(Dictionary<string, object> options = null, Action<string[]> onSuccess = null, Action<GameBackendServiceException> onError = null)
		{
			if (onSuccess != null)
			{
				NextFrame(() => onSuccess(new string[0]));
			}
		}

		private ISocialUser ToSocialUser(FBUser user, bool isOnline)
		{
			SocialUser socialUser = new SocialUser(user.Id, user.Name, isOnline, null, false);
			socialUser.SocialNetworkType = _socialType;
			return socialUser;
		}

		private static void NextFrame(Action action)
		{
			SceneAttachment.AttachCoroutine(RunNextFrame(action));
		}

		private static IEnumerator RunNextFrame(Action action)
		{
			yield return null;
			action();
		}
	}
}
