/// <summary>
/// The four player settings: sound effects, music, ads and notifications.
/// </summary>
public enum SettingsType
{
	SFX = 0,
	MUSIC = 1,
	ADS_ENABLED = 2,
	NOTIFICATIONS_ENABLED = 3
}
