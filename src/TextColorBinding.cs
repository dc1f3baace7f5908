using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text color binder that allows for setting the rgba color of a Text component.
/// </summary>
public class TextColorBinding : ComponentBinding<Text, Color>
{
    protected override void OnValueChanged(Color value)
    {
        component.color = value;
    }
}
