/*
 * Runs the live-event stage-complete screen. On appear it picks gold or diamond as the reward type
 * from the stage index, credits the last chest through OpenChest, and prepares a hat instance if
 * this stage awards one. After 2.5 s, MoveGoldDiamond brings the currency counter into place.
 * EnableCurrencyContainers then starts a self-rescheduling chain of pooled coin or diamond
 * particles that fly to the icon and pulse it; a hat reward adds a grow-and-spin animation. Most
 * tweens go through the write-only Tweens property, so a tap in Update can cancel them and jump to
 * the final layout. OnMenuWillDisappear clears appear, which silences pending callbacks, and
 * returns particles to the pool.
 */
using BrataRen.Framework.Services;
using MenuSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class EventStageCompletedMenu : Menu
    {
        public Button HomeButtonStageCompleted;
        public GameObject currencyTopContainer;
        public GameObject currencyMiddleContainer;
        public GameObject endScreenlight;
        [SerializeField] private GameObject completedText;
        [SerializeField] private GameObject gold;
        [SerializeField] private GameObject diamond;
        [SerializeField] private GameObject goldRewardContainer;
        [SerializeField] private GameObject diamondRewardContainer;
        [SerializeField] private GameObject goldIcon;
        [SerializeField] private GameObject diamondIcon;
        [SerializeField] private Animator diamondChestAnimator;
        [SerializeField] private Animator goldChestAnimator;

        /// <summary>
        /// Gates every animation callback: set true in OnMenuWillAppear and false in
        /// OnMenuWillDisappear, so delayed calls that fire after the menu has left do nothing.
        /// </summary>
        private bool appear = false;
        /// <summary>
        /// Coins spawned in this showing; StartFirstGoldAnimation compares it with softCurrency /
        /// 100.
        /// </summary>
        private int goldAnimCount = 0;
        /// <summary>
        /// Diamonds spawned in this showing; compared with hardCurrency, one particle per diamond.
        /// </summary>
        private int diamondAnimCount = 0;
        private Vector3 goldTweenEndPosition;
        private Vector3 diamondTweenEndPosition;
        private List<GameObject> particles;
        /// <summary>
        /// Chest found by OpenChest; the particle chains read c.Value, so they rely on a chest
        /// having been found.
        /// </summary>
        private ChestData? c;
        /// <summary>
        /// isFastForwarded is set by the first tap; canEnableFastForward is true only from
        /// appearance until EnableCurrencyContainers runs.
        /// </summary>
        bool isFastForwarded = false;
        bool canEnableFastForward = false;
        /// <summary>
        /// Recreated in OnMenuWillAppear before any Tweens assignment; CancelTweens walks it on
        /// fast-forward.
        /// </summary>
        List<LTDescr> tweens = null;
        string rewardType;
        /// <summary>
        /// Instance of the event's hat prefab, parented to this menu; destroyed and recreated each
        /// time a hat is awarded.
        /// </summary>
        GameObject hatRewardObject;
        bool isRewardingHat;

        /// <summary>
        /// Fixed x/y target for the counters, keeping each object's own z so depth ordering is
        /// unchanged.
        /// </summary>
        void Awake()
        {
            goldTweenEndPosition = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
            diamondTweenEndPosition = new Vector3(-0.58f, 3.87f, diamond.transform.position.z);
        }

        void Start()
        {
            // Added once in Start rather than per appearance, so the handler is never attached
            // twice.
            HomeButtonStageCompleted.onClick.AddListener(onHomeButtonClicked);
            particles = new List<GameObject>();
        }

        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");

            ClosePopup();
        }

        /// <summary>
        /// Hat rewards leave the event flow: pop this menu, drop the event background and show
        /// Main; otherwise the event map is presented. The flag is cleared so a later close without
        /// a new hat goes to the map.
        /// </summary>
        void ClosePopup()
        {
            if (isRewardingHat)
            {
                UiUtils.ToggleLiveEventBackground(false);
                _menuManager.Pop();
                _menuManager.PresentMenu(MenuType.Main);
            }
            else
            {
                _menuManager.PresentMenu(MenuType.EventMap);
            }
            isRewardingHat = false;
        }

        internal override void Present(Action onComplete)
        { 
            onComplete.Invoke();
        }

        void Update()
        {          
            // Only the first tap while fast-forward is allowed counts. isFastForwarded is set
            // before CancelTweens, so any completion callbacks it invokes see the fast-forward
            // state.
            if (canEnableFastForward && !isFastForwarded && Input.GetMouseButtonDown(0))
            {
                isFastForwarded = true;
                CancelTweens();
                // Normalized time 1 jumps both chest animators to the last frame of the open
                // animation.
                goldChestAnimator.Play("Chest3D_Open", -1, 1f);
                diamondChestAnimator.Play("Chest3D_Open", -1, 1f);
                UiUtils.CancelChestOpenPopupAnimation();
            }
        }

        /// <summary>
        /// Does nothing when GetLastChest returns null. Otherwise it credits both currencies and
        /// sends econ events for each; live-event reward events go only for nonzero amounts. It
        /// then updates the popup context with TP derived from earnedStage.
        /// </summary>
        public void OpenChest()
        {
            c = PlayerUtils.GetLastChest();
            if (c.HasValue)
            {
                PlayerUtils.EarnCurrency(c.Value.hardCurrency, Currency.Hard);
                PlayerUtils.EarnCurrency(c.Value.softCurrency, Currency.Soft);
                AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Hard, c.Value.hardCurrency);
                AnalyticsUtils.SendEconEarnEvent("chest", c.Value.earnedStage, Currency.Soft, c.Value.softCurrency);
                if (c.Value.hardCurrency > 0)
                {
                    AnalyticsUtils.SendLiveEventRewardEvent("diamond", c.Value.hardCurrency);
                }
                if (c.Value.softCurrency > 0)
                {
                    AnalyticsUtils.SendLiveEventRewardEvent("gold", c.Value.softCurrency);
                }
                PlayerUtils.OpenChest(c.Value);
                AnalyticsUtils.SendChestOpenEvent("end", c.Value.softCurrency, c.Value.hardCurrency, 0, 0, UnitType.Frontline);
                UiUtils.UpdateChestOpenPopupContext(c.Value.softCurrency, c.Value.hardCurrency, CalcUtils.CalculateTP(c.Value.earnedStage));
                UiUtils.UpdateContext();

                // With no chests left the UI switches to its empty-chest state; otherwise the
                // chest service re-evaluates.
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
        /// Runs 2.5 s after appearing and shows only the object matching rewardType. Fast-forward
        /// snaps everything to the final layout at once. Otherwise the counter tweens over 0.5 s
        /// and EnableCurrencyContainers follows at 0.5 s; a hat starts its animation 0.75 s later,
        /// at 1.25 s.
        /// </summary>
        void MoveGoldDiamond()
        {
            if (appear)
            {
                if (isFastForwarded)
                {
                    if (rewardType == "diamond")
                    {
                        diamond.SetActive(true);
                    }
                    else
                    {
                        gold.SetActive(true);
                    }

                    if (isRewardingHat)
                    {
                        hatRewardObject.SetActive(true);
                        // The hat takes the title's place, matching the end state of
                        // StartHatRewardAnimation.
                        completedText.transform.localScale = Vector3.zero;
                        // Hat rests at x 0, 4 units above the counter target: y = 3.87 + 4 = 7.87.
                        hatRewardObject.transform.position = new Vector3(0f, goldTweenEndPosition.y + 4f, goldTweenEndPosition.z);
                        hatRewardObject.transform.localScale = Vector3.one * 2.75f;
                        Tweens = LeanTween.rotateAround(hatRewardObject, new Vector3(0f, 1f, 0f), 360f, 4f).setLoopCount(-1).setEaseInOutCubic();
                    }

                    gold.transform.position = goldTweenEndPosition;
                    diamond.transform.position = diamondTweenEndPosition;
                    EnableCurrencyContainers();
                }
                else
                {
                    float delay = 0.5f;

                    if (rewardType == "diamond")
                    {
                        Tweens = LeanTween.move(diamond, diamondTweenEndPosition, 0.5f);
                        diamond.SetActive(true);
                    }
                    else
                    {
                        Tweens = LeanTween.move(gold, goldTweenEndPosition, 0.5f);
                        gold.SetActive(true);
                    }

                    if (isRewardingHat)
                    {
                        // These delayed calls are not registered in tweens, so a tap during this
                        // window doesn't cancel them. EnableCurrencyContainers then sees
                        // isFastForwarded and skips the particle chain.
                        LeanTween.delayedCall(gameObject, delay, EnableCurrencyContainers);
                        delay += 0.75f;
                        LeanTween.delayedCall(gameObject, delay, StartHatRewardAnimation);
                    }
                    else
                    {
                        LeanTween.delayedCall(gameObject, delay, EnableCurrencyContainers);
                    }
                }
            }
        }

        /// <summary>
        /// Puts both counters back at their lower start positions hidden, and returns the icons to
        /// scale one with their pulse tweens stopped.
        /// </summary>
        void MoveBackGoldDiamond()
        {
            LeanTween.cancel(gold);
            LeanTween.cancel(diamond);
            gold.transform.position = new Vector3(-0.6f, -3.68f, gold.transform.position.z);
            diamond.transform.position = new Vector3(0.7f, -3.96f, diamond.transform.position.z);
            gold.SetActive(false);
            diamond.SetActive(false);
            LeanTween.scale(goldIcon, Vector3.one, 0f);
            LeanTween.cancel(goldIcon);
            LeanTween.scale(diamondIcon, Vector3.one, 0f);
            LeanTween.cancel(diamondIcon);
        }

        /// <summary>
        /// Spawns one pooled coin at the chest spot and sends it, spinning, to a random point (x
        /// −1.5..1.5, y 5.7..7.26) in 0.325 s; StartSecondGoldAnimation then takes it to the gold
        /// icon.
        /// </summary>
        void StartFirstGoldAnimation()
        {
            if (appear)
            {
                goldAnimCount++;
                GameObject goldObject = ObjectPool.GetInstance().GetObject("Coin");
                particles.Add(goldObject);
                goldObject.transform.position = new Vector3(-0.58f, 3.87f, Constants.CHEST_ITEMS_Z);
                goldObject.transform.localScale = new Vector3(1.37f, 1.7f, 1.7f);
                goldObject.SetActive(true);
                float randomX = UnityEngine.Random.Range(-1.5f, 1.5f);
                float randomY = UnityEngine.Random.Range(5.7f, 7.26f);

                Tweens = LeanTween.rotateAround(goldObject, new Vector3(0f, 1f, 0f), 1000f, 0.8f);
                Tweens = LeanTween.move(goldObject, new Vector3(randomX, randomY, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(() =>
                {
                    StartSecondGoldAnimation(goldObject);
                });

                // One coin per 100 gold, spaced 0.75 / (soft / 100) s apart, so spawning takes
                // about 0.75 s whatever the amount. Example: 500 gold gives 5 coins 0.15 s apart.
                // For 150 gold, count 1 < 1.5 spawns a second coin, then 2 stops. For 0 gold one
                // coin still appears, and the division is never reached.
                if (goldAnimCount < c.Value.softCurrency / 100f)
                {
                    Tweens = LeanTween.delayedCall(0.75f / ((float)c.Value.softCurrency / 100f), StartFirstGoldAnimation);
                }
            }
        }

        /// <summary>
        /// Skipped once the menu has left; ReturnParticles collects coins stuck mid-flight.
        /// </summary>
        void StartSecondGoldAnimation(GameObject goldObject)
        {
            if (appear)
            {
                Tweens = LeanTween.move(goldObject, goldIcon.transform.position, 0.425f).setOnComplete(() => DestroyGold(goldObject));
            }
        }

        /// <summary>
        /// Removing from particles before returning keeps ReturnParticles from handing the same
        /// object back again; each arrival pulses the icon.
        /// </summary>
        void DestroyGold(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(goldIcon);
        }

        void DestroyDiamond(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(diamondIcon);

        }

        /// <summary>
        /// Resetting the scale to one first keeps overlapping pulses from compounding. Each pulse
        /// goes to 1.2 over 0.05 s and back once.
        /// </summary>
        void StartUiAnimation(GameObject obj)
        {
            GameServices.GetAudioService().PlayEffect("prizecount");
            obj.transform.localScale = Vector3.one;
            Tweens = LeanTween.scale(obj, Vector3.one * 1.2f, 0.05f).setLoopPingPong(1);
        }

        void StartFirstDiamondAnimation()
        {
            if (appear)
            {
                diamondAnimCount++;
                GameObject diamondObject = ObjectPool.GetInstance().GetObject("Diamond");
                particles.Add(diamondObject);
                diamondObject.transform.position = new Vector3(-0.58f, 3.87f, Constants.CHEST_ITEMS_Z);
                diamondObject.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
                diamondObject.SetActive(true);

                float randomX = UnityEngine.Random.Range(1f, 4f);
                float randomY = UnityEngine.Random.Range(5.7f, 7.26f);

                Tweens = LeanTween.rotateAround(diamondObject, new Vector3(0f, 1f, 0f), 1000f, 0.8f);
                Tweens = LeanTween.move(diamondObject, new Vector3(randomX, randomY, Constants.CHEST_ITEMS_Z), 0.325f).setOnComplete(() => StartSecondDiamondAnimation(diamondObject));

                // One diamond per unit spaced 0.75 / hardCurrency s apart. Example: 3 diamonds
                // spawn 0.25 s apart.
                if (diamondAnimCount < c.Value.hardCurrency)
                {
                    Tweens = LeanTween.delayedCall(0.75f / (c.Value.hardCurrency), StartFirstDiamondAnimation);
                }
            }
        }

        void StartSecondDiamondAnimation(GameObject diamondObject)
        {
            if (appear)
            {
                Tweens = LeanTween.move(diamondObject, diamondIcon.transform.position, 0.425f).setOnComplete(() => DestroyDiamond(diamondObject));
            }
        }

        /// <summary>
        /// The hat starts at the gold chest's position even in a diamond event. Over 2 s it grows
        /// to 2.75, moves to (0, 7.87) and spins once, then loops a 4 s spin forever. The title
        /// shrinks away after 0.25 s, giving the same end state as the fast-forward branch.
        /// </summary>
        void StartHatRewardAnimation()
        {
            completedText.SetActive(true);
            hatRewardObject.SetActive(true);
            hatRewardObject.transform.position = goldChestAnimator.transform.position;

            Tweens = LeanTween.scale(completedText, Vector3.zero, 0.425f).setDelay(0.25f).setEaseInOutSine();
            Tweens = LeanTween.rotateAround(hatRewardObject, new Vector3(0f, 1f, 0f), 360f, 2f).setEaseInOutSine().setOnComplete(() =>
            {
                Tweens = LeanTween.rotateAround(hatRewardObject, new Vector3(0f, 1f, 0f), 360f, 4f).setLoopCount(-1).setEaseInOutCubic();
            });
            Tweens = LeanTween.scale(hatRewardObject, Vector3.one * 2.75f, 2f).setEaseInOutSine();
            Vector3 endPosition = new Vector3(0f, goldTweenEndPosition.y + 4f, goldTweenEndPosition.z);
            Tweens = LeanTween.move(hatRewardObject, endPosition, 2f).setEaseInOutSine();
        }

        /// <summary>
        /// From here on taps no longer fast-forward. The counters are snapped to their targets in
        /// case their tween is still running. The particle chain starts only without fast-forward;
        /// the currency itself was already credited in OpenChest.
        /// </summary>
        void EnableCurrencyContainers()
        {
            HomeButtonStageCompleted.gameObject.SetActive(true);
            canEnableFastForward = false;
            this.gold.transform.position = goldTweenEndPosition;
            this.diamond.transform.position = diamondTweenEndPosition;

            if (!isFastForwarded)
            {
                if (rewardType == "diamond")
                {
                    StartFirstDiamondAnimation();
                }
                else
                {
                    StartFirstGoldAnimation();
                }
            }

            currencyTopContainer.SetActive(true);
            currencyMiddleContainer.SetActive(true);
        }

        void DisableCurrencyContainers()
        {
            currencyTopContainer.SetActive(false);
            currencyMiddleContainer.SetActive(false);
        }

        /// <summary>
        /// Order matters. The reward type and hat are resolved from the current stage, and state is
        /// reset with a fresh tweens list before any Tweens assignment. OpenChest credits the chest
        /// before the delayed MoveGoldDiamond. AdvanceStage comes after the stage index and level
        /// have been read.
        /// </summary>
        internal override void OnMenuWillAppear()
        {
            rewardType = LiveEventUtils.GetRewardType(LiveEventUtils.GetStageIndex());
            if (rewardType == "diamond")
            {
                diamondChestAnimator.gameObject.SetActive(true);
                goldChestAnimator.gameObject.SetActive(false);
                goldRewardContainer.SetActive(false);
                diamondRewardContainer.SetActive(true);
            }
            else
            {
                diamondChestAnimator.gameObject.SetActive(false);
                goldChestAnimator.gameObject.SetActive(true);
                goldRewardContainer.SetActive(true);
                diamondRewardContainer.SetActive(false);
            }

            // A hat is awarded only when its reward stage equals the current stage level.
            isRewardingHat = LiveEventUtils.GetRewardHatDetail().rewardStage == LiveEventUtils.GetStageLevel();
            if (isRewardingHat)
            {
                // Only one hat instance exists at a time.
                if (hatRewardObject != null)
                {
                    Destroy(hatRewardObject);
                }
                string rewardedDressId = LiveEventUtils.GetRewardHatDetail().rewardId;
                Debug.Log("[LiveEvent] Rewarding Hat : " + rewardedDressId);
                LiveEventUtils.UnlockEventHat(rewardedDressId);
                HatFactory.Instance.SelectHat(rewardedDressId);
                GameObject hatPrefab = LiveEventUtils.GetActiveEventRewardHatData().hatPrefab;
                hatRewardObject = Instantiate(hatPrefab);
                // Kept hidden until MoveGoldDiamond or StartHatRewardAnimation shows it.
                hatRewardObject.SetActive(false);
                hatRewardObject.transform.SetParent(transform);
                hatRewardObject.transform.localScale = Vector3.one;

                AnalyticsUtils.SendLiveEventRewardEvent("hat", 1, rewardedDressId);
            }

            completedText.SetActive(true);
            completedText.transform.localScale = Vector3.one;
            gold.SetActive(false);
            diamond.SetActive(false);
            GameServices.GetAudioService().PauseMusic();
            tweens = new List<LTDescr>();
            // The light spin is not in tweens, so fast-forward leaves it running;
            // OnMenuWillDisappear cancels it.
            LeanTween.rotateAround(endScreenlight, Vector3.forward, -360, 40f).setRepeat(999);
            GameServices.GetDB().SetBool("has_new_spell", false, true);
            this.isFastForwarded = false;
            this.canEnableFastForward = true;
            this.HomeButtonStageCompleted.gameObject.SetActive(false);
            this.appear = true;
            this.goldAnimCount = 0;
            this.diamondAnimCount = 0;
            OpenChest();
            GameServices.GetAudioService().PlayEffect("chestunlocked");
            Tweens = LeanTween.delayedCall(2.5f, MoveGoldDiamond);
            LiveEventUtils.AdvanceStage();
            base.OnMenuWillAppear();
        }

        /// <summary>
        /// Clearing appear before the resets makes any callbacks still scheduled return early.
        /// </summary>
        internal override void OnMenuWillDisappear()
        {
            base.OnMenuWillDisappear();
            LeanTween.cancel(endScreenlight);
            this.appear = false;
            MoveBackGoldDiamond();
            DisableCurrencyContainers();
            ReturnParticles();
            GameServices.GetAudioService().UnpauseMusic();
        }

        /// <summary>
        /// Null entries are skipped. Each tween is cancelled before the object goes back to the
        /// pool, and the list is emptied for the next showing.
        /// </summary>
        public void ReturnParticles()
        {
            foreach (var go in particles)
            {
                if (go != null)
                {
                    LeanTween.cancel(go);
                    ObjectPool.GetInstance().ReturnObject(go);
                }
            }
            particles.Clear();
        }

        /// <summary>
        /// Write-only: each assignment appends to tweens rather than replacing anything.
        /// </summary>
        LTDescr Tweens
        {
            set
            {
                tweens.Add(value);
            }
        }

        /// <summary>
        /// Count is cached in n, so tweens added by callbacks invoked here are not visited in this
        /// pass but are dropped by Clear. Tweens reporting completion callbacks have them run
        /// first, so chained steps still happen. Cancelling by ltRect and uniqueId targets that
        /// specific tween.
        /// </summary>
        void CancelTweens()
        {
            for (int i = 0, n = tweens.Count; i < n; i++)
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
