/*
 * In-game HUD with pause and diamond-store buttons, idle and attack containers, a power-up
 * container and an aim-angle indicator. While the menu is enabled, yunCore angle-change events
 * redraw the indicator and attack-start events hide its lines. UiUtils events switch between the
 * attack and idle containers. Entities added to the game-status group turn the diamond button on
 * or off around the POWERUP status. The pause button, the back button and an app pause during live
 * play all go through onPauseButtonClicked, which ignores calls while the menu is not visible or
 * the stage has ended.
 */
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BrataRen.Bounzy;
using Entitas;

public class InGameMenu : Menu {
	public Button PauseButton;
	public Button DiamondButton;
	public GameObject IdleContainer;
	public Button EndAttackButton;
	public GameObject PowerUpContainer;
	public PowerUpManager powerUpManager;

	private bool isActive;
	/// <summary>
	/// True from OnMenuDidAppear until OnMenuWillDisappear. onPauseButtonClicked does nothing
	/// outside that window.
	/// </summary>
	private bool isVisible;
	public RectTransform m_lineLeft;
	public RectTransform m_lineRight;
	public TextMeshProUGUI m_angleTextLeft;
	public TextMeshProUGUI m_angleTextRight;
	public GameObject m_angle;
	public RectTransform m_lineRoot;

	private void OnEnable()
	{
		yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_angleChange, EV_angleChange);
		yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_attackStart, EV_attackStart);
	}

	private void OnDisable()
	{
		yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_angleChange, EV_angleChange);
		yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_attackStart, EV_attackStart);
    }

	private void EV_attackStart()
	{
		m_lineRoot.gameObject.SetActive(false);
	}
	/// <summary>
	/// Hides the indicator when GameManager reports the angle as not valid or when the common
	/// context has no mage position.
	/// </summary>
	private void EV_angleChange()
	{
		if (GameManager.Instance.AngleValied && Entitas.Pools.sharedInstance.common.hasMagePosition)
		{
			m_angle.SetActive(true);
			// The indicator is anchored at the mage position plus Constants.ATTACK_LINE_DIFF,
			// projected to screen space so GameManager can measure the angles.
			Vector3 vec = Entitas.Pools.sharedInstance.common.magePosition.position + Constants.ATTACK_LINE_DIFF;
			Camera camera = Camera.main;
			Vector2 magicPoint = camera.WorldToScreenPoint(vec);
			int left = GameManager.Instance.AngleLeft(magicPoint);
			int right = GameManager.Instance.AngleRight(magicPoint);
			// The left label shows 180 minus the right angle, and the right label shows the left
			// angle. For example, left 60 and right 30 give the labels "150" and "60", a left line
			// rotated by 120 degrees and a right line rotated by 30 degrees.
			m_angleTextLeft.text = (180 - right).ToString();
			m_angleTextRight.text = left.ToString();
			m_lineLeft.localRotation = Quaternion.Euler(0, 0, 180 - left);
			m_lineRight.localRotation = Quaternion.Euler(0, 0, right);
			m_lineRoot.gameObject.SetActive(true);
			// Converts the world anchor point into m_angle's local space and uses it as the line
			// root's local position.
			var LocalTrans = m_angle.GetComponent<RectTransform>().InverseTransformPoint(vec);
			m_lineRoot.localPosition = LocalTrans;
        }
        else
		{
			m_angle.SetActive(false);
		}
	}

	void Start() {

		DiamondButton.onClick.AddListener(OnDiamondButtonClicked);
		PauseButton.onClick.AddListener(onPauseButtonClicked);
		UiUtils.OnOpenAttackContainerStatus += OpenAttackContainer;
		UiUtils.OnCloseAttackContainerStatus += CloseAttackContainer;
		// Subscribed in Start and removed in OnDestroy, unlike the yunCore listeners, which follow
		// enable and disable.
		Entitas.Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded += OnGameStatusChange;
		m_angle.SetActive(false);
	}

	void OnDiamondButtonClicked() 
	{
		// Does nothing once the stage has ended.
		if (!isActive || Entitas.Pools.sharedInstance.game.gameStatus.value == GameStatus.STAGE_ENDED) {
			return;
		}
		GameServices.GetAudioService().PlayEffect("uitap");
		_menuManager.PresentMenu(MenuType.Store);
        AnalyticsUtils.SendUIEvent("diamond_store", "ingame_menu");
		AnalyticsUtils.SendStoreFunnelEvent("store_open", "ingame_menu", null);
	}

	void onPauseButtonClicked() 
	{
		if (!isVisible || Entitas.Pools.sharedInstance.game.gameStatus.value == GameStatus.STAGE_ENDED) {
			return;
		}
		GameServices.GetAudioService().PlayEffect("uitap");
		AnalyticsUtils.SendUIEvent("pause", "ingame_menu");
        _menuManager.PresentMenu(MenuType.Pause);
	}

    public void OpenAttackContainer()
    {
        EndAttackButton.interactable = true;
        IdleContainer.SetActive(false);
    }

    public void CloseAttackContainer()
    {
        EndAttackButton.interactable = false;
        IdleContainer.SetActive(true);
    }

	internal override void OnMenuWillAppear () {
		base.OnMenuWillAppear ();
		powerUpManager.CloseTooltips ();
		GameServices.GetAdManager ().ShowBanner ();
		// Shows the power-up container once the player's stage level reaches the unlock stage of
		// power-up 0. Nothing here hides it again.
		if (BrataRen.Bounzy.PlayerUtils.GetGame ().player.stageLevel >= PowerUpFactory.Instance.GetPowerUpUnlockStage(0)) {
			PowerUpContainer.gameObject.SetActive (true);
		}

        m_angle.SetActive(false);
	}

	internal override void OnMenuDidAppear () {
		base.OnMenuDidAppear ();
		IsPowerUpAvailable ();
		isVisible = true;
		// Redraws the indicator right away on appearing, instead of waiting for the next angle
		// event.
		EV_angleChange();
	}

	void IsPowerUpAvailable () {
		// Power-up buttons are enabled only while the game status is WAITING_INPUT. Any other
		// status, or no status at all, disables them.
		if (Entitas.Pools.sharedInstance.game.hasGameStatus && Entitas.Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT)) {
			UiUtils.EnablePowerUpButtons ();
		} else {
			UiUtils.DisablePowerUpButtons ();
		}
	}

	internal override void Present (System.Action onComplete) {
		onComplete.Invoke ();
	}
		
	internal override void OnMenuWillDisappear () {
		isVisible = false;
		base.OnMenuWillDisappear ();
		powerUpManager.ForceCloseToolTips ();
	}

	internal override bool HandleBackButton() {
		onPauseButtonClicked();
		return true;
	}
	void OnDestroy(){

		PauseButton.onClick.RemoveListener(onPauseButtonClicked);
		UiUtils.OnOpenAttackContainerStatus -= OpenAttackContainer;
		UiUtils.OnCloseAttackContainerStatus -= CloseAttackContainer;
		Entitas.Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded -= OnGameStatusChange;
	}
	private void OnGameStatusChange(Group group, Entity entity, int index, IComponent component)
	{
		// Sets the Button component's enabled flag, not the GameObject's, so the button stays
		// visible during POWERUP.
		if (entity.gameStatus.value == GameStatus.POWERUP)
		{
			DiamondButton.enabled = false;
		}
		else
		{
			DiamondButton.enabled = true;
		}
	}

	/// <summary>
	/// When the app is paused, the pause menu opens only if InGame is the active menu, no
	/// TutorialPanel is found under this menu's parent, a game status exists, and the game is
	/// neither over nor ended.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{
			if (_menuManager.activeMenu.type ==  MenuType.InGame &&  transform.parent.GetComponentInChildren<TutorialPanel>() == null && Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null && Entitas.Pools.sharedInstance.game.gameStatus != null)
			{
				if (Entitas.Pools.sharedInstance.game.gameStatus.value != GameStatus.GAME_OVER && Entitas.Pools.sharedInstance.game.gameStatus.value != GameStatus.STAGE_ENDED)
				{
					this.onPauseButtonClicked();
				}
			}
		}
	}
	/// <summary>
	/// The back button goes through the same guarded pause path as the pause button.
	/// </summary>
	internal override void OnBackButtonClicked()
	{
		base.OnBackButtonClicked();
		onPauseButtonClicked();
	}
}
