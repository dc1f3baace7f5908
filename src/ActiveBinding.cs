/*
 * Shows or hides the bound RectTransform's first child so that it matches a bool value.
 */
using UnityEngine;

public class ActiveBinding : ComponentBinding<RectTransform, bool>
{
    protected override void OnValueChanged( bool value )
    {
        component.GetChild(0).gameObject.SetActive( value );
    }
}
