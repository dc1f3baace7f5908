/*
 * Plays the stage-end chest reward and pays out its contents. On appear it opens the last chest,
 * credits its hard currency, soft currency and stars (plus a new unit when a slot is free), and
 * spins the background light. After 2.5 seconds it moves the three counters up, then streams coin,
 * diamond and star particles into their icons. A tap during the sequence cancels the recorded
 * tweens and jumps straight to the final layout. Once the buttons show, shareButtonShown makes the
 * appear and disappear hooks return early, so visiting the share menu keeps this screen as it is;
 * leaving through Home resets the flag so the teardown runs.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using MenuSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StageCompletedMenu : Menu
    {
        public Button HomeButtonStageCompleted;
        public Button WatchRewardedButton;
        public Button ShareButton;

        [SerializeField]
        private GameObject gold;

        [SerializeField]
        private GameObject diamond;

        /// <summary>
        /// Borrowed from the object pool only when the chest grants a unit, and returned in
        /// MoveBackGoldDiamond.
        /// </summary>
        private GameObject orb;

        [SerializeField]
        private GameObject star;

        [SerializeField]
        private GameObject goldIcon;

        [SerializeField]
        private GameObject diamondIcon;

        [SerializeField]
        private GameObject starIcon;

        public GameObject currencyTopContainer;
        public GameObject currencyMiddleContainer;

        [SerializeField]
        private Animator chestAnimator;

        [SerializeField]
        private GameObject OrbEarned;

        public GameObject endScreenlight;

        /// <summary>
        /// True only while the menu is showing; every delayed animation callback checks it, so
        /// callbacks that fire after disappear do nothing.
        /// </summary>
        private bool appear;

        private UnitData unit;
        private bool chestHasOrb;

        /// <summary>
        /// Particles already spawned for each currency, compared against the amount to decide
        /// whether to spawn another.
        /// </summary>
        private int goldAnimCount;
        private int diamondAnimCount;
        private int starAnimCount;
        /// <summary>
        /// Pooled particles still in flight; each removes itself when it reaches its icon, and
        /// ReturnParticles returns any left over.
        /// </summary>
        private List<GameObject> particles;
        /// <summary>
        /// The chest opened in OpenChest; the animations and the rewarded payout read its amounts
        /// through c.Value.
        /// </summary>
        private ChestData? c;
        private int softCurrencyAmount;
        /// <summary>
        /// canEnableFastForward is true from appear until the counters reach their top positions;
        /// isFastForwarded records that the player has already tapped.
        /// </summary>
        private bool isFastForwarded;
        private bool canEnableFastForward;
        /// <summary>
        /// Every tween stored through the Tweens property, so CancelTweens can stop the whole
        /// reward sequence at once.
        /// </summary>
        private List<LTDescr> tweens;
        /// <summary>
        /// Set once the Home and Share buttons appear; while it is true, the appear and disappear
        /// hooks skip all their work.
        /// </summary>
        private bool shareButtonShown;

        // Use this for initialization
        void Start()
        {
            HomeButtonStageCompleted.onClick.AddListener(onHomeButtonClicked);
            WatchRewardedButton.onClick.AddListener(onWatchRewardedButtonClicked);
            ShareButton.onClick.AddListener(OnShareButtonClicked);

            particles = new List<GameObject>();
        }

        public void onHomeButtonClicked()
        {
            // Cleared first so that the disappear hook does not return early and the screen's
            // teardown runs.
            shareButtonShown = false;
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            Main.GetInstance().ToggleVillage(true);
            ClosePopup();
        }

        private void ClosePopup()
        {
            _menuManager.PresentMenu(MenuType.Main);
        }

        public void onWatchRewardedButtonClicked()
        {
            UiUtils.UpdateRewardedStatus(false);
            AnalyticsUtils.SendUIEvent("extra_gold_rewarded", "stage_completed");
            // The callback calls onHomeButtonClicked whether or not the video was watched, so the
            // screen always closes afterwards.
            WelneViaSDKManager.instance.ShowVideoAd(watched =>
            {
                if (watched)
                {
                    AnalyticsUtils.SendUIEvent("rewarded", "stage_completed");
                    GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
                    // Pays half of the chest's soft currency, truncated: 301 gold gives (int)150.5
                    // = 150.
                    int finalGold = (int)(softCurrencyAmount * 0.5f);
                    PlayerUtils.EarnCurrency(finalGold, Currency.Soft);
                    AnalyticsUtils.SendEconEarnEvent("rewarded", c.Value.earnedStage, Currency.Soft, finalGold);
                    shareButtonShown = false;
                }
                onHomeButtonClicked();
            });
        }

        private void OnShareButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("share_open", "stage_completed");
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            // Tells ShareMenu which share images to build.
            GameServices.GetDB().SetString("sharescreen", "stagecomplete");
            _menuManager.PresentMenu(MenuType.Share);
        }

        internal override void Present(Action onComplete)
        {
            onComplete();
        }

        void Update()
        {
            // Ticks the tutorial controller every frame, because the tutorial triggers fired here
            // need it running.
            if (MainMenu.tutorialController != null)
            {
                MainMenu.tutorialController.Update(Time.deltaTime);
            }


            // Only the first tap between appear and the counters settling counts as a
            // fast-forward.
            if (canEnableFastForward && !isFastForwarded)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    isFastForwarded = true;
                    CancelTweens();
                    // Plays the chest-open animation from normalized time 1, which shows its final
                    // frame.
                    chestAnimator.Play("Chest3D_Open", -1, 1f);
                    // CancelTweens runs the completion callback of any tween that has one, such as
                    // the pending MoveGoldDiamond call. Since isFastForwarded is already set, that
                    // call takes the instant branch.
                    UiUtils.CancelChestOpenPopupAnimation();

                    if (PlayerUtils.GetGame().player.stageLevel == 2)
                    {
                        TutorialController.context.AddTrigger("first_stage_completed");
                    }
                }
            }
        }

        public void OpenChest()
        {
            // Does nothing when there is no last chest, and c stays null in that case.
            c = PlayerUtils.GetLastChest();
            if (c != null)
            {
                softCurrencyAmount = c.Value.softCurrency;

                PlayerUtils.EarnCurrency(c.Value.hardCurrency, Currency.Hard);
                PlayerUtils.EarnCurrency(c.Value.softCurrency, Currency.Soft);

                AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Hard, c.Value.hardCurrency);
                AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Soft, c.Value.softCurrency);
                // CalculateTP of the stage the chest was earned on gives the star amount. It is
                // computed again wherever the star count is needed, including the star particle
                // pacing.
                AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Star, CalcUtils.CalculateTP(c.Value.earnedStage));
                PlayerUtils.AddStars(CalcUtils.CalculateTP(c.Value.earnedStage));

                PlayerUtils.OpenChest(c.Value, true);
                // A unit is granted only when a slot is free; that sets chestHasOrb and the
                // "has_new_spell" flag, and fires the orb tutorial trigger.
                if (UnitUtils.IsUnitSlotAvailable())
                {
                    UnitType slot = UnitUtils.GetAvailableSlot();
                    AnalyticsUtils.SendChestOpenEvent("end", c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage),
                        UnitUtils.GetUnitLevel(slot), slot);
                    unit = UnitUtils.AddNewUnit(slot);
                    chestHasOrb = true;
                    GameServices.GetDB().SetBool("has_new_spell", true);
                    TutorialController.context.AddTrigger("orb_gained");
                }
                else
                {
                    // Without a new unit, the chest-open event still goes out, with level 0 and
                    // UnitType.Frontline.
                    AnalyticsUtils.SendChestOpenEvent("end", c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage), 0, UnitType.Frontline);
                }
                UiUtils.UpdateChestOpenPopupContext(c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage));

                UiUtils.UpdateContext();

                // Shows the no-chest view when this was the last chest; otherwise the chest
                // service re-checks its state.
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

        private void MoveGoldDiamond()
        {
            if (appear)
            {
                // Fast-forward path: everything snaps to its final place, the orb animation jumps
                // to its end, and EnableCurrencyContainers skips the particle streams.
                if (isFastForwarded)
                {
                    Debug.Log("(instant) chest has orb : " + chestHasOrb);
                    gold.SetActive(true);
                    diamond.SetActive(true);
                    star.SetActive(true);
                    OrbEarned.SetActive(chestHasOrb);
                    if (chestHasOrb)
                    {
                        orb = ObjectPool.GetInstance().GetObject("Orb");
                        orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
                        orb.SetActive(true);
                        orb.transform.position = new Vector3(0, 0, Constants.CHEST_ITEMS_Z);
                        orb.GetComponentInChildren<Animator>().Play("ChestOpenUnit", -1, 1);
                    }
                    gold.transform.position = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
                    diamond.transform.position = new Vector3(3.72f, 3.87f, diamond.transform.position.z);
                    star.transform.position = new Vector3(-3.85f, 3.87f, star.transform.position.z);

                    EnableCurrencyContainers();
                }
                else
                {
                    Debug.Log("(animated) chest has orb : " + chestHasOrb);
                    gold.SetActive(true);
                    diamond.SetActive(true);
                    star.SetActive(true);
                    OrbEarned.SetActive(chestHasOrb);
                    if (chestHasOrb)
                    {
                        orb = ObjectPool.GetInstance().GetObject("Orb");
                        orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
                        orb.transform.position = new Vector3(0, 0, Constants.CHEST_ITEMS_Z);
                        orb.SetActive(true);
                    }
                    // Only the diamond tween calls EnableCurrencyContainers; all three last 0.5
                    // seconds, so they finish together.
                    Tweens = LeanTween.move(gold, new Vector3(-0.58f, 3.87f, gold.transform.position.z), 0.5f);
                    Tweens = LeanTween.move(star, new Vector3(-3.85f, 3.87f, star.transform.position.z), 0.5f);
                    Tweens = LeanTween.move(diamond, new Vector3(3.72f, 3.87f, diamond.transform.position.z), 0.5f)
                        .setOnComplete(EnableCurrencyContainers);

                }
            }
        }

        private void MoveBackGoldDiamond()
        {
            //gold container off and move back

            LeanTween.cancel(gold);
            LeanTween.cancel(diamond);
            LeanTween.cancel(star);
            if (orb != null)
            {
                ObjectPool.GetInstance().ReturnObject(orb);
                orb = null;
            }

            // Restores the counters to their starting spots near the chest, ready for the next
            // appear.
            gold.transform.position = new Vector3(-0.6f, -3.68f, gold.transform.position.z);
            diamond.transform.position = new Vector3(0.7f, -3.96f, diamond.transform.position.z);
            star.transform.position = new Vector3(0.35f, -2.9f, star.transform.position.z);
            gold.SetActive(false);
            diamond.SetActive(false);
            star.SetActive(false);
            OrbEarned.SetActive(false);

            // A zero-length scale tween snaps each icon back to size 1 before any running pulse on
            // it is cancelled.
            LeanTween.scale(goldIcon, Vector3.one, 0f);
            LeanTween.cancel(goldIcon);
            LeanTween.scale(diamondIcon, Vector3.one, 0f);
            LeanTween.cancel(diamondIcon);
            LeanTween.scale(starIcon, Vector3.one, 0f);
            LeanTween.cancel(starIcon);
        }

        /// <summary>
        /// Spawns one coin per call, which flies out and then into the gold icon. It schedules
        /// itself again while fewer than softCurrency / 100 coins have spawned. With 500 gold that
        /// gives 5 coins, 0.75 / 5 = 0.15 seconds apart, so spawning takes about 0.75 seconds
        /// whatever the amount. At least one coin spawns even when the amount is zero.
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
                float newPosX = UnityEngine.Random.Range(-1.5f, 1.5f);
                float newPosY = UnityEngine.Random.Range(5.7f, 7.26f);
                Tweens = LeanTween.rotateAround(goldObject, new Vector3(0, 1, 0), 1000, 0.8f);
                // Each coin rises to a random point in 0.325 seconds while spinning, then
                // StartSecondGoldAnimation sends it to the icon.
                Tweens = LeanTween.move(goldObject, new Vector3(newPosX, newPosY, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(() => { StartSecondGoldAnimation(goldObject); });
                if (goldAnimCount < (c.Value.softCurrency / 100f))
                {
                    Tweens = LeanTween.delayedCall(0.75f / (c.Value.softCurrency / 100f), StartFirstGoldAnimation);
                }
            }
        }

        /// <summary>
        /// Also fires the first-stage tutorial trigger on stage level 2, for the path where the
        /// player did not fast-forward.
        /// </summary>
        private void StartSecondGoldAnimation(GameObject goldObject)
        {
            if (appear)
            {
                if (PlayerUtils.GetGame().player.stageLevel == 2)
                {
                    TutorialController.context.AddTrigger("first_stage_completed");
                }
                // Takes 0.425 seconds; on arrival the coin goes back to the pool and the icon
                // pulses.
                Tweens = LeanTween.move(goldObject, goldIcon.transform.position, 0.425f).setOnComplete(() => { DestroyGold(goldObject); });
            }
        }
        private void DestroyGold(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(goldIcon);
        }

        private void DestroyDiamond(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(diamondIcon);
        }

        private void DestroyStar(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(starIcon);
        }

        /// <summary>
        /// Plays the count sound and pulses the icon to 1.2× and back in 0.05 seconds for each
        /// particle that arrives.
        /// </summary>
        private void StartUiAnimation(GameObject obj)
        {
            GameServices.GetAudioService().PlayEffect("prizecount", 1f, 1f, false);
            obj.transform.localScale = Vector3.one;
            Tweens = LeanTween.scale(obj, Vector3.one * 1.2f, 0.05f).setLoopPingPong(1);
        }

        /// <summary>
        /// Same pacing as the coins, but with one diamond per unit of hard currency. For 3
        /// diamonds, spawns are 0.75 / 3 = 0.25 seconds apart. The count check runs before the
        /// division, so a zero amount spawns one diamond and never divides by zero.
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
                float newPosX = UnityEngine.Random.Range(2f, 5f);
                float newPosY = UnityEngine.Random.Range(5.7f, 7.26f);
                Tweens = LeanTween.rotateAround(diamondObject, new Vector3(0, 1, 0), 1000, 0.8f);
                Tweens = LeanTween.move(diamondObject, new Vector3(newPosX, newPosY, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(() => { StartSecondDiamondAnimation(diamondObject); });

                if (diamondAnimCount < c.Value.hardCurrency)
                {
                    Tweens = LeanTween.delayedCall(0.75f / c.Value.hardCurrency, StartFirstDiamondAnimation);
                }
            }
        }

        private void StartSecondDiamondAnimation(GameObject diamondObject)
        {
            if (appear)
            {
                Tweens = LeanTween.move(diamondObject, diamondIcon.transform.position, 0.425f).setOnComplete(() => { DestroyDiamond(diamondObject); });
            }
        }

        /// <summary>
        /// Same pacing again, with one star per point from CalculateTP, spawning to the left of the
        /// chest.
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
                float newPosX = UnityEngine.Random.Range(-5f, -2f);
                float newPosY = UnityEngine.Random.Range(5.7f, 7.26f);
                Tweens = LeanTween.rotateAround(starObject, new Vector3(0, 1, 0), 1000, 0.8f);
                Tweens = LeanTween.move(starObject, new Vector3(newPosX, newPosY, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(() => { StartSecondStarAnimation(starObject); });

                if (starAnimCount < CalcUtils.CalculateTP(c.Value.earnedStage))
                {
                    Tweens = LeanTween.delayedCall(0.75f / CalcUtils.CalculateTP(c.Value.earnedStage), StartFirstStarAnimation);
                }
            }
        }

        private void StartSecondStarAnimation(GameObject starObject)
        {
            if (appear)
            {
                Tweens = LeanTween.move(starObject, starIcon.transform.position, 0.425f).setOnComplete(() => { DestroyStar(starObject); });
            }
        }

        /// <summary>
        /// Reached either when the counter tweens finish or right away on fast-forward. It shows
        /// the buttons, sets shareButtonShown, ends the fast-forward window, and starts the
        /// particle streams only on the animated path.
        /// </summary>
        private void EnableCurrencyContainers()
        {
            HomeButtonStageCompleted.gameObject.SetActive(true);
            ShareButton.gameObject.SetActive(true);

            shareButtonShown = true;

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

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();

            // Returning from the share menu leaves the finished screen untouched and does not open
            // another chest.
            if (shareButtonShown)
            {
                return;
            }

            GameServices.GetAudioService().PauseMusic();

            // Replaced on every fresh appear, so Tweens only records tweens from this showing.
            tweens = new List<LTDescr>();
            // Spins the light one turn every 40 seconds, repeated 999 times.
            Tweens = LeanTween.rotateAround(endScreenlight, Vector3.forward, -360f, 40f).setRepeat(999);

            GameServices.GetDB().SetBool("has_new_spell", false);

            isFastForwarded = false;
            canEnableFastForward = true;

            HomeButtonStageCompleted.gameObject.SetActive(false);
            ShareButton.gameObject.SetActive(false);

            appear = true;

            goldAnimCount = 0;
            diamondAnimCount = 0;
            starAnimCount = 0;
            chestHasOrb = false;

            // Must run after the counters and chestHasOrb are reset, because it sets chestHasOrb
            // and c for the animations.
            OpenChest();

            GameServices.GetAudioService().PlayEffect("chestunlocked", 1f, 1f, false);

            Tweens = LeanTween.delayedCall(2.5f, MoveGoldDiamond);

            UiUtils.UpdateRewardedStatus(WelneViaSDKManager.instance.IsVideoReady());
        }

        internal override void OnMenuWillDisappear()
        {
            base.OnMenuWillDisappear();
            // Leaving for the share menu keeps the state intact; only a departure with the flag
            // cleared runs the teardown.
            if (shareButtonShown)
            {
                return;
            }
            LeanTween.cancel(endScreenlight);

            // Cleared before anything else, so animation callbacks that are still scheduled stop
            // spawning or moving objects.
            appear = false;

            shareButtonShown = false;
            MoveBackGoldDiamond();
            DisableCurrencyContainers();
            ReturnParticles();
            GameServices.GetAudioService().UnpauseMusic();
            GameServices.GetDB().SetBool("has_new_spell", false);
        }

        private void ReturnParticles()
        {
            foreach (GameObject go in particles)
            {
                // Skips entries that are null.
                if (go != null)
                {
                    LeanTween.cancel(go);
                    ObjectPool.GetInstance().ReturnObject(go);
                }
            }
            particles.Clear();
        }

        /// <summary>
        /// Write-only: each assignment appends the tween to tweens instead of replacing it.
        /// </summary>
        private LTDescr Tweens
        {
            set { tweens.Add(value); }
        }

        /// <summary>
        /// A tween with a completion callback has that callback run before the tween is cancelled,
        /// so end-of-animation steps still happen. The list is emptied afterwards.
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

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();

            onHomeButtonClicked();
        }
    }
}
