/*
 * Extends ScrollRect so that a horizontal drag always settles on a whole page. OnBeginDrag records
 * the starting normalized position. OnEndDrag picks the target page from the content offset and
 * the drag direction, sets a velocity toward it and starts SnapToPosition. Each frame,
 * SnapToPosition checks whether the target has been reached or passed, or whether the velocity has
 * died down; when one of these holds, it pins the position, updates the IndicatorPanel dots and
 * raises OnScrollPage. PageWidth must be set and Init called first. With one page or fewer,
 * snapping is skipped.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PagedScrollRect : ScrollRect 
{
    /// <summary>
    /// Raised with the settled page index once a snap finishes.
    /// </summary>
    public event Action<int> OnScrollPage;

    private float pageWidth;
    public float PageWidth 
    {
        get { return pageWidth; }
        set { pageWidth = value; }
    }

    public IndicatorPanel indicatorPanel = null;

	private RectTransform rectTransform;
	private RectTransform contentRectTransform;

    private float startingNormalizedPosition = 0f;
    private bool isDragging = false;
    private int pageIndex = 0;
    private int pageCount = 0;

	protected override void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		contentRectTransform = content.GetComponent<RectTransform>();
		// Replaces any inspector-assigned panel with the one found among the children, which may
		// be null.
		indicatorPanel = GetComponentInChildren<IndicatorPanel> ();
	}

    public void Init(int pageCount)
    {
        this.pageCount = pageCount;
        if(indicatorPanel != null)
        {
            indicatorPanel.Init(pageCount);
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if(pageCount <= 1)
        {
            return;
        }
        isDragging = true;
        startingNormalizedPosition = horizontalNormalizedPosition;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        if(pageCount <= 1)
        {
            return;
        }

        
        isDragging = false;

        // pageIndex of current pageWidth
        float position = Mathf.Abs(contentRectTransform.anchoredPosition.x);
        // The content moves left as pages advance, so Abs gives the scrolled distance. For
        // example, x = -850 with PageWidth 400 gives 2.125, which floors to page 2.
        int pageIndexWithFractional = Mathf.FloorToInt(position / PageWidth);

        // Positive means the view moved toward later pages. The threshold is measured on the whole
        // normalized range, not on one page: with 4 pages, 0.05 equals 0.15 of a page.
        float diff = horizontalNormalizedPosition - startingNormalizedPosition;
        float threshold = 0.05f; // To move to the next pageWidth, the delta position > 5% of the width
        float flickingSpeed = 9000f; // Flicking speed of scrollRect


        // Scroll back
        if(Mathf.Abs(diff) < threshold) 
        {
            // A too-short drag returns to the page where the drag started.
            pageIndex = Mathf.RoundToInt(startingNormalizedPosition * (pageCount - 1));
        }
        else if(diff < 0)
        {
            // A leftward drag lands on the floored page. Dragging left from page 2 to
            // 1.7 pages floors to page 1, so the view moves back one page.
            pageIndex = pageIndexWithFractional;
        }
        // Scroll to the right pageWidth
        else if(pageIndexWithFractional + 1 < pageCount) 
        {
            // For example, dragging right from page 1 (offset 400) to offset 480 floors to 1, so
            // the target becomes page 2.
            pageIndex = pageIndexWithFractional + 1;
        } 
        // Max pageWidth
        else 
        {
            // The last page is already the floored page, so a rightward drag there stays put.
            pageIndex = pageIndexWithFractional;
        }

        // pageCount is at least 2 here because of the early return, so there is no division by
        // zero. With 4 pages and pageIndex 2, this gives 2/3, about 0.667.
        float normalizedPosition = 1f / (pageCount - 1) * pageIndex;
        float normalizedDistance = normalizedPosition - horizontalNormalizedPosition;

        // A negative x velocity pushes the content left, toward higher normalized positions. Speed
        // scales with the remaining distance: 0.25 gives 9000, and 0.1 gives -3600.
        velocity = new Vector2(flickingSpeed * (normalizedDistance / 0.25f) * -1, 0.0f);
        StartCoroutine(SnapToPosition(normalizedPosition));
    }   

    private System.Collections.IEnumerator SnapToPosition(float endNormalizedPosition)
    {
        float initialNormalizedPosition = horizontalNormalizedPosition;

        // The direction is fixed once, so that overshooting the target can be detected as the
        // position keeps moving.
        bool isScrollingLeft = (endNormalizedPosition - initialNormalizedPosition > 0.0f) ? false : true;

        while (!isDragging)
        {
            float diff = Mathf.Abs(horizontalNormalizedPosition - endNormalizedPosition);
            // Stops when the position is within 0.001 of the target or has passed it in the
            // direction of travel.
            if (diff < 0.001f || (isScrollingLeft == true && horizontalNormalizedPosition < endNormalizedPosition) ||
                (isScrollingLeft == false && horizontalNormalizedPosition > endNormalizedPosition))
            {
                velocity = Vector2.zero;
                horizontalNormalizedPosition = endNormalizedPosition;

                SetIndicatorActive(pageIndex);

                if(OnScrollPage != null)
                {
                    OnScrollPage(pageIndex);
                }

                break;
            }
            else if((velocity.x > 0.0f && velocity.x < 4f) || 
                (velocity.x < 0.0f && velocity.x > -4f))
            {
                // Inertia decayed below 4 units before reaching the target, so the position jumps
                // to the target instead.
                velocity = Vector2.zero;
                horizontalNormalizedPosition = endNormalizedPosition;

                SetIndicatorActive(pageIndex);
                if (OnScrollPage != null)
                {
                    OnScrollPage(pageIndex);
                }

                break;
            }

            // Waits one frame. A new drag sets isDragging and ends the loop without snapping.
            yield return null;
        }
    }

    void SetIndicatorActive(int page)
    {
        // The panel may be absent, so dots are only updated when one was found.
        if(indicatorPanel != null)
        {
            indicatorPanel.SetIndicatorActive(page);
        }
    }
}
