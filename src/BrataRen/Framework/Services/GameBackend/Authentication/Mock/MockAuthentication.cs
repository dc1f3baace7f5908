/*
 * Implements IAuthentication by succeeding at once. Authenticate marks the session as
 * authenticated and calls onSuccess, and IsPlayerActive reports an active player with a null
 * message. onError is never called.
 */
using System;

using GameSparks.Core;

namespace BrataRen.Framework.Services.GameBackend.Authentication.Mock
{
    public class MockAuthentication : IAuthentication
	{
        private bool _isAuthenticated;

		public MockAuthentication() { }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

		public void Authenticate(Action onSuccess, Action<GameBackendServiceException> onError)
		{
			_isAuthenticated = true;

			onSuccess();
		} 

        public void IsPlayerActive(Action<Boolean, String> onSuccess, Action<GameBackendServiceException> onError)
        {
			onSuccess(true, null);
        }
    }
}
