/*
 * Fires the Animator trigger whose name is the new string value.
 */
using UnityEngine;

public class AnimatorTriggerBinding : ComponentBinding<Animator, string>
{
    protected override void OnValueChanged( string value )
    {
        component.SetTrigger( value );
    }
}
