/*
 * Builds a pageable gallery of share images and shares the one on screen through the native share
 * sheet. When the menu appears, it reads the share type saved in the database by the menu that
 * opened it and fetches the matching share images. It then creates one hidden page per image, lays
 * the pages side by side in the scroll rect, and renders a 1200×627 snapshot of each image. Each
 * finished snapshot fills the next hidden page and shows it. Scrolling changes which page the
 * share button sends, and the pages are destroyed again when the menu disappears.
 */
using BrataRen;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.Database;
using MenuSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class ShareMenu : Menu
    {
        /// <summary>
        /// Holds one page per share image, in the order they were created; OnScrollPage indexes it
        /// by page number.
        /// </summary>
        private List<ShareContent> _shareContents = new List<ShareContent>();
        public ShareContent[] shareContents
        {
            // Returns a new array on every read, so callers cannot add or remove pages.
            get { return _shareContents.ToArray(); }
        }

        /// <summary>
        /// Created on the first TakeScreenshot and reused for every later render.
        /// </summary>
        private GameObjectRenderer _renderer;

        public Button shareButton;
        public Button closeButton;
        public PagedScrollRect scrollRect;
        public GameObject shareContentPrefab;
        /// <summary>
        /// The page the share button sends. It starts as the first page and is updated by
        /// OnScrollPage; it stays null when there are no pages.
        /// </summary>
        ShareContent activeShareContent;
        // Use this for initialization
        void Start()
        {
            shareButton.onClick.AddListener(OnClickShareButton);
            closeButton.onClick.AddListener(OnClickCloseButton);
        }

        void OnClickCloseButton()
        {
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            AnalyticsUtils.SendUIEvent("close", "share");
            _menuManager.Pop();
        }

        internal override void OnMenuDidAppear()
        {
            base.OnMenuDidAppear();

            List<ShareImage> availableShareImages = null;
            HeroUnitData[] unlockedHeroUnits = HeroUnitUtils.GetUnlockedHeroUnits();
            int playerRank = GameServices.GetTournamentService().GetLeaderBoardRank();

            // Falls back to "stagecomplete" when no share type has been stored; StageCompletedMenu
            // writes that same value before opening this menu.
            string sharetype = GameServices.GetDB().GetString("sharescreen", "stagecomplete");
            switch (sharetype)
            {
                case "academy":
                    // Adds the first academy share image once per unlocked hero, so the same
                    // object appears several times. The per-hero setup happens later, in the
                    // screenshot loop, just before each snapshot.
                    AcademyPopupShareImage pfab = (AcademyPopupShareImage)ShareImageFactory.Instance.Get<AcademyPopupShareImage>()[0];
                    availableShareImages = new List<ShareImage>();
                    for (int i = 0; i < unlockedHeroUnits.Length; i++)
                    {
                        availableShareImages.Add(pfab);
                    }
                    break;
                case "chesthuntend":
                    availableShareImages = ShareImageFactory.Instance.Get<ChestHuntEndShareImage>();
                    SetupImages(availableShareImages, null);
                    break;
                case "chesthuntpopup":
                    availableShareImages = ShareImageFactory.Instance.Get<ChestHuntPopupShareImage>();
                    SetupImages(availableShareImages, null);
                    break;
                case "earnbadge":
                    availableShareImages = ShareImageFactory.Instance.Get<EarnBadgeShareImage>();
                    SetupImages(availableShareImages, null);
                    break;
                case "lab":
                    availableShareImages = ShareImageFactory.Instance.Get<LabPopupShareImage>();
                    SetupImages(availableShareImages, null);
                    break;
                case "stagecomplete":
                    availableShareImages = ShareImageFactory.Instance.Get<StageCompleteShareImage>();
                    SetupImages(availableShareImages, null);
                    break;
            }

            // Each page is exactly as wide as the visible scroll area. For example, a width of 800
            // with 3 images makes the content 2400 wide, with page centres at 400, 1200 and 2000.
            float PageWidth = scrollRect.GetComponent<RectTransform>().rect.width;
            scrollRect.PageWidth = PageWidth;
            scrollRect.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, PageWidth * availableShareImages.Count);
            scrollRect.OnScrollPage += OnScrollPage;


            for (int i = 0; i < availableShareImages.Count; i++)
            {
                GameObject shareContent = GameObject.Instantiate(shareContentPrefab);
                shareContent.transform.SetParent(scrollRect.content);
                shareContent.transform.localScale = Vector3.one;
                shareContent.transform.localPosition = Vector3.zero;

                RectTransform pageTransform = shareContent.GetComponent<RectTransform>();
                pageTransform.anchoredPosition = new Vector2((PageWidth * i) + (PageWidth / 2), 0);
                // Kept hidden until a rendered texture is assigned, because SetShareImage looks
                // for the first inactive page to fill.
                shareContent.SetActive(false);
                shareContent.GetComponent<ShareContent>().SetText(availableShareImages[i].GetShareText());
                _shareContents.Add(shareContent.GetComponent<ShareContent>());
            }

            activeShareContent = _shareContents.Count > 0 ? _shareContents[0] : null;

            scrollRect.normalizedPosition = Vector2.zero;
            scrollRect.Init(availableShareImages.Count);
            for (int i = 0; i < availableShareImages.Count; i++)
            {
                // Academy images get the icon and damage of hero i, matching the loop that added
                // one copy per hero. Every other image type is set up again with null data.
                if (availableShareImages[i].GetType() == typeof(AcademyPopupShareImage))
                {
                    Dictionary<string, object> data = new Dictionary<string, object>()
                            {
                                {"icon", unlockedHeroUnits[i].icon},
                                {"damage", unlockedHeroUnits[i].Damage}
                            };
                    availableShareImages[i].Setup(data);
                }
                else
                {
                    availableShareImages[i].Setup(null);
                }
                // Runs right after Setup, so the copy made for rendering shows the state just
                // applied, such as the current hero.
                TakeScreenshot(availableShareImages[i].gameObject);
            }
        }

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
            for (int i = 0; i < _shareContents.Count; i++)
            {
                GameObject.Destroy(_shareContents[i].gameObject);
            }
            _shareContents.Clear();

            scrollRect.OnScrollPage -= OnScrollPage;
        }

        /// <summary>
        /// Renders a copy of the given object at 1200×627 on a black background. The renderer is
        /// told to clean up the copy, and the callback also destroys it before passing the texture
        /// on.
        /// </summary>
        public void TakeScreenshot(GameObject shareOverlayPrefab)
        {
            GameObject shareScreen = GameObject.Instantiate(shareOverlayPrefab);

            Action<Texture2D> didRenderTexture = delegate (Texture2D texture)
            {
                GameObject.Destroy(shareScreen);
                SetShareImage(texture, string.Empty);
            };

            RenderConf conf = new RenderConf(main: shareScreen, width: 1200, height: 627,
                didRenderTexture: didRenderTexture);
            conf.BackgroundColor = Color.black;
            conf.CleanUpMainObject = true;
            conf.CleanUpOverlayObjects = true;
            if (this._renderer == null)
            {
                this._renderer = new GameObjectRenderer();
            }
            this._renderer.AddRenderToQueue(conf);
        }

        private void SetShareImage(Texture2D shareTexture, string shareID)
        {
            // Fills the first page that is still hidden, so pages are filled in the order render
            // callbacks arrive. The loop stops after one page; a texture that arrives when no page
            // is hidden is dropped.
            foreach (ShareContent sc in _shareContents)
            {
                if (!sc.gameObject.activeSelf)
                {
                    sc.SetTexture(shareTexture);
                    sc.gameObject.SetActive(true);
                    sc.ID = shareID;
                    break;
                }
            }
        }

        private void SetupImages(List<ShareImage> shareImages, Dictionary<string, object> data)
        {
            foreach (ShareImage shareImage in shareImages)
            {
                shareImage.Setup(data);
            }
        }

        private bool Share(string text, Texture2D texture)
        {
            AnalyticsUtils.SendUIEvent("share", "share");
            // Sends the page's text and texture, with an empty string as the third argument.
            NativeShare.ShareImage(text, texture, string.Empty);
            return true;
        }

        internal override void Present(Action onComplete)
        {
            // Completes at once, with no presentation animation.
            onComplete();
        }

        private void OnScrollPage(int page)
        {
            // Reads the page through the array-copy property, so the page number must be below the
            // number of pages.
            activeShareContent = shareContents[page];
        }

        private void OnClickShareButton()
        {
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            if (activeShareContent == null)
            {
                return;
            }
            Share(activeShareContent.GetText(), activeShareContent.GetTexture());
        }
    }
}
