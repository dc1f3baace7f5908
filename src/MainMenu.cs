/*
 * Runs the main menu screen. Start wires each button to a handler that usually plays a tap sound,
 * sends an analytics event and asks _menuManager to present another menu. UpdateUI redraws the
 * upgrade badges, the audio toggle sprites, the magic well lock and the announcement panel. The
 * Menu lifecycle overrides gate input through isActive and canvasGroup.interactable.
 * OnMenuDidAppear then picks the popups to show (sale, sign, badge, tournament summary, event
 * started), and tutorials, another active menu or a sibling TutorialPanel hold them back. After
 * backend authentication the menu also keeps a "didIAP" flag in step between the local DB and the
 * backend.
 */
using System;
using BrataRen.Bounzy;
using BrataRen.DataBinding;
using BrataRen.DataBinding.Core;
using BrataRen.Framework.Context;
using Context = BrataRen.Framework.Context.Context;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.Persistency;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using yunCore;

public class MainMenu : MenuSystem.Menu
{
	/// <summary>
	/// Inspector-assigned buttons. Store, Gold and Diamond get listeners only when
	/// ConstData.SUPORT_IAP is true, so with IAP off they do nothing.
	/// </summary>
	public Button PlayButton;
	public Button BarracksButton;
	public Button StoreButton;
	public Button GoldButton;
	public Button DiamondButton;
	public Button WallButton;
	public Button SettingsButton;
	public Button MusicButton;
	public Button SoundButton;
	public Button AboutButton;
	public Button SupportButton;
	public Button LanguageButton;
	public Button FacebookLogoutButton;
	public Button MagicWellButton;
	public Button MagicWellLockButton;
	public Button TreasuryButton;
	public Button TournamentButton;
	public Button FacebookButton;
	public Button LiveEventButton;
	public Button HatSelectButton;

	/// <summary>
	/// ToggleSettings shows or hides all of these together.
	/// </summary>
	public RectTransform[] SettingsButtons;

	/// <summary>
	/// _UpdateNewUI shows this only when IAP is supported, the sale has not been bought and
	/// stageLevel is above 3.
	/// </summary>
	public GameObject m_saleStore;

	/// <summary>
	/// The panel is active only while GameManager returns a current entry, and m_opendetial gets
	/// that entry's text.
	/// </summary>
	public GameObject m_openDetialObg;
	public Text m_opendetial;

	/// <summary>
	/// Shows the commander level at which the magic well unlocks, taken from game data in UpdateUI.
	/// </summary>
	public TMPro.TextMeshProUGUI m_magicwellLockLevel;

	public Image MagicWellBadge;

	public Image WallBadge;

	public Image BarracksBadge;

	/// <summary>
	/// ResizeSettings sets its height along the vertical axis, keeping the current anchors.
	/// </summary>
	public RectTransform settingsContainer;

	/// <summary>
	/// ToggleSettings rotates this 180 degrees, counter-clockwise when opening and clockwise when
	/// closing, so each open/close pair returns it to where it started.
	/// </summary>
	public RectTransform settingsImage;

	public RectTransform magicWellLock;

	public LevelPopup levelPopup;

	public GameObject animatedSprites;

	public GameObject liveEventButtonContainer;

	/// <summary>
	/// Read in OnMenuWillDisappear so settings are closed before the menu goes away.
	/// </summary>
	public bool isSettingsOn;

	public ToggleSprites SoundSprites;

	public ToggleSprites MusicSprites;

	public ToggleSprites BackgroundSprites;

	/// <summary>
	/// Static and rebuilt in every Start. It is null before the first Start, which is why Update
	/// checks it.
	/// </summary>
	public static TutorialController tutorialController
	{
		get;
		private set;
	}

	TimeSpan unlockDuration = new TimeSpan(3, 0, 0);

	TimeSpan timeUntilUnlock;

	private bool timeFetched;

	/// <summary>
	/// The Time.time at which gift requests are next fetched. It starts at 0, so the first Update
	/// fetches at once.
	/// </summary>
	private float fbGiftRefreshTime;

	/// <summary>
	/// True only from the end of OnMenuWillAppear until OnMenuWillDisappear. Play and the Barracks,
	/// Store and Wall buttons ignore taps while it is false.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Once set, this instance never shows the event-started popup again.
	/// </summary>
	private bool eventStartedPopupShown;

	/// <summary>
	/// Caches canvasGroup before Start uses it. Subscribes to sale changes so a purchase refreshes
	/// the sale UI; OnDestroy removes this listener.
	/// </summary>
	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.blocksRaycasts = true;
		EventDispatcher.AddListener(EventName.EV_buySaleChanged, _UpdateNewUI);
	}

	// Use this for initialization
	private void Start()
	{
		PlayButton.onClick.AddListener(OnPlayButtonClicked);
		BarracksButton.onClick.AddListener(delegate
		{
			OnMenuButtonClicked(MenuSystem.MenuType.Barracks, "barracks");
		});
		// Each store button gets two listeners: one presents Store with its own analytics name,
		// the other sends the store funnel event.
		if (ConstData.SUPORT_IAP)
		{
			StoreButton.onClick.AddListener(delegate
			{
				OnMenuButtonClicked(MenuSystem.MenuType.Store, "shop_store");
			});
			StoreButton.onClick.AddListener(OnStoreButtonClicked);
			GoldButton.onClick.AddListener(delegate
			{
				OnMenuButtonClicked(MenuSystem.MenuType.Store, "coin_store");
			});
			GoldButton.onClick.AddListener(OnStoreButtonClicked);
			DiamondButton.onClick.AddListener(delegate
			{
				OnMenuButtonClicked(MenuSystem.MenuType.Store, "diamond_store");
			});
			DiamondButton.onClick.AddListener(OnStoreButtonClicked);
		}
		WallButton.onClick.AddListener(delegate
		{
			OnMenuButtonClicked(MenuSystem.MenuType.Wall, "wall");
		});
		SettingsButton.onClick.AddListener(OnSettingsClicked);
		MusicButton.onClick.AddListener(delegate
		{
			ToggleSettingsBool(SettingsType.MUSIC);
		});
		SoundButton.onClick.AddListener(delegate
		{
			ToggleSettingsBool(SettingsType.SFX);
		});
		AboutButton.onClick.AddListener(OnAboutButtonClicked);
		SupportButton.onClick.AddListener(OnSupportButtonClicked);
		LanguageButton.onClick.AddListener(OnLanguageButtonClicked);
		FacebookLogoutButton.onClick.AddListener(OnFacebookLogoutButtonClicked);
		MagicWellButton.onClick.AddListener(OnMagicWellButtonClicked);
		MagicWellLockButton.onClick.AddListener(OnMagicWellButtonClicked);
		TreasuryButton.onClick.AddListener(OnTreasuryButtonClicked);
		TournamentButton.onClick.AddListener(OnTournamentButtonClicked);
		FacebookButton.onClick.AddListener(OnFacebookButtonClicked);
		LiveEventButton.onClick.AddListener(OnLiveEventButtonClicked);
		HatSelectButton.onClick.AddListener(OnHatSelectButtonClicked);
		PlayerUtils.OnPlayerLevelUp += OnPlayerLevelUp;
		UpdateUI();
		GameServices.GetAudioService().SetMusic(Music.Menu);
		GameServices.GetAudioService().PlayMusic(1f, 1f);
		// The tutorial controller is built only from tutorials whose type equals "meta".
		GameData gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");
		tutorialController = new TutorialController(gameData.player.tutorials.Where((TutorialData t) => t.type.Equals("meta")).ToArray());
		tutorialController.InitializeMainMenuTutorials(gameData);
		// This runs later, on each authentication success. `this == null` uses Unity's overloaded
		// equality to skip the work if this menu has already been destroyed.
		GameServices.GetBackendService().AddListener(GameBackendServiceEvent.AUTHENTICATION_SUCCESS, delegate
		{
			if (this == null)
			{
				return;
			}
			// CheckTournamentPopups unsubscribes itself, so each leaderboard load triggers it
			// once.
			GameEvents.OnLeaderboardLoaded += CheckTournamentPopups;
			GameServices.GetTournamentService().PrepareLeaderBoards();
			// "trysyncdidiap" marks an upload still pending. Success clears it and failure keeps
			// it true, so the next authentication retries. With nothing pending, the backend value
			// is pulled instead.
			if (GameServices.GetDB().GetBool("trysyncdidiap", false))
			{
				GameServices.GetBackendService().SetData("didIAP", "true", delegate
				{
					GameServices.GetDB().SetBool("trysyncdidiap", false, true);
				}, delegate(GameBackendServiceException gameBackendServiceException)
				{
					Debug.Log("[MainMenu] Could not set didIAP: " + gameBackendServiceException.Message);
					GameServices.GetDB().SetBool("trysyncdidiap", true, true);
				});
			}
			else
			{
				GameServices.GetBackendService().GetData("didIAP", delegate(string key, string val)
				{
					// A backend "true" is adopted only if the local flag is still false. Saving it
					// and hiding the banner happens once.
					if (val.Equals("true") && !PlayerUtils.DidIAP())
					{
						PlayerUtils.SetDidIAP(value: true, save: true);
						GameServices.GetAdManager().HideBanner();
						Debug.Log("[MainMenu] Got didIAP: " + key + ": " + val);
					}
				}, delegate(GameBackendServiceException gameBackendServiceException)
				{
					Debug.Log("[MainMenu] Could not get didIAP: " + gameBackendServiceException.Message);
				});
			}
		});
		GameServices.GetTournamentService().CheckForTournamentSession();
		GameServices.GetLiveEventService().OnEventLoaded += EventLoadedControls;
		canvasGroup.interactable = true;
		// Starts with settings closed. This also sends a "close" analytics event and rotates
		// settingsImage.
		ToggleSettings(false);
	}

	/// <summary>
	/// Advances the tutorial each frame and fetches gift requests at most every 5 seconds. For
	/// example, a check at Time.time 12.3 against a refresh time of 10 fetches and sets the next
	/// one to 17.3.
	/// </summary>
	private void Update()
	{
		if (tutorialController != null)
		{
			tutorialController.Update(Time.deltaTime);
		}
		if (fbGiftRefreshTime <= Time.time)
		{
			fbGiftRefreshTime = Time.time + 5f;
			GameServices.GetFacebookService().FetchGiftRequests();
		}
	}
	/// <summary>
	/// Does nothing when IAP is unsupported.
	/// </summary>
	public void OnSaleStore()
	{
		if (ConstData.SUPORT_IAP)
		{
			GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
			_menuManager.PresentMenu(MenuSystem.MenuType.SaleStore);
		}
	}
	/// <summary>
	/// If a TutorialPanel is among the parent's children, only m_saleStore is updated and no popup
	/// appears. Otherwise the order is: SaleStorePro once (guarded by SaleProShow), then Sign, then
	/// SaleStore. At stageLevel 3, present is false because it needs more than 3, yet SaleStorePro
	/// can still open because its check uses &gt;= 3.
	/// </summary>
	private void _UpdateNewUI()
	{
		bool present = ConstData.SUPORT_IAP && !GameManager.Instance.HaveBuySale() && PlayerUtils.GetGame().player.stageLevel > 3;
		m_saleStore.gameObject.SetActive(present);
		if (transform.parent.GetComponentInChildren<TutorialPanel>() == null)
		{
			if (!GameManager.Instance.HaveBuySale() && !GameManager.Instance.SaleProShow && PlayerUtils.GetGame().player.stageLevel >= 3)
			{
				_menuManager.PresentMenu(MenuSystem.MenuType.SaleStorePro);
				GameManager.Instance.SaleProShow = true;
			}
			else
			{
				if (GameManager.Instance.CanSign() && PlayerUtils.GetGame().player.stageLevel > 3)
				{
					_menuManager.PresentMenu(MenuSystem.MenuType.Sign);
					return;
				}
				if (present && GameManager.Instance.FirstShowBuySale)
				{
					_menuManager.PresentMenu(MenuSystem.MenuType.SaleStore);
				}
			}
		}
	}
	/// <summary>
	/// isActive is cleared first so a double tap starts only one game. When no Tili is left, only
	/// ByTili opens and isActive stays false until OnMenuWillAppear runs again.
	/// </summary>
	private void OnPlayButtonClicked()
	{
		if (!isActive)
		{
			return;
		}
		isActive = false;
		int num = GameManager.Instance.GetTili();
		if (num <= 0)
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.ByTili);
		}
		else
		{
			// One Tili is spent before the transition. The village is hidden and play starts
			// inside the callback given to the cloud transition.
			GameManager.Instance.ChangeTili(-1);
			Main.GetInstance().ShowMenuWithCloudAnimation(MenuSystem.MenuType.InGame, delegate
			{
				Main.GetInstance().ToggleVillage(value: false);
				Main.GetInstance().Play(isRestart: false);
			});
			AnalyticsUtils.SendUIEvent("play", "main_menu");
			GameServices.GetAudioService().PlayEffect("play", 1f, 1f);
			GameServices.GetTournamentService().GetLeaderBoard();
		}
	}

	private void OnTournamentButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		AnalyticsUtils.SendUIEvent("tournament", "main_menu");
		GameServices.GetTournamentService().PrepareLeaderBoards();
		_menuManager.PresentMenu(MenuSystem.MenuType.TournamentPopup);
	}
	private void OnFacebookButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		AnalyticsUtils.SendUIEvent("facebook", "main_menu");
		// Being offline wins over every other branch.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.NoConnectionPopup);
			return;
		}
		// If an account was bound before but the session is not logged in, the connecting screen
		// opens. A logged-in session goes to the friend list, and anything else goes to login.
		if (GameServices.GetDB().GetBool("facebookBound", false) && !GameServices.GetFacebookService().IsLoggedIn())
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.FacebookConnecting);
		}
		else if (GameServices.GetFacebookService().IsLoggedIn())
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.FacebookFriendList);
		}
		else
		{
			AnalyticsUtils.SendFBConnectEvent("fb_tap", "main_menu");
			_menuManager.PresentMenu(MenuSystem.MenuType.FacebookLogin);
		}
	}
	public void OnSignClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		_menuManager.PresentMenu(MenuSystem.MenuType.Sign);
	}

	/// <summary>
	/// Taps are ignored until the event has loaded. The stored event id is cleared again in
	/// OnMenuDidAppear.
	/// </summary>
	private void OnLiveEventButtonClicked()
	{
		if (!GameServices.GetLiveEventService().IsEventLoaded())
		{
			return;
		}
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		GameServices.GetDB().SetString("liveeventnamekey", LiveEventUtils.GetEventId(), true);
		AnalyticsUtils.SendUIEvent("live_event", "main_menu");
		AnalyticsUtils.SendLiveEventFunnelEvent("click");
		UiUtils.UpdateLiveEventStageText();
		// TEASER opens the upcoming popup and STARTED opens the event map. Both turn off
		// interaction until OnMenuDidAppear restores it. Any other state only sends analytics.
		if (LiveEventUtils.GetState() == EnumLiveEventStatus.TEASER)
		{
			canvasGroup.interactable = false;
			_menuManager.PresentMenu(MenuSystem.MenuType.EventUpcomingPopup);
			AnalyticsUtils.SendLiveEventFunnelEvent("pre_event");
		}
		else if (LiveEventUtils.GetState() == EnumLiveEventStatus.STARTED)
		{
			canvasGroup.interactable = false;
			Main.GetInstance().ShowMenuWithCloudAnimation(MenuSystem.MenuType.EventMap);
		}
	}

	private void OnHatSelectButtonClicked()
	{
		_menuManager.PresentMenu(MenuSystem.MenuType.HatSelectPopup);
	}

	private void OnSettingsClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		ToggleSettings(!isSettingsOn);
	}

	/// <summary>
	/// The rotation sign follows the new state: -180 when opening, +180 when closing.
	/// </summary>
	private void ToggleSettings(bool value)
	{
		isSettingsOn = value;
		if (isSettingsOn)
		{
			AnalyticsUtils.SendUIEvent("settings", "main_menu");
		}
		else
		{
			AnalyticsUtils.SendUIEvent("close", "settings_menu");
		}
		for (int i = 0; i < SettingsButtons.Length; i++)
		{
			SettingsButtons[i].gameObject.SetActive(value);
		}
		LeanTween.rotateAround(settingsImage, Vector3.forward, 180f * ((!isSettingsOn) ? 1 : (-1)), 0.2f);
	}

	private void OnAboutButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		AnalyticsUtils.SendUIEvent("about", "settings_menu");
		_menuManager.PresentMenu(MenuSystem.MenuType.Credits);
	}

	private void OnSupportButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		Util.SendMail();
		AnalyticsUtils.SendUIEvent("support", "settings_menu");
	}

	private void OnLanguageButtonClicked()
	{
		_menuManager.PresentMenu(MenuSystem.MenuType.LanguagePopUp);
	}

	private void OnFacebookLogoutButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		_menuManager.PresentMenu(MenuSystem.MenuType.FacebookLogout);
		AnalyticsUtils.SendFBConnectEvent("logout", "settings_menu");
	}

	/// <summary>
	/// Shared by the Barracks, Store and Wall buttons. eventToFire becomes the analytics event
	/// name, sent after the menu is presented.
	/// </summary>
	private void OnMenuButtonClicked(MenuSystem.MenuType menuToGo, string eventToFire)
	{
		Debug.Log(isActive);
		if (!isActive)
		{
			return;
		}
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		_menuManager.PresentMenu(menuToGo);
		AnalyticsUtils.SendUIEvent(eventToFire, "main_menu");
	}

	private void OnStoreButtonClicked()
	{
		AnalyticsUtils.SendStoreFunnelEvent("store_open", "main_menu");
	}

	/// <summary>
	/// Both the well and its lock button route here. Level 0 means locked, so the lock menu opens.
	/// </summary>
	private void OnMagicWellButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		AnalyticsUtils.SendUIEvent("magic_well", "main_menu");
		if (PlayerUtils.GetMagicWellLevel() != 0)
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.MagicWell);
		}
		else
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.MagicWellLock);
		}
	}

	private void OnTreasuryButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f);
		_menuManager.PresentMenu(MenuSystem.MenuType.ChestPopUp);
	}

	/// <summary>
	/// Called on start, on appear, on level-up and after audio toggles. Each call that leaves the
	/// live event button visible sends the "visible" funnel event again.
	/// </summary>
	private void UpdateUI()
	{
		BarracksBadge.gameObject.SetActive(PlayerUtils.CanUpgradeBarracks());
		WallBadge.gameObject.SetActive(PlayerUtils.CanUpgradeWall() == UpgradeInfo.AVAILABLE);
		MagicWellBadge.gameObject.SetActive(PlayerUtils.CanUpgradeMagicWell() == UpgradeInfo.AVAILABLE || UnitUtils.CanUpgradeHeroes());
		liveEventButtonContainer.SetActive(PlayerUtils.CanSeeEvent() && GameServices.GetLiveEventService().IsEventLoaded());
		if (liveEventButtonContainer.activeSelf)
		{
			AnalyticsUtils.SendLiveEventFunnelEvent("visible");
		}
		// Child 0 of each audio button holds the icon and the button's own Image is the
		// background. Both swap between on and off sprites with the mute state.
		Image sound_image = SoundButton.transform.GetChild(0).GetComponent<Image>();
		Image sound_image_background = SoundButton.transform.GetComponent<Image>();
		sound_image.sprite = ( GameServices.GetAudioService().IsMuted() ? SoundSprites.offSprite : SoundSprites.onSprite );
		sound_image_background.sprite = (GameServices.GetAudioService().IsMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite);
		Image music_image = MusicButton.transform.GetChild(0).GetComponent<Image>();
		Image music_image_background = MusicButton.transform.GetComponent<Image>();
		music_image.sprite = ( GameServices.GetAudioService().IsMusicMuted() ? MusicSprites.offSprite : MusicSprites.onSprite );
		music_image_background.sprite = (GameServices.GetAudioService().IsMusicMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite);
		// The lock and the well button are exclusive: only one is active, chosen by whether the
		// well level is 0.
		magicWellLock.gameObject.SetActive(PlayerUtils.GetMagicWellLevel() == 0);
		MagicWellButton.gameObject.SetActive(!(PlayerUtils.GetMagicWellLevel() == 0));
		m_magicwellLockLevel.text = PlayerUtils.GetGame().player.commander.magicWell.unlockOnCommanderLevel.ToString();
		PlayerUtils.UpdateContext();

		// 公告
		GameManager.OpenDetial detial = GameManager.Instance.GetCurrentDetial();
		if (detial == null)
		{
			m_openDetialObg.SetActive(false);
		}
		else
		{
			m_openDetialObg.SetActive(true);
			// When format is set, placeholders such as {0} in text are filled from data by
			// string.Format. This throws FormatException if text refers to more items than data
			// holds.
			if (detial.format)
			{
				m_opendetial.text = string.Format(detial.text, detial.data);
			}
			else
			{
				m_opendetial.text = detial.text;
			}
		}
	}

	/// <summary>
	/// The analytics name is chosen after the toggle, so it reports the new state. ADS_ENABLED and
	/// NOTIFICATIONS_ENABLED change nothing but still redraw.
	/// </summary>
	private void ToggleSettingsBool(SettingsType type)
	{
		switch (type)
		{
		case SettingsType.SFX:
			GameServices.GetAudioService().ToggleAudio();
			AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMuted() ? "sound_off" : "sound_on", "settings_menu");
			break;
		case SettingsType.MUSIC:
			GameServices.GetAudioService().ToggleMusic();
			AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMusicMuted() ? "music_off" : "music_on", "settings_menu");
			break;
		case SettingsType.ADS_ENABLED:
			break;
		case SettingsType.NOTIFICATIONS_ENABLED:
			break;
		}
		UpdateUI();
	}

	private void ResizeSettings(float value)
	{
		settingsContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value);
	}

	private void OnPlayerLevelUp()
	{
		UpdateUI();
	}

	/// <summary>
	/// Beyond stageLevel 2, canSeeAds is set and saved on every appear. The "ui" context health is
	/// reset to 1, a newly unlocked hat opens its popup, and isActive is set last so buttons only
	/// react after this setup.
	/// </summary>
	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		GameData gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");
		PlayButton.interactable = true;
		if (gameData.player.stageLevel > 2)
		{
			gameData.player.canSeeAds = true;
			PlayerUtils.Save();
		}
		if (LiveEventUtils.GetState() == EnumLiveEventStatus.STARTED)
		{
			UiUtils.UpdateLiveEventStarted(true);
			UiUtils.UpdateLiveEventStageText();
		}
		UpdateUI();
		UiUtils.UpdateContext();
		animatedSprites.SetActive(true);
		ContextManager.Inst["ui"].SetValue("commander.healthPercentage", 1);

		if (HatFactory.Instance.IsNewHatUnlocked)
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.HatSelectPopup);
		}
		isActive = true;
	}


	/// <summary>
	/// Called from the leaderboard event and directly from OnMenuDidAppear. Removing a handler that
	/// is not subscribed is harmless for C# events. The tournament name and chest state are always
	/// refreshed.
	/// </summary>
	private void CheckTournamentPopups()
	{
		GameEvents.OnLeaderboardLoaded -= CheckTournamentPopups;
		UiUtils.UpdateTournamentName();
		GameServices.GetChestService().CheckChestState();
		if (tutorialController != null && (tutorialController.isRunning || tutorialController.ActiveTutorial != null))
		{
			return;
		}
		// Popups open only when no tutorial is running and the active menu's type is 0.
		if (_menuManager.activeMenu.type != 0)
		{
			return;
		}
		// The badge popup takes priority. The summary needs currentTournamentEnded == 2 and resets
		// it to 0 here, so it opens once per ended tournament.
		if (PlayerUtils.LastBadgeGained() > 0 && PlayerUtils.GetCurrentStage() > 2)
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.BadgeGainPopup);
		}
		else if (GameServices.GetTournamentService().GetPlayerLastWeek() != null && PlayerUtils.GetCurrentStage() > 2 && PlayerUtils.GetGame().player.currentTournamentEnded == 2)
		{
			PlayerUtils.GetGame().player.currentTournamentEnded = 0;
			_menuManager.PresentMenu(MenuSystem.MenuType.TournamentSummary);
		}
	}

	/// <summary>
	/// Called when the live event service finishes loading. Players who cannot see events get no
	/// button and no popup.
	/// </summary>
	private void EventLoadedControls()
	{
		if (!PlayerUtils.CanSeeEvent())
		{
			return;
		}
		liveEventButtonContainer.SetActive(true);
		AnalyticsUtils.SendLiveEventFunnelEvent("visible");
		UiUtils.UpdateLiveEventStarted(LiveEventUtils.GetState() == EnumLiveEventStatus.STARTED);
		ControlShowEventStartedPopup();
	}

	private void ControlShowEventStartedPopup()
	{
		// All guards must pass. The flag is set even when the event is already completed, so in
		// that case the popup never shows.
		if (eventStartedPopupShown || !PlayerUtils.CanSeeEvent() || LiveEventUtils.GetState() != EnumLiveEventStatus.STARTED || _menuManager.activeMenu.type != 0 || tutorialController.isRunning || tutorialController.ActiveTutorial != null)
		{
			return;
		}
		eventStartedPopupShown = true;
		UiUtils.UpdateLiveEventStageText();
		if (!LiveEventUtils.IsCompletedEvent())
		{
			_menuManager.PresentMenu(MenuSystem.MenuType.EventStartedPopup);
		}
	}

	/// <summary>
	/// Clears the event id stored by the live event button and raises tutorial triggers. It unlocks
	/// the magic well when allowed, then runs popup selection in order: sale or sign, tournament or
	/// badge, event started. Interaction is restored before a possible interstitial ad.
	/// </summary>
	internal override void OnMenuDidAppear()
	{
		base.OnMenuDidAppear();
		GameData gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");
		GameServices.GetDB().SetString("liveeventnamekey", string.Empty, true);
		if (GameServices.GetDB().GetBool("hasleveledup", false))
		{
			levelPopup.Appear();
		}
		TutorialController.context.AddTrigger("main_menu_visible");
		if (GameServices.GetTournamentService().IsTournamentAvailable())
		{
			TutorialController.context.AddTrigger("auth_ready");
		}
		if (PlayerUtils.CanUnlockMagicWell())
		{
			PlayerUtils.UnlockMagicWell();
			UpdateUI();
			TutorialController.context.AddTrigger("magicwell_tutorial_started");
		}
		if (GameServices.GetReviewRequestService().ShouldAskForReview())
		{
			GameServices.GetReviewRequestService().AskForReview();
		}
		_UpdateNewUI();
		CheckTournamentPopups();
		ControlShowEventStartedPopup();
		canvasGroup.interactable = true;
		if (GameManager.Instance.showInterAd())
		{
			WelneViaSDKManager.instance.ShowInterAd();
		}
	}

	/// <summary>
	/// Completes at once, with no transition of its own.
	/// </summary>
	internal override void Present(Action onComplete)
	{
		onComplete();
	}

	/// <summary>
	/// Drops the leaderboard subscription and blocks input, and closes settings if open, which also
	/// sends the close event.
	/// </summary>
	internal override void OnMenuWillDisappear()
	{
		base.OnMenuWillDisappear();
		GameEvents.OnLeaderboardLoaded -= CheckTournamentPopups;
		isActive = false;
		if (isSettingsOn)
		{
			ToggleSettings(false);
		}
		canvasGroup.interactable = false;
	}

	/// <summary>
	/// Removes the trigger added in OnMenuDidAppear.
	/// </summary>
	internal override void OnMenuDidDisappear()
	{
		base.OnMenuDidDisappear();
		TutorialController.context.RemoveTrigger("main_menu_visible");
	}

	/// <summary>
	/// Moves the app task to the background through the current Android activity and returns true.
	/// </summary>
	internal override bool HandleBackButton()
	{
		AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call<bool>("moveTaskToBack", new object[]
		{
			true
		});
		return true;
	}

	internal override void OnBackButtonClicked()
	{
		base.OnBackButtonClicked();
	}

	/// <summary>
	/// The static PlayerUtils event and the live event service would otherwise keep calling into
	/// this destroyed menu, so their handlers are removed here along with the sale listener.
	/// </summary>
	private void OnDestroy()
	{
		PlayButton.onClick.RemoveAllListeners();
		BarracksButton.onClick.RemoveAllListeners();
		StoreButton.onClick.RemoveAllListeners();
		TreasuryButton.onClick.RemoveAllListeners();
		WallButton.onClick.RemoveAllListeners();
		SettingsButton.onClick.RemoveAllListeners();
		PlayerUtils.OnPlayerLevelUp -= OnPlayerLevelUp;
		GameServices.GetLiveEventService().OnEventLoaded -= EventLoadedControls;
		EventDispatcher.RemoveListener(EventName.EV_buySaleChanged, _UpdateNewUI);
	}
}
