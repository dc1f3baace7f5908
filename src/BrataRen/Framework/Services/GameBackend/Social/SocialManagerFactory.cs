/*
 * Always returns a new MockSocial for the given social network, after passing a notice to
 * GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.Social.Mock;

namespace BrataRen.Framework.Services.GameBackend.Social
{
	public static class SocialManagerFactory
	{
		public static ISocial GetSocialManager(String socialType, String type = null)
		{
			GameBackendService.LogMock ("[SocialManagerFactory] Using the mock adapter for the " + socialType + " social manager.");

			return new MockSocial (socialType);
		}
	}
}
