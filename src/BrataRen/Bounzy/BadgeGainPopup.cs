/*
 * Shows a popup for the player's most recently gained badge, grants the badge's hard-currency
 * reward and animates both. OnMenuWillAppear builds the badge, starts the light spin and a badge
 * scale-up whose completion calls SecondAnimPart, which starts a chain of pooled diamonds that fly
 * out and then on to the diamond icon. Every tween is recorded through the Tweens setter, so a
 * click during the scale-up can cancel them all. The shareMenuShown flag makes the appear and
 * disappear handlers skip their work while the Share menu is on top, and OnMenuDidDisappear tears
 * everything down.
 */
namespace BrataRen.Bounzy
{
    using System;
    using System.Collections.Generic;
    using I2.Loc;
    using MenuSystem;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class BadgeGainPopup : Menu
    {
        [SerializeField]
        private TextMeshProUGUI BadgeName;
        [SerializeField]
        private GameObject BadgePrefab;
        [SerializeField]
        private GameObject _light;
        [SerializeField]
        private Button OkButton;
        [SerializeField]
        private Button ShareButton;

        [SerializeField]
        private GameObject DiamondContainer;
        [SerializeField]
        private GameObject Diamond;
        [SerializeField]
        private TextMeshProUGUI DiamondText;
        [SerializeField]
        private GameObject diamondIcon;

        [SerializeField]
        private TMP_FontAsset defaultFont;
        [SerializeField]
        private TMP_FontAsset defaultCJKFont;

        /// <summary>
        /// Set on appear and cleared on disappear. The diamond steps check it, so pending delayed
        /// calls and tween callbacks stop once the popup is gone.
        /// </summary>
        private bool appear;
        private bool isFastForwarded;
        /// <summary>
        /// True only from appear until SecondAnimPart, so a click can fast-forward only during the
        /// badge scale-up.
        /// </summary>
        private bool canEnableFastForward;

        /// <summary>
        /// Pooled diamonds still in flight. Each is removed when it reaches the icon, and any left
        /// over are returned in ReturnParticles.
        /// </summary>
        private List<GameObject> particles;
        private List<LTDescr> tweens;
        /// <summary>
        /// Number of diamonds launched this showing. It is compared against the reward divided by
        /// ten to end the chain.
        /// </summary>
        private int diamondAnimCount;
        private GameObject badge;

        /// <summary>
        /// Set when the Share menu is opened from here, and cleared by the OK and back handlers.
        /// </summary>
        private bool shareMenuShown;

        private void Start()
        {
            OkButton.onClick.AddListener(OnOkButtonClicked);
            ShareButton.onClick.AddListener(OnShareButtonClicked);
        }

        internal override void Present(Action onComplete)
        {
            onComplete();
        }

        internal override void OnMenuWillAppear()
        {
            // When returning from the Share menu, all setup is skipped, so the badge is not
            // rebuilt and the currency grant and save do not run again.
            if (shareMenuShown)
            {
                return;
            }
            particles = new List<GameObject>();
            tweens = new List<LTDescr>();

            // The CJK font asset is used for Russian, Chinese and Japanese, and every other
            // language gets the default font.
            BadgeName.font = LocalizationManager.CurrentLanguage == "Russian"
                             || LocalizationManager.CurrentLanguage == "Chinese"
                             || LocalizationManager.CurrentLanguage == "Japanese"
                     ? defaultCJKFont
                     : defaultFont;
            BadgeName.text = TournamentUtils.GetBadgeNameTranslated(PlayerUtils.LastBadgeGained());

            canEnableFastForward = true;

            diamondAnimCount = 0;
            appear = true;

            // The badge starts at zero scale. SetParent with worldPositionStays false keeps the
            // position just set as its local position under the popup.
            badge = Instantiate(BadgePrefab);
            badge.transform.localScale = new Vector3(0, 0, 0);
            badge.transform.position = new Vector3(0.0f, 90.0f, badge.transform.position.z);
            badge.transform.SetParent(transform, false);

            Diamond.SetActive(true);
            Diamond.transform.position = new Vector3(-0.66f, -3.99f, -4.25f);
            Diamond.transform.localScale = new Vector3(0, 0, 0);

            _light.SetActive(true);
            // setRepeat(999) keeps the light turning one revolution per 40 seconds until
            // OnMenuDidDisappear cancels it.
            Tweens = LeanTween.rotateAround(_light, Vector3.forward, -360f, 40).setRepeat(999);

            // The 0.75 second scale-up ends in SecondAnimPart, which starts the diamond reward
            // sequence.
            Tweens = LeanTween.scale(badge, Vector3.one, 0.75f).setOnComplete(SecondAnimPart);
            badge.GetComponent<BadgeViewController>().Init(PlayerUtils.LastBadgeGained());
            GameServices.GetDB().SetInt("lastbadge", PlayerUtils.LastBadgeGained());

            PlayerUtils.GainHardCurrencyForBadge();

            PlayerUtils.GetGame().player.userGainedNewBadge = 0;
            PlayerUtils.Save();

            base.OnMenuWillAppear();

            GameServices.GetAudioService().PauseMusic();
            GameServices.GetAudioService().PlayEffect("badgescreen");
        }

        private void OnShareButtonClicked()
        {
            shareMenuShown = true;
            AnalyticsUtils.SendUIEvent("share_open", "badge_gain_popup");
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetDB().SetString("sharescreen", "earnbadge");
            _menuManager.PresentMenu(MenuType.Share);
        }

        void Update()
        {
            // Forwards frame time to the tutorial controller, if one exists.
            if (MainMenu.tutorialController != null)
                MainMenu.tutorialController.Update(Time.deltaTime);

            // The first click during the scale-up cancels every recorded tween. isFastForwarded
            // makes this happen at most once.
            if (canEnableFastForward && !isFastForwarded && Input.GetMouseButtonDown(0))
            {
                Debug.Log("cancel tweens");
                isFastForwarded = true;
                CancelTweens();
                UiUtils.CancelBadgePopupAnimation();
            }
        }

        private void SecondAnimPart()
        {
            // Snaps the diamond and badge to their final pose, in case the tweens that would have
            // done so were cancelled.
            Diamond.transform.position = new Vector3(-0.66f, -3.99f, -4.25f);
            Diamond.transform.localScale = Vector3.one;
            badge.transform.localScale = Vector3.one;
            UiUtils.BadgeScreenDiamondCount(PlayerUtils.GetHardCurrencyForCurrentBadge());
            DiamondText.gameObject.SetActive(true);
            OkButton.gameObject.SetActive(true);

            // Clicks no longer fast-forward once the diamond flight starts.
            canEnableFastForward = false;

            StartFirstDiamondAnimation();
        }

        /// <summary>
        /// Launches one pooled diamond and, while fewer than reward diamonds have gone, schedules
        /// itself again after 0.6/reward seconds. With 50 currency, reward is 5, so five diamonds
        /// leave 0.12 seconds apart. Below 10 currency, reward is 0 and exactly one diamond flies,
        /// because the count check fails before the division is used.
        /// </summary>
        private void StartFirstDiamondAnimation()
        {
            if (!appear)
            {
                return;
            } 
            diamondAnimCount++;

            var diamondObject = ObjectPool.GetInstance().GetObject("Diamond");
            particles.Add(diamondObject);

            diamondObject.transform.position = new Vector3(-0.66f, -3.99f, Constants.CHEST_ITEMS_Z);
            diamondObject.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
            diamondObject.SetActive(true);

            // Each diamond flies to a random point, with x from 3.5 to 5 and y from 1 to 7.5, over
            // 0.6 seconds before heading for the icon.
            var randomX = UnityEngine.Random.Range(3.5f, 5f);
            var randomY = UnityEngine.Random.Range(1f, 7.5f);

            // Spins the diamond around the Y axis, repeating, while it flies.
            Tweens = LeanTween.rotateAround(diamondObject, new Vector3(0, 1, 0), 1000, 0.8f)
                .setRepeat(999);

            Tweens = LeanTween.move(diamondObject, new Vector3(randomX, randomY, Constants.CHEST_ITEMS_Z), 0.6f)
                .setOnComplete(()=>StartSecondDiamondAnimation(diamondObject));

            var reward = PlayerUtils.GetHardCurrencyForCurrentBadge() / 10;
            if (diamondAnimCount < reward)
            {
                Tweens = LeanTween.delayedCall(0.6f/reward, StartFirstDiamondAnimation);
            }
        }

        /// <summary>
        /// Second leg: moves the diamond onto the diamond icon in 0.6 seconds, then DestroyDiamond
        /// returns it to the pool and pulses the icon.
        /// </summary>
        private void StartSecondDiamondAnimation(GameObject diamondObject)
        {
            if (!appear)
            {
                return;
            }

            Tweens = LeanTween.move(diamondObject,
                    new Vector3(diamondIcon.transform.position.x, diamondIcon.transform.position.y, Constants.CHEST_ITEMS_Z), 0.6f)
                .setOnComplete(()=>
                {
                    DestroyDiamond(diamondObject);
                });
        }

        /// <summary>
        /// Plays the gain sound and pulses the object to 1.2 times its size and back, each way
        /// taking 0.05 seconds. Each pulse starts from base scale, so repeated pulses do not grow
        /// it.
        /// </summary>
        private void StartUiAnimation(GameObject obj)
        {
            GameServices.GetAudioService().PlayEffect("diamondgain");
            obj.transform.localScale = Vector3.one;
            Tweens = LeanTween.scale(obj, Vector3.one*1.2f, 0.05f).setLoopPingPong(1);
        }

        private void DestroyDiamond(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(diamondIcon);
        }

        /// <summary>
        /// Invokes any extra on-complete callbacks a recorded tween carries, then cancels it by its
        /// id. Afterwards it forgets all recorded tweens, the light spin among them.
        /// </summary>
        private void CancelTweens()
        {
            for (var i = 0; i < tweens.Count; i++)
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
        /// Stops tweens on diamonds still in flight and hands them back to the pool. Null entries
        /// are skipped.
        /// </summary>
        private void ReturnParticles()
        {
            foreach (var particle in particles)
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
        /// Write-only: assigning a tween records it in the tweens list so CancelTweens can reach
        /// it. OnMenuWillAppear must create the list first.
        /// </summary>
        private LTDescr Tweens
        {
            set { tweens.Add(value); }
        }

        internal override void OnMenuDidDisappear()
        {
            // While the Share menu covers the popup, teardown is skipped, so the badge, light and
            // tweens survive until the user comes back.
            if (shareMenuShown)
            {
                return;
            }

            shareMenuShown = false;

            LeanTween.cancel(_light); 
            _light.SetActive(false);

            DiamondText.gameObject.SetActive(false);
            Diamond.SetActive(false);

            OkButton.gameObject.SetActive(false);

            // Clearing appear stops the diamond chain at its next step.
            appear = false;

            ReturnParticles();
            // The badge built on appear is detached and destroyed, and each showing creates a new
            // one.
            badge.transform.SetParent(null);
            Destroy(badge);

            base.OnMenuDidDisappear();

            // Restarts the music that OnMenuWillAppear paused.
            GameServices.GetAudioService().PlayMusic();
        }

        private void OnOkButtonClicked()
        {
            // Clears the stored current_badge_changed flag and the share flag before popping, so
            // the following disappear runs its teardown.
            GameServices.GetDB().SetBool("current_badge_changed", false);
            shareMenuShown = false;
            _menuManager.Pop();
        }

        internal override void OnBackButtonClicked()
        {
            shareMenuShown = false;
            // After the base handling, back behaves exactly like OK.
            base.OnBackButtonClicked();
            OnOkButtonClicked();
        }
    }
}
