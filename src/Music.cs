/// <summary>
/// The two music tracks: in-game at zero and menu at one.
/// </summary>
public enum Music
{
	InGame = 0,
	Menu = 1
}
