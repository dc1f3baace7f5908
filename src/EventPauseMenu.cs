/*
 * Pause menu for event stages. Appearing saves the player and swaps the current game status for
 * PAUSED; once shown, it freezes time, pauses looping sounds and shows Home only past stage 2.
 * Disappearing restores time, sounds and the saved status. Resume pops the menu after raising
 * OnBeforePauseMenuClosed, Restart and Home leave through Main, and the sound and music buttons
 * toggle audio settings and redraw their sprites through UpdateUI.
 */
using System;
using Entitas;
using BrataRen.Framework.Context;
using UnityEngine;
using UnityEngine.UI;

public class EventPauseMenu : MenuSystem.Menu
{
    public Button ResumeButton;
    public Button CloseButton;
    public Button SoundButton;
    public Button MusicButton;
    public Button HomeButton;
    public Button RestartButton;
    public ToggleSprites SoundSprites;
    public ToggleSprites MusicSprites;
    public ToggleSprites BackgroundSprites;
    /// <summary>
    /// Raised on resume before the menu is popped, so listeners run while time is still frozen.
    /// </summary>
    public static event Action OnBeforePauseMenuClosed;
    /// <summary>
    /// Holds the status that PAUSED overwrote; it is written back on disappear.
    /// </summary>
    private BrataRen.Bounzy.GameStatus previousGameStatus;

    // Start is called before the first frame update
    void Start()
    {
        CloseButton.onClick.AddListener(onResumeButtonClicked);
        ResumeButton.onClick.AddListener(onResumeButtonClicked);
        SoundButton.onClick.AddListener(onSoundButtonClicked);
        MusicButton.onClick.AddListener(onMusicButtonClicked);
        HomeButton.onClick.AddListener(onHomeButtonClicked);
        RestartButton.onClick.AddListener(onRestartButtonClicked);

        // Sets the initial sprites from the current audio settings.
        UpdateUI();
    }


    public void onSoundButtonClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        ToggleSettingsBool(SettingsType.SFX);
        UpdateUI();
    }


    public void onMusicButtonClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        ToggleSettingsBool(SettingsType.MUSIC);
        UpdateUI();
    }


    public void onHomeButtonClicked()
    {
        // Chest Reward
        if (BrataRen.Bounzy.StageUtils.IsChestDropped())
        {
            // When a chest has dropped, the currency rewards of every entity in the Enemy group
            // are added to it before RewardChest pays out; for example, two enemies worth 10 and
            // 15 add 25.
            var enemies = Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy);
            var totalEarned = 0;

            foreach (var entity in enemies.GetEntities())
            {
                totalEarned += entity.enemy.data.currencyReward;
            }

            BrataRen.Bounzy.StageUtils.AddSoftCurrencyToChest(totalEarned);
        }

        // This runs whether or not a chest dropped, and the gold logged below is read after it.
        BrataRen.Bounzy.StageUtils.RewardChest();

        GameServices.GetAudioService().PlayEffect("uitap");
        BrataRen.Bounzy.AnalyticsUtils.SendEconEarnEvent("kill", BrataRen.Bounzy.StageUtils.GetStage(), BrataRen.Bounzy.Currency.Soft, BrataRen.Bounzy.StageUtils.GetGoldEarned());
        BrataRen.Bounzy.AnalyticsUtils.SendEndEvent("leave");
        BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("home", "pause_menu");
        Main.GetInstance().BackToTheEventMenu();
    }


    public void onResumeButtonClicked()
    {
        // The null check avoids invoking an event that has no subscribers.
        if (OnBeforePauseMenuClosed != null)
            OnBeforePauseMenuClosed();

        GameServices.GetAudioService().PlayEffect("uitap");
        BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("resume", "pause_menu");
        _menuManager.Pop();
    }


    public void onRestartButtonClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("restart", "pause_menu");
        Main.GetInstance().RestartEvent();
    }


    private void ToggleSettingsBool(SettingsType type)
    {
        switch (type)
        {
            case SettingsType.SFX:
                GameServices.GetAudioService().ToggleAudio();
                // The muted state is read after the toggle, so the logged label names the new
                // state.
                BrataRen.Bounzy.AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMuted() ? "sound_off" : "sound_on", "settings_menu");
                break;
            case SettingsType.MUSIC:
                GameServices.GetAudioService().ToggleMusic();
                BrataRen.Bounzy.AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMusicMuted() ? "music_off" : "music_on", "settings_menu");
                break;
            // These settings are ignored here.
            case SettingsType.ADS_ENABLED:
                break;
            case SettingsType.NOTIFICATIONS_ENABLED:
                break;
        }
    }


    private void UpdateUI()
    {
        // Each button's first child holds the icon and the button's own Image holds the
        // background; both switch between off and on sprites by the current mute state.
        var soundIcon = SoundButton.transform.GetChild(0).GetComponent<Image>();
        var soundBackground = SoundButton.transform.GetComponent<Image>();
        soundIcon.sprite = GameServices.GetAudioService().IsMuted() ? SoundSprites.offSprite : SoundSprites.onSprite;
        soundBackground.sprite = GameServices.GetAudioService().IsMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;

        var musicIcon = MusicButton.transform.GetChild(0).GetComponent<Image>();
        var musicBackground = MusicButton.transform.GetComponent<Image>();
        musicIcon.sprite = GameServices.GetAudioService().IsMusicMuted() ? MusicSprites.offSprite : MusicSprites.onSprite;
        musicBackground.sprite = GameServices.GetAudioService().IsMusicMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
        UpdateUI();
        BrataRen.Bounzy.PlayerUtils.Save();

        previousGameStatus = Pools.sharedInstance.game.gameStatus.value;
        Pools.sharedInstance.game.gameStatus.value = BrataRen.Bounzy.GameStatus.PAUSED;
    }

    internal override void OnMenuDidAppear()
    {
        base.OnMenuDidAppear();

        // only show quit button after stage 2 is beat
        var gameData = (BrataRen.Bounzy.GameData)Context.GetInstance().GetData("game_context", "game_data");
        // Level 3 or higher shows the button; levels 1 and 2 hide it.
        HomeButton.gameObject.SetActive(gameData.player.stageLevel > 2);

        GameServices.GetAudioService().PauseLoopingSounds();
        // Freezes scaled time until OnMenuDidDisappear sets it back to 1.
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

        // The saved status is restored only if the status component still exists.
        if (Pools.sharedInstance.game.hasGameStatus)
            Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
    }

    private void OnDestroy()
    {
        ResumeButton.onClick.RemoveListener(onResumeButtonClicked);
        SoundButton.onClick.RemoveListener(onSoundButtonClicked);
        HomeButton.onClick.RemoveListener(onHomeButtonClicked);
    }

    /// <summary>
    /// The back button behaves like Resume after the base handling.
    /// </summary>
    internal override void OnBackButtonClicked()
    {
        base.OnBackButtonClicked();
        onResumeButtonClicked();
    }
}
