/*
 * Shows a localized title, description and picture for a special spell and pauses the game while
 * it is on screen. OpenPopup fills the fields and presents the menu. Did-appear sets
 * Time.timeScale to 0 and the game status to PAUSED, saving the old status, and will-disappear
 * sets the time scale to 1 and puts the saved status back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;

namespace BrataRen.Bounzy
{
    public class HeroInfoPopup : Menu
    {
        [SerializeField]
        TextMeshProUGUI heroName;
        [SerializeField]
        TextMeshProUGUI heroInfo;
        [SerializeField]
        Image heroInfoImage;

        [SerializeField]
        Button closeButton;
        [SerializeField]
        Button okButton;
        GameStatus previousGameStatus;

        /// <summary>
        /// Set in Init, not Awake, so Instance is null until the menu manager has initialised this
        /// menu.
        /// </summary>
        private static HeroInfoPopup instance;
        public static HeroInfoPopup Instance
        {
            get
            {
                return instance;
            }
        }

        void Awake()
        {
            closeButton.onClick.AddListener(OnCloseButtonClicked);
            okButton.onClick.AddListener(OnCloseButtonClicked);
        }

        internal override void Init(IMenuManager menuManager)
        {
            base.Init(menuManager);
            instance = this;
        }

        void OnCloseButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("close", "hero_unit_info");
            _menuManager.Pop();
        }

        public void OpenPopup(string heroName, string heroInfo, string heroInfoImagePath)
        {
            // Keys are built as key_SpecialSpell + name + Title or Info; for a name Fire this
            // looks up key_SpecialSpellFireTitle.
            this.heroName.text = I2.Loc.ScriptLocalization.Get("key_SpecialSpell" + heroName + "Title");
            this.heroInfo.text = I2.Loc.ScriptLocalization.Get("key_SpecialSpell" + heroName + "Info");
            this.heroInfoImage.sprite = Resources.Load<Sprite>(heroInfoImagePath);
            _menuManager.PresentMenu(MenuType.HeroInfo);
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnMenuWillDisappear()
        {
            base.OnMenuWillDisappear();
            Time.timeScale = 1;
            // The status is restored only when the shared Entitas game context exists and has a
            // status, the same checks did-appear uses before saving it.
            if(Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null && Entitas.Pools.sharedInstance.game.hasGameStatus)
                Entitas.Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
        }

        internal override void OnMenuDidAppear()
        {
            base.OnMenuDidAppear();
            Time.timeScale = 0f;
            if (Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null && Entitas.Pools.sharedInstance.game.hasGameStatus)
            {
                previousGameStatus = Entitas.Pools.sharedInstance.game.gameStatus.value;
                Entitas.Pools.sharedInstance.game.gameStatus.value = GameStatus.PAUSED;
            }
        }

        private void OnDestroy()
        {
            closeButton.onClick.RemoveAllListeners();
            okButton.onClick.RemoveAllListeners();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnCloseButtonClicked();
        }
    }
}
