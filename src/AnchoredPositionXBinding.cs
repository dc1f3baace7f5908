/*
 * Sets the RectTransform's anchored X from a float value and keeps its current anchored Y.
 */
using UnityEngine;

public class AnchoredPositionXBinding : ComponentBinding<RectTransform, float>
{
    protected override void OnValueChanged( float value )
    {
        component.anchoredPosition = new Vector3(value, component.anchoredPosition.y);
    }
}
