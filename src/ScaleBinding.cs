using UnityEngine;

/// <summary>
/// Generic scale binding that uses a float to set the object scale.
/// For images, set scale to natural in the Pixel Perfect inspector option.
/// For this binding to work with normal images, the option to set native size must be set when the image is assigned by the manager.
/// </summary>
public class ScaleBinding : ComponentBinding<Transform, float>
{
	protected override void OnValueChanged (float value)
	{
		component.localScale = Vector3.one * value;
	}
}
