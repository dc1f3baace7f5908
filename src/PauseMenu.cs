/*
 * Pause menu that freezes the game while shown. On appearing it refreshes the sound and music
 * toggles, saves the player and switches the game status to PAUSED; once fully shown it pauses
 * looping sounds and sets Time.timeScale to 0. When it has disappeared those steps are undone and
 * the saved status is restored. Resume, close and back raise OnBeforePauseMenuClosed and pop the
 * menu; home pays out the chest and returns to the main menu; restart hands over to Main.
 */
using MenuSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Entitas;

public class PauseMenu : Menu {

	[SerializeField] public Button ResumeButton, CloseButton, SoundButton, MusicButton, HomeButton, RestartButton;

	/// <summary>
	/// Raised before the pop, while the game is still paused, so listeners such as power-up rows
	/// can close their UI first.
	/// </summary>
	public static event System.Action OnBeforePauseMenuClosed;

	public ToggleSprites SoundSprites, MusicSprites, BackgroundSprites;

	/// <summary>
	/// Game status held while paused; it is written in OnMenuWillAppear and restored in
	/// OnMenuDidDisappear.
	/// </summary>
	BrataRen.Bounzy.GameStatus previousGameStatus;

	// Use this for initialization
	void Start () {
		CloseButton.onClick.AddListener(onResumeButtonClicked);
		ResumeButton.onClick.AddListener(onResumeButtonClicked);
		SoundButton.onClick.AddListener(onSoundButtonClicked);
		MusicButton.onClick.AddListener(onMusicButtonClicked);
		HomeButton.onClick.AddListener(onHomeButtonClicked);
		RestartButton.onClick.AddListener(onRestartButtonClicked);
		UpdateUI();
	}

	public void onSoundButtonClicked () {
		GameServices.GetAudioService().PlayEffect("uitap");
		ToggleSettingsBool(SettingsType.SFX);
		UpdateUI();
	}

	public void onMusicButtonClicked () {
		GameServices.GetAudioService().PlayEffect("uitap");
		ToggleSettingsBool(SettingsType.MUSIC);
		UpdateUI();
	}

	public void onHomeButtonClicked () {
		// With a chest dropped, the currency reward of every remaining enemy is added to it before
		// the payout: enemies worth 10 and 15 add 25.
		if (BrataRen.Bounzy.StageUtils.IsChestDropped()) {
			Group chestEnemies = Pools.sharedInstance.game.GetGroup (GameMatcher.Enemy);
			int totalGoldEarned = 0;
			foreach (Entity chestEnemy in chestEnemies.GetEntities() )
				totalGoldEarned += chestEnemy.enemy.data.currencyReward;
	    	BrataRen.Bounzy.StageUtils.AddSoftCurrencyToChest(totalGoldEarned);
		}
       	// RewardChest runs in every case, whether or not the branch above added gold.
       	BrataRen.Bounzy.StageUtils.RewardChest ();

		GameServices.GetAudioService ().PlayEffect("uitap");
		BrataRen.Bounzy.AnalyticsUtils.SendEconEarnEvent ("kill", BrataRen.Bounzy.StageUtils.GetStage (), BrataRen.Bounzy.Currency.Soft, BrataRen.Bounzy.StageUtils.GetGoldEarned (), null, null);
		BrataRen.Bounzy.AnalyticsUtils.SendEndEvent ("leave");
		BrataRen.Bounzy.AnalyticsUtils.SendUIEvent ("home", "pause_menu");
		Main.GetInstance ().BackToTheMenu ();
	}

	public void onResumeButtonClicked () {

		if (OnBeforePauseMenuClosed != null)
		{
			OnBeforePauseMenuClosed();
		}

		GameServices.GetAudioService().PlayEffect("uitap");
		BrataRen.Bounzy.AnalyticsUtils.SendUIEvent ("resume", "pause_menu");
		_menuManager.Pop();
	}

	public void onRestartButtonClicked () {
		GameServices.GetAudioService().PlayEffect("uitap");
		BrataRen.Bounzy.AnalyticsUtils.SendUIEvent ("restart", "pause_menu");
		Main.GetInstance ().Restart();
	}

	private void ToggleSettingsBool (SettingsType type) {
		switch (type) {
			case SettingsType.SFX:
				GameServices.GetAudioService().ToggleAudio();
				// The muted state is read after toggling, so the event reports the new setting:
				// muting sends sound_off.
				BrataRen.Bounzy.AnalyticsUtils.SendUIEvent (GameServices.GetAudioService ().IsMuted () ? "sound_off" : "sound_on", "settings_menu");
				break;
			case SettingsType.MUSIC:
				GameServices.GetAudioService().ToggleMusic();
				BrataRen.Bounzy.AnalyticsUtils.SendUIEvent (GameServices.GetAudioService ().IsMusicMuted () ? "music_off" : "music_on", "settings_menu");
				break;
			case SettingsType.ADS_ENABLED:
				// Do Nothing
				break;
			case SettingsType.NOTIFICATIONS_ENABLED:
				// Do Nothing
				break;
			default:
				break;
		}
	}

	private void UpdateUI () {
		// Child 0 holds the icon and the button's own Image holds the background; sound and music
		// share the BackgroundSprites pair.
		Image SoundSprite = SoundButton.transform.GetChild (0).GetComponent<Image> ();
		Image SoundBackground = SoundButton.transform.GetComponent<Image> ();

		SoundSprite.sprite = GameServices.GetAudioService().IsMuted() ? SoundSprites.offSprite : SoundSprites.onSprite;
		SoundBackground.sprite = GameServices.GetAudioService().IsMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;

		Image MusicSprite = MusicButton.transform.GetChild (0).GetComponent<Image> ();
		Image MusicBackground = MusicButton.transform.GetComponent<Image> ();

		MusicSprite.sprite = GameServices.GetAudioService().IsMusicMuted() ? MusicSprites.offSprite : MusicSprites.onSprite;
		MusicBackground.sprite = GameServices.GetAudioService().IsMusicMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		UpdateUI();
		BrataRen.Bounzy.PlayerUtils.Save();

		// The status is saved before it is overwritten, so resuming returns the game to the status
		// it was paused from, such as WAITING_INPUT.
		previousGameStatus = Pools.sharedInstance.game.gameStatus.value;
		Pools.sharedInstance.game.gameStatus.value = BrataRen.Bounzy.GameStatus.PAUSED;
	}

	internal override void OnMenuDidAppear()
	{
		base.OnMenuDidAppear();
		BrataRen.Bounzy.GameData gameData = (BrataRen.Bounzy.GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
		// Home is offered only past stage 2, for example from stage 3, or in debug mode.
		HomeButton.gameObject.SetActive(gameData.player.stageLevel > 2 || GameManager.Instance.DebugModel);
		GameServices.GetAudioService().PauseLoopingSounds();
		// The game freezes only once the menu is fully shown; tweens that ignore time scale keep
		// running.
		Time.timeScale = 0;
	}

	internal override void Present(System.Action onComplete)
	{
		onComplete();
	}

	internal override void OnMenuDidDisappear()
	{
		base.OnMenuDidDisappear();
		Time.timeScale = 1;
		GameServices.GetAudioService().UnpauseLoopingSounds();
		// The saved status is written back only while the game context still has a status
		// component.
		if (Pools.sharedInstance.game.hasGameStatus)
			Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
	}

	private void OnDestroy () {
		ResumeButton.onClick.RemoveListener(onResumeButtonClicked);
		SoundButton.onClick.RemoveListener(onSoundButtonClicked);
		HomeButton.onClick.RemoveListener(onHomeButtonClicked);
	}

	internal override void OnBackButtonClicked()
	{
		base.OnBackButtonClicked();
		onResumeButtonClicked();
	}
}
