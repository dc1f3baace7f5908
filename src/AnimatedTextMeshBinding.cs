/*
 * Passes each new int value to the bound AnimatedTextMesh through its SetInt call.
 */
using UnityEngine;

public class AnimatedTextMeshBinding : ComponentBinding<AnimatedTextMesh, int>
{
    protected override void OnValueChanged( int value )
    {
        component.SetInt( value );
    }
}
