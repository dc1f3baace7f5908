/*
 * Passes each new int value to the bound AnimatedText through its SetInt call.
 */
using UnityEngine;

public class AnimatedTextBinding : ComponentBinding<AnimatedText, int>
{
    protected override void OnValueChanged( int value )
    {
        component.SetInt( value );
    }
}
