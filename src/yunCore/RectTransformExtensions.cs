/*
 * Tells whether a RectTransform's vertical span overlaps the visible area of a ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace yunCore
{
    public static class RectTransformExtensions
    {
        public static bool IsInsideVerticalArea(this RectTransform rt, ScrollRect scroll)
        {
            RectTransform viewport = scroll.GetComponent<RectTransform>();
            float y = viewport.InverseTransformPoint(rt.position).y;
            float bottom = y + rt.rect.y;
            float top = bottom + rt.rect.height;
            return top >= viewport.rect.y && bottom <= viewport.rect.y + viewport.rect.height;
        }
    }
}
