/*
 * Shows one tutorial overlay. Show instantiates the panel prefab under the MenuManager, and the
 * setters place the popup, arrow, animation and button. SetHighlight cuts transparent,
 * rounded-corner holes into a full-panel mask texture. Because the mask sprite and the list of cut
 * rects are static, each new panel refills the previous panel's holes before cutting its own.
 * OnPointerDown sorts each press into outside or inside a hole, raises OnClickOther,
 * OnClickHighlight or OnFingerDown, and passes hole presses to the Button underneath.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BrataRen.Bounzy
{
    public class TutorialPanel : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
    {
        public RectTransform rectTransform;
        public RectTransform animationTransform;
        public RectTransform popupTransform;
        public RectTransform arrowTransform;

        public Sprite roundedSprite;
        public Sprite filledSprite;

        public Image image;

        public TMPro.TextMeshProUGUI text;

        public Button nextButton;
        public TMPro.TextMeshProUGUI nextButtonText;

        /// <summary>
        /// Static: every rect cut into the shared mask by any panel, kept so the next Show can
        /// refill it.
        /// </summary>
        private static List<Rect> highlightRect = new List<Rect>();

        /// <summary>
        /// The local list holds rects in mask pixel space with a bottom-left origin. The world list
        /// holds the same rects shifted into the pivot-relative local space that OnPointerDown
        /// tests against.
        /// </summary>
        private List<Rect> highlightRectLocal = new List<Rect>();
        private List<Rect> highlightRectWorld = new List<Rect>();


        // hackiest aim shootup
        public GameObject AimShootPopUp;

        public TMPro.TMP_FontAsset defaultFont;
        public TMPro.TMP_FontAsset defaultCJKFont;

        public delegate void ClickHandler();

        public event ClickHandler OnClickHighlight;

        public event ClickHandler OnButtonClick;

        public event ClickHandler OnClickOther;

        public event ClickHandler OnFingerDown;

        /// <summary>
        /// Built once and shared by all panels; its size comes from the first panel that calls
        /// SetHighlight.
        /// </summary>
        static Sprite highlightSprite;

        /// <summary>
        /// Resets the shared state for a fresh panel: filled sprite, dim colour, hidden button, and
        /// the previous panel's holes refilled.
        /// </summary>
        public static TutorialPanel Show()
        {
            GameObject tutorialObject = Instantiate(Resources.Load<GameObject>("Prefab/TutorialPanel"));
            tutorialObject.transform.SetParent(FindObjectOfType<MenuSystem.MenuManager>().transform);
            tutorialObject.transform.localScale = Vector3.one;
            tutorialObject.transform.localPosition = Vector3.zero;
            tutorialObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            // With anchoredPosition and sizeDelta at zero, the rect matches its anchors inside the
            // MenuManager.
            tutorialObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            TutorialPanel panel = tutorialObject.GetComponent<TutorialPanel>();
            panel.image.sprite = panel.filledSprite;
            panel.image.color = new Color(0f, 0.07058824f, 0.14509805f, 0.74509805f);
            panel.SetButtonState(false);
            panel.ClearHighlights();
            return panel;
        }

        public void SetAnimationActive(bool isActive)
        {
            animationTransform.gameObject.SetActive(isActive);
        }

        public void SetAnimationPosition(Vector2 position)
        {
            animationTransform.anchoredPosition = position;
        }

        public void SetArrowActive(bool isActive)
        {
            arrowTransform.gameObject.SetActive(isActive);
        }

        public void SetArrowPosition(Vector2 position, float rotation)
        {
            arrowTransform.anchoredPosition = position;
            arrowTransform.eulerAngles = new Vector3(0, 0, rotation);
        }

        public void SetPopupPosition(Vector2 position)
        {
            popupTransform.anchoredPosition = position;
        }

        public void SetText(string text)
        {
            string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguage;
            // Japanese, Chinese and Russian text uses defaultCJKFont; every other language uses
            // defaultFont.
            switch(currentLanguage)
            {
                case "Japanese":
                case "Chinese":
                case "Russian":
                    this.text.font = defaultCJKFont;
                    break;
                default:
                    this.text.font = defaultFont;
                    break;
            }
            this.text.text = text;
        }

        public void SetAimShootPopUpActive(bool isActive)
        {
            AimShootPopUp.SetActive(isActive);
            // The aim-shoot popup replaces the regular popup, so exactly one of the two is active.
            popupTransform.gameObject.SetActive(!isActive);
        }

        public void SetHighlight(Rect rect)
        {
            // Truncated to whole pixels, e.g. 1080.6 becomes 1080.
            int width = (int)rectTransform.rect.size.x;
            int height = (int)rectTransform.rect.size.y;

            if (highlightSprite == null)
            {
                Rect r = new Rect(0, 0, width, height);
                Vector2 pivot = new Vector2(0.5f, 0.5f);

                // Alpha8 stores only the alpha channel, so only the fill colour's alpha is kept in
                // the texture.
                Texture2D texture = new Texture2D(width, height, TextureFormat.Alpha8, false, true);
                highlightSprite = Sprite.Create(texture, r, pivot, 100f, 0, SpriteMeshType.FullRect, Vector4.zero);

                int pixelSize = width * height;

                Color[] highlightpixels = new Color[pixelSize];
                Color fillColor = new Color(0f, 0.07058824f, 0.14509805f, 0.74509805f);
                for (int i = 0; i < pixelSize; i++)
                {
                    highlightpixels[i] = fillColor;
                }

                texture.SetPixels(highlightpixels);
                texture.Apply(false, false);
            }

            SetPixels(rect);
        }

        /// <summary>
        /// Repaints every hole cut by any earlier panel with the fill colour, then forgets all
        /// rects. Apply is not called here, so the next SetPixels uploads the change.
        /// highlightSprite always exists when the static list is non-empty, because rects are added
        /// only after it is built.
        /// </summary>
        private void ClearHighlights()
        {
            Color fillColor = new Color(0f, 0.07058824f, 0.14509805f, 0.74509805f);
            foreach (Rect rect in highlightRect)
            {
                for (int i = (int)rect.xMin; i < (int)rect.xMax; i++)
                {
                    for (int j = (int)rect.yMin; j < (int)rect.yMax; j++)
                    {
                        highlightSprite.texture.SetPixel(i, j, fillColor);
                    }
                }
            }
            highlightRect.Clear();
            highlightRectLocal.Clear();
            highlightRectWorld.Clear();
        }

        /// <summary>
        /// Records the rect in both spaces, clears it to transparent, rounds its corners, uploads
        /// the texture and switches the Image to the mask sprite.
        /// </summary>
        private void SetPixels(Rect highlightRect)
        {
            highlightRectLocal.Add(highlightRect);

            Rect highlightWorldRect = highlightRect;
            // rect.x and rect.y are the lower-left corner relative to the pivot. For a 1080-wide
            // panel with a centre pivot that is -540, so a hole at x = 100 is stored at -440.
            highlightWorldRect.x = rectTransform.rect.x + highlightRect.x;
            highlightWorldRect.y = rectTransform.rect.y + highlightRect.y;
            highlightRectWorld.Add(highlightWorldRect);

            for (int i = (int)highlightRect.xMin; i < (int)highlightRect.xMax; i++)
            {
                for (int j = (int)highlightRect.yMin; j < (int)highlightRect.yMax; j++)
                {
                    highlightSprite.texture.SetPixel(i, j, Color.clear);
                }
            }

            Color blackAlpha = new Color(0f, 0.07058824f, 0.14509805f, 255f);

            // Copies the alpha of the 12 x 12 corner blocks of roundedSprite into the four corners
            // of the hole. Indices are mirrored so each corner takes the matching source corner,
            // and only the RGB of blackAlpha survives because its alpha is replaced each pass.
            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    blackAlpha.a = roundedSprite.texture.GetPixel(i, j).a;
                    highlightSprite.texture.SetPixel((int)highlightRect.xMin + i, (int)highlightRect.yMin + j, blackAlpha);
                    blackAlpha.a = roundedSprite.texture.GetPixel(i, (int)roundedSprite.rect.height - 1 - j).a;
                    highlightSprite.texture.SetPixel((int)highlightRect.xMin + i, (int)highlightRect.yMax - 1 - j, blackAlpha);
                    blackAlpha.a = roundedSprite.texture.GetPixel((int)roundedSprite.rect.width - 1 - i, (int)roundedSprite.rect.height - 1 - j).a;
                    highlightSprite.texture.SetPixel((int)highlightRect.xMax - 1 - i, (int)highlightRect.yMax - 1 - j, blackAlpha);
                    blackAlpha.a = roundedSprite.texture.GetPixel((int)roundedSprite.rect.width - 1 - i, j).a;
                    highlightSprite.texture.SetPixel((int)highlightRect.xMax - 1 - i, (int)highlightRect.yMin + j, blackAlpha);
                }
            }

            highlightSprite.texture.Apply();

            image.sprite = highlightSprite;
            image.color = new Color(0f, 0.07058824f, 0.14509805f, 255f);

            // Recorded statically so the next panel's ClearHighlights can refill it.
            TutorialPanel.highlightRect.Add(highlightRect);
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }

        public void SetButtonState(bool state)
        {
            nextButton.gameObject.SetActive(state);
        }

        public void SetButtonText(string buttonText)
        {
            nextButtonText.text = buttonText;
        }

        public void SetButtonSizeAndPosition(Rect rect)
        {
            nextButton.GetComponent<RectTransform>().anchoredPosition = rect.position;
            nextButton.GetComponent<RectTransform>().sizeDelta = rect.size;
        }

        /// <summary>
        /// Uses strict bounds, so points on a rect's edge do not count.
        /// </summary>
        bool IsHighlighted(int x, int y)
        {
            foreach (Rect rect in highlightRectLocal)
            {
                if (x > rect.xMin && x < rect.xMax && y > rect.yMin && y < rect.yMax)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {}

        /// <summary>
        /// The press is mapped into the panel's pivot-relative space and tested against the world
        /// rects. Outside every hole it raises OnClickOther and stops. Inside a hole it raises
        /// OnClickHighlight and passes the click on only if the first raycast hit other than this
        /// panel has a Button, then raises OnFingerDown either way.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            Vector2 mousePos;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.pressPosition,
                eventData.pressEventCamera, out mousePos))
            {
                return;
            }
        
            bool isClickedHighlighted = false;
            foreach (Rect rect in highlightRectWorld)
            {
                if (rect.Contains(mousePos))
                {
                    isClickedHighlighted = true;
                    break;
                }
            }

            var raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, raycastResults);

            if (!isClickedHighlighted)
            {
                if (OnClickOther != null)
                {
                    OnClickOther();
                }
                return;
            }

            // Only the first non-panel hit is checked; the break runs whether or not that hit has
            // a Button.
            foreach (RaycastResult result in raycastResults)
            {
                if (result.gameObject == gameObject)
                {
                    continue;
                }

                Button button = result.gameObject.GetComponent<Button>();
                if (button != null)
                {
                    if (OnClickHighlight != null)
                    {
                        OnClickHighlight();
                    }
                    button.OnPointerClick(eventData);
                }
                break;
            }

            if (OnFingerDown != null)
            {
                OnFingerDown();
            }
        }

        public void ButtonClick()
        {
            // The tap sound plays before OnButtonClick is raised.
            GameServices.GetAudioService().PlayEffect("uitap");
            if (OnButtonClick != null)
            {
                OnButtonClick();
            }
        }
    }

}
