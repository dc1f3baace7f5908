/*
 * Spawns temporary TextMeshPro labels that grow, drift upward and destroy themselves. Start copies
 * an instance's inspector values into static defaults. The static CreateFloatingText uses those
 * defaults for anything the caller leaves unset, so Start should run before the first call. Static
 * methods switch a continuous mode on and off. While it is on, Update spawns the stored text once
 * a second at the stored position.
 */
using TMPro;
using UnityEngine;
using Entitas;
using BrataRen.Bounzy;

public class FloatingTextManager : MonoBehaviour
{
    /// <summary>
    /// This Resources path is loaded only when neither the caller's font nor a static default font
    /// is set.
    /// </summary>
    private static readonly string DEFAULT_FONT_NAME = "Fonts & Materials/ARIAL SDF";

	[SerializeField]
    private Color editorColor = Color.white;
    /// <summary>
    /// The defaults are static and shared, so the last instance to run Start decides every value it
    /// overrides.
    /// </summary>
    private static Color DEFAULT_COLOR = Color.white;

	[SerializeField]
    private int editorFontSize = 50;
    private static int DEFAULT_FONT_SIZE = 50;

	[SerializeField]
    private Vector3 editorPosition = Vector3.zero;
    private static Vector3 DEFAULT_POSITION = Vector3.zero;

	[SerializeField]
    private float editorTranslation = 50f;
    private static float DEFAULT_TRANSLATION = 0f;

    [SerializeField]
    private TMP_FontAsset editorFont;

    [SerializeField]
    private TMP_FontAsset cjkFont;

    static TMP_FontAsset DEFAULT_FONT;
    static TMP_FontAsset DEFAULT_CJK_FONT;

    [SerializeField]
    private Material editorMaterial;

    [SerializeField]
    private Material editorCJKMaterial;

    static Material DEFAULT_MATERIAL;
    static Material DEFAULT_CJK_MATERIAL;

    [SerializeField]
    private Vector2 editorRectSize;
    static Vector2 DEFAULT_RECT_SIZE = new Vector2(100, 100);

    static bool continuous = false;
    static float timer = 0;
    static string _textToShow = string.Empty;
    static Vector3 _popupPosition = Vector3.zero;

    [SerializeField]
    private Transform canvasTransform;
    static Transform CANVAS_TRANSFORM;

    [SerializeField]
    private Transform floatingTextTransform;
    static Transform FLOATING_TEXT_TRANSFORM;

    public void Start()
    {
        if (editorColor != DEFAULT_COLOR)
        {
            DEFAULT_COLOR = editorColor;
        }
        // A zero font size or translation in the inspector is ignored and keeps the previous
        // default.
        if (editorFontSize != 0 && editorFontSize != DEFAULT_FONT_SIZE)
        {
            DEFAULT_FONT_SIZE = editorFontSize;
        }
        if (editorPosition != DEFAULT_POSITION)
        {
            DEFAULT_POSITION = editorPosition;
        }
        if (editorTranslation != 0 && editorTranslation != DEFAULT_TRANSLATION)
        {
            DEFAULT_TRANSLATION = editorTranslation;
        }
        if (editorFont != null && editorFont != DEFAULT_FONT)
        {
            DEFAULT_FONT = editorFont;
        }
        if (cjkFont != null && cjkFont != DEFAULT_FONT)
        {
            DEFAULT_CJK_FONT = cjkFont;
        }
        if (editorRectSize != DEFAULT_RECT_SIZE)
        {
            DEFAULT_RECT_SIZE = editorRectSize;
        }
        if (editorMaterial != null && editorMaterial != DEFAULT_MATERIAL)
        {
            DEFAULT_MATERIAL = editorMaterial;
        }
        if (editorCJKMaterial != null && editorCJKMaterial != DEFAULT_CJK_MATERIAL)
        {
            DEFAULT_CJK_MATERIAL = editorCJKMaterial;
        }

        // Assigned even when null. A null parent leaves new labels at the scene root.
        CANVAS_TRANSFORM = canvasTransform;
        FLOATING_TEXT_TRANSFORM = floatingTextTransform;
    }

    private void Update() {
        if (continuous)
        {
            // Subtracting 1 instead of resetting keeps the average spacing at one second; for
            // example, 1.02 carries over as 0.02.
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                FloatingTextManager.CreateFloatingText(_textToShow, _popupPosition, 1, 8);
                timer -= 1;
            }
        }
    }

    public static void ContinuousFloatingText(string textToShow, Vector3 popupPosition)
    {
        continuous = true;
        _textToShow = textToShow;
        _popupPosition = popupPosition;
    }

    public static void StopFloatingText()
    {
        continuous = false;
        // Clearing the timer makes the next continuous run wait a full second before its first
        // label.
        timer = 0;
        _textToShow = string.Empty;
    }

    public static void CreateFloatingText(string textToShow, Vector3? popupPosition = null, float timeOnScreen = 1, int? translation = null, float scaleFactor = 3f, Vector2? rectTransformSize = null, Color? fontColor = null, Color? outlineColor = null, int fontSize = 40, TextAlignmentOptions alignment = TextAlignmentOptions.Center, TMP_FontAsset fontToUse = null, GameObject parent = null, bool isCJK = false, float delay = 0f)
    {
        // TextMeshProUGUI brings a RectTransform, which the following lines size and position.
        GameObject newObj = new GameObject("tempTextGC", typeof (CanvasRenderer), typeof (TextMeshProUGUI));
        newObj.transform.SetParent(FLOATING_TEXT_TRANSFORM);
        // Reparenting keeps world scale by default, so local scale is reset to 1 to give the tween
        // a known starting size.
        newObj.transform.localScale = Vector3.one;
        newObj.GetComponent<RectTransform>().sizeDelta = rectTransformSize.HasValue ? rectTransformSize.Value : DEFAULT_RECT_SIZE;

        newObj.transform.position = popupPosition.HasValue ? popupPosition.Value : DEFAULT_POSITION;

        var objText = newObj.GetComponent<TextMeshProUGUI>();
        // Fallback order: the argument, then the CJK or Latin static default, then the Resources
        // asset.
        objText.font = fontToUse ?? (isCJK ? DEFAULT_CJK_FONT : DEFAULT_FONT) ?? Resources.Load<TMP_FontAsset>(DEFAULT_FONT_NAME);
        // The material always comes from the static defaults, whatever fontToUse is.
        objText.fontMaterial = isCJK ? DEFAULT_CJK_MATERIAL : DEFAULT_MATERIAL;
        objText.text = string.IsNullOrEmpty(textToShow) ? "ERROR" : textToShow;
        objText.color = fontColor.HasValue ? fontColor.Value : DEFAULT_COLOR;
        // Without an outline argument, the outline uses the default text colour.
        objText.outlineColor = outlineColor.HasValue ? outlineColor.Value : DEFAULT_COLOR;
        objText.fontSize = fontSize;
        objText.fontSizeMax = 250f;
        objText.fontSizeMin = 14f;

        if (objText.font == null)
        {
            Debug.LogError("ERROR: Could not load font '" + DEFAULT_FONT_NAME + "' from resources for floating text: " + textToShow);
        }
        objText.alignment = alignment;
        objText.raycastTarget = false;
        objText.fontStyle = FontStyles.Normal;

        // After a tenth of timeOnScreen, the text is reapplied unless the game has ended.
        LeanTween.delayedCall(timeOnScreen / 10f, () =>
        {
            if (Pools.sharedInstance.game != null && Pools.sharedInstance.game.gameStatus.value != GameStatus.GAME_OVER)
            {
                objText.text = string.IsNullOrEmpty(textToShow) ? "ERROR" : textToShow;
            }
        });

        // Grows from scale 1 to scaleFactor over timeOnScreen; the default 3 triples the size.
        LeanTween.scale(newObj, scaleFactor * Vector3.one, timeOnScreen).setDelay(delay);
        // The rise is cast to int. For example, local y 200 with translation 8 eases to 208.
        LeanTween.moveLocalY(newObj, newObj.transform.localPosition.y + (int)(translation.HasValue ? translation.Value : DEFAULT_TRANSLATION), timeOnScreen).setEase(LeanTweenType.easeOutCubic).setDelay(delay).setOnUpdate((float _ratio) =>
        {
            // Once the game status becomes GAME_OVER, the label is destroyed in the middle of its
            // tween.
            if (Pools.sharedInstance.game != null && Pools.sharedInstance.game.gameStatus.value == GameStatus.GAME_OVER)
            {
                Destroy(newObj);
            }
        }).setOnComplete(() =>
        {
            // Unity's null check skips labels the update callback has already destroyed.
            if (newObj != null)
                Destroy(newObj);
        });
    }
}
