/*
 * The player's profile as the backend knows it: the display name and the country code, "N/A" when
 * the country is unknown.
 */
namespace BrataRen.Framework.Services.GameBackend
{
	public class PlayerProfileData
	{
		public string DisplayName;
		public string Country;
	}
}
