/*
 * Implements IPlayerProfile by keeping the display name it is given and reporting it back in
 * PlayerProfileData with an unknown country ("N/A"). Every call succeeds at once; onError is never
 * called.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.PlayerProfile.Mock
{
	public class MockPlayerProfile : IPlayerProfile
	{
		private string _displayName;

		public MockPlayerProfile() { }

		public void SetDisplayName(string displayName, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			SetDisplayName(displayName, false, onSuccess, onError);
		}

		public void SetDisplayName(string displayName, bool shouldBeUnique, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			_displayName = displayName;
			onSuccess();
		}

		public void GetPlayerProfileData(Action<PlayerProfileData> onSuccess, Action<GameBackendServiceException> onError)
		{
			PlayerProfileData data = new PlayerProfileData();
			data.DisplayName = _displayName;
			data.Country = "N/A";
			onSuccess(data);
		}
	}
}
