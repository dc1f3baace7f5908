/*
 * Cancels the bound AnimatedText when the value becomes true. A false value does nothing.
 */
using UnityEngine;

public class CancelAnimatedTextBinding : ComponentBinding<AnimatedText, bool>
{
    protected override void OnValueChanged( bool value )
    {
        if ( value ) {
            component.Cancel();
        }            
    }
}
