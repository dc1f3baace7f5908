/*
 * Sets the RectTransform's anchored Y from a float value and keeps its current anchored X.
 */
using UnityEngine;

public class AnchoredPositionYBinding : ComponentBinding<RectTransform, float>
{
    protected override void OnValueChanged( float value )
    {
        component.anchoredPosition = new Vector3( component.anchoredPosition.x, value );
    }
}
