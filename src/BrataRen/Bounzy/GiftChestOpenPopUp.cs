/*
 * Plays the reward sequence for a chest gifted by a Facebook friend. Will-appear credits a coin
 * reward based on the player's stage, shows the gifting friend and, 2.5 s later, moves a gold
 * object out; its arrival reveals the OK button and currency panels and starts a stream of pooled
 * coins that fly to the gold icon and pulse it. Every tween goes through the Tweens setter so a
 * tap during the intro can cancel them all and jump to the end state. Will-disappear stops the
 * chain, pools leftover coins and resets the gold.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using MenuSystem;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using TMPro;

namespace BrataRen.Bounzy
{
    public class GiftChestOpenPopUp : Menu
    {
        #region Fields

        public Button OkButton;
        public GameObject currencyTopContainer;
        public GameObject currencyMiddleContainer;
        public GameObject endScreenlight;

        [SerializeField]
        private GameObject gold;

        [SerializeField]
        private GameObject goldIcon;

        [SerializeField]
        Image friendImage;

        [SerializeField]
        TextMeshProUGUI friendName;

        [SerializeField]
        TextMeshProUGUI friendStage;

        [SerializeField]
        BadgeViewController badgeViewController;

        /// <summary>
        /// Cleared on will-disappear; delayed callbacks check it so a sequence still pending when
        /// the popup closes does nothing.
        /// </summary>
        bool appear = false;
        int goldAnimCount = 0;
        /// <summary>
        /// Coins in flight, kept so they can be pooled if the popup closes mid-animation.
        /// </summary>
        List<GameObject> particles;
        bool isFastForwarded = false;
        /// <summary>
        /// True from will-appear until the currency panels show; only in that window does a tap
        /// fast-forward.
        /// </summary>
        bool canEnableFastForward = false;
        [SerializeField]
        Animator chestAnimator;

        /// <summary>
        /// Recreated on each will-appear, so no tween may be recorded before the first one.
        /// </summary>
        List<LTDescr> tweens;
        ChestData c;

        #endregion Fields

        #region Methods

        // Use this for initialization
        private void Start()
        {
            OkButton.onClick.AddListener(OnOkButtonClicked);
            particles = new List<GameObject>();
        }

        public void OnOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        private void Update()
        {
            if (canEnableFastForward)
            {
                if (!isFastForwarded)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // Set before CancelTweens so the completion callbacks it runs take the
                        // instant branches of MoveGoldDiamond and EnableCurrencyContainers; the
                        // chest animation then jumps to normalized time 1.
                        isFastForwarded = true;
                        CancelTweens();
                        chestAnimator.Play("Chest3D_Open", -1, 1f);
                        UiUtils.CancelChestOpenPopupAnimation();
                    }
                }
            }
        }

        public void OpenChest()
        {
            // The reward depends only on the current stage level and is credited before any
            // animation, so closing early still keeps it.
            this.c = new ChestData();
            c.earnedStage = PlayerUtils.GetGame().player.stageLevel;
            c.softCurrency = CalcUtils.GetGiftChestCoin(c.earnedStage);
            FBFriend friend = GameServices.GetFacebookService().GetChestGiftedByFriend();
            SetFriendDetails(friend);
            GameServices.GetAudioService().PlayEffect("chestdropped");
            PlayerUtils.EarnCurrency(c.softCurrency, Currency.Soft);
            AnalyticsUtils.SendChestOpenEvent("gift", c.softCurrency, 0, 0, 0, UnitType.Frontline);
            AnalyticsUtils.SendEconEarnEvent("gift", c.earnedStage, Currency.Soft, c.softCurrency);

            UiUtils.UpdateChestOpenPopupContext(c.softCurrency);
            UiUtils.UpdateContext();
        }

        void MoveGoldDiamond()
        {
            // The 2.5 s delayed call can fire after closing; appear being false then skips it.
            if (!appear)
                return;

            if (isFastForwarded)
            {
                gold.SetActive(true);
                gold.transform.position = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
                EnableCurrencyContainers();
            }
            else
            {
                gold.SetActive(true);
                Tweens = LeanTween.move(gold, new Vector3(-1.34f, 1.8f, gold.transform.position.z), 0.5f)
                    .setOnComplete(EnableCurrencyContainers);
            }
        }

        /// <summary>
        /// Stops tweens on the gold and icon, parks the gold hidden and restores the icon scale,
        /// undoing what the sequence left behind.
        /// </summary>
        void MoveBackGoldDiamond()
        {
            LeanTween.cancel(gold);
            gold.transform.position = new Vector3(-0.6f, -3.68f, gold.transform.position.z);
            gold.SetActive(false);
            LeanTween.cancel(goldIcon);
            goldIcon.transform.localScale = Vector3.one;
        }

        void StartFirstGoldAnimation()
        {
            if (!appear) return;

            goldAnimCount++;
            GameObject _gold = ObjectPool.GetInstance().GetObject("Coin");
            particles.Add(_gold);
            _gold.transform.position = new Vector3(-1.34f, 1.8f, Constants.CHEST_ITEMS_Z);
            _gold.transform.localScale = new Vector3(1.37f, 1.7f, 1.7f);
            _gold.SetActive(true);

            // Each coin flies to a random point with x in -1.5..1.5 and y in 5.7..7.26, then on to
            // the icon.
            float posX = UnityEngine.Random.Range(-1.5f, 1.5f);
            float posY = UnityEngine.Random.Range(5.7f, 7.26f);
            Tweens = LeanTween.rotateAround(_gold, Vector3.up, 1000f, 0.8f);
            Tweens = LeanTween.move(_gold, new Vector3(posX, posY, Constants.CHEST_ITEMS_Z), 0.325f)
                .setOnComplete(() => StartSecondGoldAnimation(_gold));

            // Schedules another coin while fewer than softCurrency / 100 have spawned, spaced to
            // fill about 0.75 s: 500 gives 5 coins 0.15 s apart, 250 gives 3 coins 0.3 s apart,
            // and 0 gives one coin with the delay never computed.
            if (goldAnimCount < c.softCurrency / 100f)
            {
                Tweens = LeanTween.delayedCall(0.75f / (c.softCurrency / 100f), StartFirstGoldAnimation);
            }
        }

        void StartSecondGoldAnimation(GameObject _gold)
        {
            if (!appear) return;

            Tweens = LeanTween.move(_gold, goldIcon.transform.position, 0.425f)
                .setOnComplete(() => DestroyGold(_gold));
        }

        void DestroyGold(GameObject go)
        {
            LeanTween.cancel(go);
            particles.Remove(go);
            go.transform.position = new Vector3(-0.58f, 3.87f, Constants.CHEST_ITEMS_Z);
            ObjectPool.GetInstance().ReturnObject(go);

            StartUiAnimation(goldIcon);
        }

        void StartUiAnimation(GameObject obj)
        {
            GameServices.GetAudioService().PlayEffect("prizecount");
            // Resetting scale first keeps overlapping pulses from growing past 1.2; each pulse
            // goes to 1.2 and back in 0.1 s.
            obj.transform.localScale = Vector3.one;
            Tweens = LeanTween.scale(obj, Vector3.one * 1.2f, 0.05f)
                .setLoopPingPong(1);
        }

        /// <summary>
        /// Reached when the gold tween completes or directly on fast-forward; it ends the
        /// fast-forward window and starts coins only on the normal path.
        /// </summary>
        void EnableCurrencyContainers()
        {
            OkButton.gameObject.SetActive(true);
            canEnableFastForward = false;
            gold.transform.position = new Vector3(-0.58f, 3.87f, gold.transform.position.z);
            gold.SetActive(false);
            if (!isFastForwarded)
            {
                StartFirstGoldAnimation();
            }

            currencyTopContainer.SetActive(true);
            currencyMiddleContainer.SetActive(true);
        }

        void DisableCurrencyContainers()
        {
            currencyTopContainer.SetActive(false);
            currencyMiddleContainer.SetActive(false);
        }

        #endregion Methods

        #region Virtual-Methods-Implementation

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            tweens = new List<LTDescr>();
            Tweens = LeanTween.rotateAround(endScreenlight, Vector3.forward, -360, 40f).setRepeat(999);
            isFastForwarded = false;
            canEnableFastForward = true;
            OkButton.gameObject.SetActive(false);
            appear = true;
            goldAnimCount = 0;
            // Runs after the counters reset, so c.softCurrency is set before the coin stream reads
            // it.
            OpenChest();
            GameServices.GetAudioService().PauseMusic();
            GameServices.GetAudioService().PlayEffect("chestunlocked");
            Tweens = LeanTween.delayedCall(2.5f, MoveGoldDiamond);
        }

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

        void ReturnParticles()
        {
            foreach (GameObject obj in particles)
            {
                if (obj != null)
                {
                    LeanTween.cancel(obj);
                    ObjectPool.GetInstance().ReturnObject(obj);
                }
            }
            particles.Clear();
        }

        #endregion Virtual-Methods-Implementation

        #region Tween-Layer

        /// <summary>
        /// Write-only: each assignment appends to tweens so CancelTweens can reach it.
        /// </summary>
        LTDescr Tweens
        {
            set
            {
                tweens.Add(value);
            }
        }

        /// <summary>
        /// Runs each recorded tween's extra completion callbacks, cancels it by unique id, then
        /// clears the list so a repeat call does nothing.
        /// </summary>
        void CancelTweens()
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

        #endregion Tween-Layer

        void SetFriendDetails(FBFriend friend) 
        {
            // Set first so a previous friend's picture never shows while the new one loads; it
            // stays if loading fails, as the failure callback is empty.
            friendImage.sprite = Util.GetEmptySprite();
            if(friend == null)
            {
                friendName.text = string.Empty;
                friendStage.text = string.Empty;
                badgeViewController.gameObject.SetActive(false);
                return;
            }           
            friendName.text = friend.Name;
            friendStage.text = friend.Stage.ToString();
            badgeViewController.gameObject.SetActive(true);
            badgeViewController.Init(friend.StatusId);
            friend.GetPicture((Texture2D texture) => 
            {
                friendImage.sprite = Util.CreateDefaultSpriteFromTexture(texture);
            }, ()=> 
            {
                
            });
        }
    }
}
