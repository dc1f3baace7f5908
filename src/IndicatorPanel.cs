/*
 * Builds a row of page-dot images from a prefab loaded from Resources and colours exactly one of
 * them as active. Init must run before SetIndicatorActive or OnDisable, because only Init
 * allocates indicatorImages. OnDisable destroys every dot, so a panel that is enabled again needs
 * another Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndicatorPanel : MonoBehaviour
{
    [SerializeField] Sprite indicatorSprite = default;

    [SerializeField] Color activeColor = default;
    [SerializeField] Color deactiveColor = default;

    private int indicatorCount = 0;
    private Image[] indicatorImages;

    private GameObject indicator;
    void Start () 
    {
        indicator = Resources.Load<GameObject>("Prefab/Indicator");
    }

    void OnDisable()
    {
        for (int i = 0; i < indicatorImages.Length; i++) 
        {
            Destroy (indicatorImages [i].gameObject);
        }
    }

    public void Init(int count)
    {
        indicatorCount = count;
        indicatorImages = new Image[indicatorCount];

        // Init can be called before Start has run, so the prefab is loaded here when Start has not
        // loaded it yet.
        if (indicator == null) 
        {
            indicator = Resources.Load<GameObject> ("Prefab/Indicator");
        }

        for (int i = 0; i < indicatorCount; i++) 
        {
			GameObject obj = Instantiate(indicator, transform, false);

            Image objImage = obj.GetComponent<Image> ();
            indicatorImages[i] = objImage;
            objImage.sprite = indicatorSprite;
        }

        // The first dot starts out active.
        SetIndicatorActive (0);
    }

    /// <summary>
    /// An index outside 0..count-1 leaves every dot in the inactive colour.
    /// </summary>
    public void SetIndicatorActive(int index)
    {
        for (int i = 0; i < indicatorImages.Length; i++) 
        {
            if (i == index) 
            {
                indicatorImages [i].color = activeColor;
                continue;
            }

            indicatorImages [i].color = deactiveColor;
        }
    }
}
