/*
 * Shows or hides the bound Transform's first child so that it matches a bool value.
 */
using UnityEngine;

public class ActiveTransformBinding : ComponentBinding<Transform, bool>
{
    protected override void OnValueChanged( bool value )
    {
        component.GetChild( 0 ).gameObject.SetActive( value );
    }
}
