/*
 * Cancels the bound AnimatedTextMesh when the value becomes true. A false value leaves it running.
 */
using UnityEngine;

public class CancelAnimatedTextMeshBinding : ComponentBinding<AnimatedTextMesh, bool>
{
    protected override void OnValueChanged( bool value )
    {
        if ( value ) {
            component.Cancel();
        }            
    }
}
