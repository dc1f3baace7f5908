/*
 * Plays the chest-opening reward sequence and credits the first stored chest to the player. When
 * the menu appears, OnMenuWillAppear resets per-showing state and calls OpenChest, which grants
 * the rewards before any animation runs. After 2.5 seconds MoveGoldDiamond slides the reward
 * counters into place, and EnableCurrencyContainers then starts streams of pooled coin, diamond
 * and star objects that fly to their icons. Tweens are registered through the Tweens setter so a
 * tap can skip to the end state, and the appear flag turns late callbacks into no-ops once the
 * menu is leaving.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class ChestOpenPopUp : Menu
	{
		public Button OkButton;
		public GameObject currencyTopContainer;
		public GameObject currencyMiddleContainer;
		public GameObject endScreenlight;
		[SerializeField]
		private GameObject gold;
		[SerializeField]
		private GameObject diamond;
		private GameObject orb;
		[SerializeField]
		private GameObject goldIcon;
		[SerializeField]
		private GameObject diamondIcon;
		[SerializeField]
		private GameObject OrbEarned;
		[SerializeField]
		private GameObject star;
		/// <summary>
		/// True between OnMenuWillAppear and OnMenuWillDisappear. Every animation step checks it,
		/// so delayed calls and tween callbacks that fire after the menu closes do nothing.
		/// </summary>
		private bool appear;
		private UnitData unit;
		/// <summary>
		/// Set by OpenChest when a unit slot was filled. It decides whether the orb and the
		/// OrbEarned label are shown.
		/// </summary>
		private bool chestHasOrb;
		private int goldAnimCount;
		private int diamondAnimCount;
		private int starAnimCount;
		[SerializeField]
		private GameObject starIcon;
		/// <summary>
		/// Pooled coin, diamond and star objects currently in flight. Each one removes itself when
		/// it arrives, and ReturnParticles hands back any still listed when the menu disappears.
		/// </summary>
		private List<GameObject> particles;
		/// <summary>
		/// The chest opened this time, taken from PlayerUtils.GetFirstChest. The particle streams
		/// read its amounts to decide how many objects to spawn.
		/// </summary>
		private ChestData? c;
		/// <summary>
		/// isFastForwarded records that the player tapped to skip. canEnableFastForward allows that
		/// tap only from menu appearance until EnableCurrencyContainers runs.
		/// </summary>
		private bool isFastForwarded;
		private bool canEnableFastForward;
		[SerializeField]
		private Animator chestAnimator;
		/// <summary>
		/// Tweens started through the Tweens setter for the current showing. The list is recreated
		/// in OnMenuWillAppear so CancelTweens can finish or stop them.
		/// </summary>
		private List<LTDescr> tweens;
		private void Start()
		{
			OkButton.onClick.AddListener(OnOkButtonClicked);
			particles = new List<GameObject>();
		}
		/// <summary>
		/// Closes the popup. After popping, the player goes back to the main menu with the cloud
		/// transition when no chests remain or the star count is exactly 5; otherwise the menu
		/// underneath stays shown.
		/// </summary>
		public void OnOkButtonClicked()
		{
			UiUtils.UpdateNoChestContainerContext(true);
			GameServices.GetAudioService().PlayEffect("uitap");
			_menuManager.Pop();
			if (PlayerUtils.GetChestCount() == 0 || PlayerUtils.GetGame().player.stars == 5)
			{
				Main.GetInstance().ShowMenuWithCloudAnimation(MenuType.Main);
			}
		}
		internal override void Present(Action onComplete)
		{
			onComplete();
		}
		private void Update()
		{
			if(MainMenu.tutorialController!= null)
			MainMenu.tutorialController.Update(Time.deltaTime);
			// Only the first press during the skip window counts. It jumps the chest open
			// animation to its last frame (normalized time 1) and cancels the UI popup animation.
			if (canEnableFastForward && !isFastForwarded && Input.GetMouseButtonDown(0))
			{
				isFastForwarded = true;
				// Tweens that still carry completion callbacks have them run before cancelling. A
				// tap before the 2.5-second delay therefore runs MoveGoldDiamond at once in its
				// fast-forward branch.
				CancelTweens();
				chestAnimator.Play("Chest3D_Open", -1, 1f);
				UiUtils.CancelChestOpenPopupAnimation();
			}
		}
		/// <summary>
		/// Credits the chest's hard and soft currency, plus stars equal to CalcUtils.CalculateTP of
		/// its earnedStage. It marks the chest opened, adds a unit when a slot is free and sends
		/// analytics alongside. With no chest it does nothing and c stays empty.
		/// </summary>
		public void OpenChest()
		{
			c = PlayerUtils.GetFirstChest();
			if (c.HasValue)
			{
				GameServices.GetAudioService().PlayEffect("chestdropped");
				PlayerUtils.EarnCurrency(c.Value.hardCurrency, Currency.Hard, false);
				PlayerUtils.EarnCurrency(c.Value.softCurrency, Currency.Soft, false);
				AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Hard, c.Value.hardCurrency, null, null);
				AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Soft, c.Value.softCurrency, null, null);
				AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Star, CalcUtils.CalculateTP(c.Value.earnedStage), null, null);
				PlayerUtils.AddStars(CalcUtils.CalculateTP(c.Value.earnedStage));
				PlayerUtils.OpenChest(c.Value, true);
				// ChestPopUp writes this flag just before presenting this menu: true on the
				// hard-currency path, false on the free path. It labels the open event "diamond"
				// or "time".
				string obj = (!GameServices.GetDB().GetBool("openedWithHardCurrency", false)) ? "time" : "diamond";
				// With a free slot, the event reports that slot's level and type before AddNewUnit
				// fills it. Otherwise level 0 and Frontline are sent.
				if (UnitUtils.IsUnitSlotAvailable())
				{
					UnitType availableSlot = UnitUtils.GetAvailableSlot();
					AnalyticsUtils.SendChestOpenEvent(obj, c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage), UnitUtils.GetUnitLevel(availableSlot), availableSlot);
					unit = UnitUtils.AddNewUnit(availableSlot);
					chestHasOrb = true;
				}
				else
				{
					AnalyticsUtils.SendChestOpenEvent(obj, c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage), 0, UnitType.Frontline);
				}
				GameServices.GetChestService().OpenChest();
				UiUtils.UpdateChestOpenPopupContext(c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage));
				UiUtils.UpdateContext();
				// Once the last chest is gone the no-chest container is shown; otherwise the chest
				// service re-evaluates chest state.
				if (PlayerUtils.GetChestCount() == 0)
				{
					UiUtils.UpdateNoChestContainerContext(true);
				}
				else
				{
					GameServices.GetChestService().CheckChestState();
				}
			}
		}
		/// <summary>
		/// Reveals the reward counters and, if a unit was earned, a pooled orb showing that unit's
		/// visual at the centre. Normally the counters tween for 0.5 seconds to their resting
		/// spots, and the diamond tween's completion calls EnableCurrencyContainers. When
		/// fast-forwarded, the counters and the orb's animation jump straight to the end state.
		/// </summary>
		private void MoveGoldDiamond()
		{
			if (appear)
			{
				if (isFastForwarded)
				{
					gold.SetActive(true);
					diamond.SetActive(true);
					star.SetActive(true);
					OrbEarned.SetActive(chestHasOrb);
					if (chestHasOrb)
					{
						orb = ObjectPool.GetInstance().GetObject("Orb");
						orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
						orb.SetActive(true);
						orb.transform.position = new Vector3(0f, 0f, Constants.CHEST_ITEMS_Z);
						orb.GetComponentInChildren<Animator>().Play("ChestOpenUnit", -1, 1f);
					}
					// These three resting positions are repeated in EnableCurrencyContainers, in
					// the particle spawn points and in the Destroy methods, so changing one means
					// changing all.
					gold.transform.position = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
					diamond.transform.position = new Vector3(3.72f, 3.87f, diamond.transform.position.z);
					star.transform.position = new Vector3(-3.85f, 3.87f, star.transform.position.z);
					EnableCurrencyContainers();
				}
				else
				{
					Debug.Log(" chest has orb : " + chestHasOrb);
					gold.SetActive(true);
					diamond.SetActive(true);
					star.SetActive(true);
					OrbEarned.SetActive(chestHasOrb);
					if (chestHasOrb)
					{
						orb = ObjectPool.GetInstance().GetObject("Orb");
						orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
						orb.transform.position = new Vector3(0f, 0f, Constants.CHEST_ITEMS_Z);
						orb.SetActive(true);
					}

					Tweens = LeanTween.move(gold, new Vector3(-0.58f, 3.87f, gold.transform.position.z), 0.5f);
					Tweens = LeanTween.move(star, new Vector3(-3.85f, 3.87f, star.transform.position.z), 0.5f);
					Tweens = LeanTween.move(diamond, new Vector3(3.72f, 3.87f, diamond.transform.position.z), 0.5f).setOnComplete(EnableCurrencyContainers);
				}
			}
		}
		/// <summary>
		/// Undoes MoveGoldDiamond for the next showing. It stops the counter tweens, returns the
		/// orb to the pool and hides the counters at their starting positions. The three icons are
		/// forced back to unit scale with their pulses cancelled.
		/// </summary>
		private void MoveBackGoldDiamond()
		{
			LeanTween.cancel(gold);
			LeanTween.cancel(diamond);
			LeanTween.cancel(star);
			if (orb != null)
			{
				ObjectPool.GetInstance().ReturnObject(orb);
				orb = null;
			}
			gold.transform.position = new Vector3(-0.6f, -3.68f, gold.transform.position.z);
			diamond.transform.position = new Vector3(0.7f, -3.96f, diamond.transform.position.z);
			star.transform.position = new Vector3(0.35f, -2.9f, star.transform.position.z);
			gold.SetActive(false);
			diamond.SetActive(false);
			star.SetActive(false);
			OrbEarned.SetActive(false);
			LeanTween.scale(goldIcon, Vector3.one, 0f);
			LeanTween.cancel(goldIcon);
			LeanTween.scale(diamondIcon, Vector3.one, 0f);
			LeanTween.cancel(diamondIcon);
			LeanTween.scale(starIcon, Vector3.one, 0f);
			LeanTween.cancel(starIcon);
		}
		/// <summary>
		/// Spawns one coin at the gold counter, spins it about the Y axis, throws it to a random
		/// point above and chains StartSecondGoldAnimation. It reschedules itself until the coin
		/// count reaches softCurrency / 100. Example: softCurrency 250 gives 2.5, so coins 1 and 2
		/// schedule another and coin 3 stops; that is three coins 0.75 / 2.5 = 0.3 seconds apart.
		/// One coin always appears, even with zero soft currency, because the spawn comes before
		/// the check.
		/// </summary>
		private void StartFirstGoldAnimation()
		{
			if (appear)
			{
				goldAnimCount++;
				GameObject goldObject = ObjectPool.GetInstance().GetObject("Coin");
				particles.Add(goldObject);
				goldObject.transform.position = new Vector3(-0.58f, 3.87f, Constants.CHEST_ITEMS_Z);
				goldObject.transform.localScale = new Vector3(1.37f, 1.7f, 1.7f);
				goldObject.SetActive(true);
				float x = UnityEngine.Random.Range(-1.5f, 1.5f);
				float y = UnityEngine.Random.Range(5.7f, 7.26f);
				Tweens = LeanTween.rotateAround(goldObject, new Vector3(0f, 1f, 0f), 1000f, 0.8f);
				Tweens = LeanTween.move(goldObject, new Vector3(x, y, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(delegate
				{
					StartSecondGoldAnimation(goldObject);
				});
				if (goldAnimCount < c.Value.softCurrency / 100f)
				{
					Tweens = LeanTween.delayedCall(0.75f / (c.Value.softCurrency / 100f), StartFirstGoldAnimation);
				}
			}
		}
		/// <summary>
		/// Second leg: flies the coin to the gold icon's current position in 0.425 seconds, where
		/// DestroyGold recycles it.
		/// </summary>
		private void StartSecondGoldAnimation(GameObject goldObject)
		{
			if (appear)
			{
				Tweens = LeanTween.move(goldObject, goldIcon.transform.position, 0.425f).setOnComplete(delegate
				{
					DestroyGold(goldObject);
				});
			}
		}
		/// <summary>
		/// Stops the coin's tweens and leaves it at the spawn point. It then drops the coin from
		/// particles, returns it to the pool and pulses the gold icon.
		/// </summary>
		private void DestroyGold(GameObject go)
		{
			LeanTween.cancel(go);
			go.transform.position = new Vector3(-0.58f, 3.87f, Constants.CHEST_ITEMS_Z);
			particles.Remove(go);
			ObjectPool.GetInstance().ReturnObject(go);
			StartUiAnimation(goldIcon);
		}
		/// <summary>
		/// Same as DestroyGold, for diamonds at the diamond counter.
		/// </summary>
		private void DestroyDiamond(GameObject go)
		{
			LeanTween.cancel(go);
			go.transform.position = new Vector3(3.72f, 3.87f, Constants.CHEST_ITEMS_Z);
			particles.Remove(go);
			ObjectPool.GetInstance().ReturnObject(go);
			StartUiAnimation(diamondIcon);
		}
		private void DestroyStar(GameObject go)
		{
			LeanTween.cancel(go);
			go.transform.position = new Vector3(-3.85f, 3.87f, Constants.CHEST_ITEMS_Z);
			particles.Remove(go);
			ObjectPool.GetInstance().ReturnObject(go);
			StartUiAnimation(starIcon);
		}
		/// <summary>
		/// Plays the count sound and pulses the icon: scale snaps to 1, grows to 1.2 in 0.05
		/// seconds and ping-pongs back once. Because of the snap, rapid arrivals restart from
		/// normal size.
		/// </summary>
		private void StartUiAnimation(GameObject obj)
		{
			GameServices.GetAudioService().PlayEffect("prizecount");
			obj.transform.localScale = Vector3.one;
			Tweens = LeanTween.scale(obj, Vector3.one * 1.2f, 0.05f).setLoopPingPong(1);
		}
		/// <summary>
		/// Same pattern as the coins, but one diamond per unit of hardCurrency, landing at a random
		/// x between 2 and 5. For example, 4 diamonds are spawned 0.75 / 4 = 0.1875 seconds apart.
		/// </summary>
		private void StartFirstDiamondAnimation()
		{
			if (appear)
			{
				diamondAnimCount++;
				GameObject diamondObject = ObjectPool.GetInstance().GetObject("Diamond");
				particles.Add(diamondObject);
				diamondObject.transform.position = new Vector3(3.72f, 3.87f, Constants.CHEST_ITEMS_Z);
				diamondObject.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
				diamondObject.SetActive(true);
				float x = UnityEngine.Random.Range(2f, 5f);
				float y = UnityEngine.Random.Range(5.7f, 7.26f);
				Tweens = LeanTween.rotateAround(diamondObject, new Vector3(0f, 1f, 0f), 1000f, 0.8f);
				Tweens = LeanTween.move(diamondObject, new Vector3(x, y, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(delegate
				{
					StartSecondDiamondAnimation(diamondObject);
				});
				if (diamondAnimCount < c.Value.hardCurrency)
				{
					Tweens = LeanTween.delayedCall(0.75f / (float)c.Value.hardCurrency, StartFirstDiamondAnimation);
				}
			}
		}
		private void StartSecondDiamondAnimation(GameObject diamondObject)
		{
			if (appear)
			{
				Tweens = LeanTween.move(diamondObject, diamondIcon.transform.position, 0.425f).setOnComplete(delegate
				{
					DestroyDiamond(diamondObject);
				});
			}
		}
		/// <summary>
		/// One star per point from CalcUtils.CalculateTP(earnedStage), landing at x between -5 and
		/// -2. The stars are spaced so the whole stream spans about 0.75 seconds.
		/// </summary>
		private void StartFirstStarAnimation()
		{
			if (appear)
			{
				starAnimCount++;
				GameObject starObject = ObjectPool.GetInstance().GetObject("Star");
				particles.Add(starObject);
				starObject.transform.position = new Vector3(-3.85f, 3.87f, Constants.CHEST_ITEMS_Z);
				starObject.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
				starObject.SetActive(true);
				float x = UnityEngine.Random.Range(-5f, -2f);
				float y = UnityEngine.Random.Range(5.7f, 7.26f);
				Tweens = LeanTween.rotateAround(starObject, new Vector3(0f, 1f, 0f), 1000f, 0.8f);
				Tweens = LeanTween.move(starObject, new Vector3(x, y, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(delegate
				{
					StartSecondStarAnimation(starObject);
				});
				if (starAnimCount < CalcUtils.CalculateTP(c.Value.earnedStage))
				{
					Tweens = LeanTween.delayedCall(0.75f / (float)CalcUtils.CalculateTP(c.Value.earnedStage), StartFirstStarAnimation);
				}
			}
		}
		private void StartSecondStarAnimation(GameObject starObject)
		{
			if (appear)
			{
				Tweens = LeanTween.move(starObject, starIcon.transform.position, 0.425f).setOnComplete(delegate
				{
					DestroyStar(starObject);
				});
			}
		}
		/// <summary>
		/// Final stage of the reveal, reached from the diamond tween's completion or the
		/// fast-forward branch. It shows the OK button, ends the skip window and pins the counters
		/// at rest. The three particle streams start only when the sequence was not skipped.
		/// </summary>
		private void EnableCurrencyContainers()
		{
			OkButton.gameObject.SetActive(true);
			canEnableFastForward = false;
			gold.transform.position = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
			diamond.transform.position = new Vector3(3.72f, 3.87f, diamond.transform.position.z);
			star.transform.position = new Vector3(-3.85f, 3.87f, star.transform.position.z);
			if (!isFastForwarded)
			{
				StartFirstGoldAnimation();
				StartFirstDiamondAnimation();
				StartFirstStarAnimation();
			}
			currencyTopContainer.SetActive(true);
			currencyMiddleContainer.SetActive(true);
		}
		private void DisableCurrencyContainers()
		{
			currencyTopContainer.SetActive(false);
			currencyMiddleContainer.SetActive(false);
		}
		/// <summary>
		/// Resets per-showing state before OpenChest, so chestHasOrb and the counters never carry
		/// over from a previous chest. The tween list must exist before the first Tweens assignment
		/// here. The endScreenlight spin (one turn every 40 seconds, repeated) runs until the menu
		/// disappears.
		/// </summary>
		internal override void OnMenuWillAppear()
		{
			base.OnMenuWillAppear();
			tweens = new List<LTDescr>();
			Tweens = LeanTween.rotateAround(endScreenlight, Vector3.forward, -360f, 40f).setRepeat(999);
			isFastForwarded = false;
			canEnableFastForward = true;
			OkButton.gameObject.SetActive(false);
			appear = true;
			goldAnimCount = 0;
			diamondAnimCount = 0;
			starAnimCount = 0;
			chestHasOrb = false;
			OpenChest();
			GameServices.GetAudioService().PauseMusic();
			GameServices.GetAudioService().PlayEffect("chestunlocked");
			// Registered so that a skip can trigger the reveal early.
			Tweens = LeanTween.delayedCall(2.5f, MoveGoldDiamond);
		}
		/// <summary>
		/// Clearing appear first makes any pending callbacks no-ops. Counters, containers and
		/// in-flight particles are then reset or returned for the next showing, and the chest
		/// service re-checks chest state.
		/// </summary>
		internal override void OnMenuWillDisappear()
		{
			base.OnMenuWillDisappear();
			LeanTween.cancel(endScreenlight);
			appear = false;
			GameServices.GetAudioService().UnpauseMusic();
			MoveBackGoldDiamond();
			DisableCurrencyContainers();
			ReturnParticles();
			GameServices.GetChestService().CheckChestState();
		}

		private void ReturnParticles()
		{
			foreach (GameObject particle in particles)
			{
				if (particle != null)
				{
					LeanTween.cancel(particle);
					ObjectPool.GetInstance().ReturnObject(particle);
				}
			}
			particles.Clear();
		}

		/// <summary>
		/// Write-only property: assigning a tween appends it to tweens for CancelTweens.
		/// </summary>
		private LTDescr Tweens
		{
			set
			{
				tweens.Add(value);
			}
		}
		/// <summary>
		/// Runs the completion callbacks of each recorded tween before cancelling it by unique id,
		/// so chained steps such as EnableCurrencyContainers still happen when skipped. The list is
		/// emptied afterwards.
		/// </summary>
		private void CancelTweens()
		{
			for (int i = 0; i < tweens.Count; i++)
			{
				if (tweens[i].hasExtraOnCompletes)
				{
					tweens[i].callOnCompletes();
				}
				LeanTween.cancel(tweens[i].ltRect, tweens[i].uniqueId);
			}
			tweens.Clear();
		}

		/// <summary>
		/// Back behaves exactly like the OK button.
		/// </summary>
		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			OnOkButtonClicked();
		}
	}
}
