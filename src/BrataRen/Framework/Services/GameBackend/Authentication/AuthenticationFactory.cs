/*
 * Always returns a new MockAuthentication, so each caller gets its own authentication state, after
 * passing a notice to GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.Authentication.Mock;

namespace BrataRen.Framework.Services.GameBackend.Authentication
{
	public static class AuthenticationFactory
	{
		public static IAuthentication GetAuthenticationAdapter(String type = null)
		{
			GameBackendService.LogMock ("[AuthenticationFactory] Using the mock adapter for authentication.");

			return new MockAuthentication ();
		}
	}
}
