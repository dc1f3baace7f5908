/*
 * Tweens the RectTransform to each new bound position over half a second, ignoring time scale.
 */
using UnityEngine;

public class MoveToBinding : ComponentBinding<RectTransform, Vector3>
{
	protected override void OnValueChanged (Vector3 value)
	{
		LeanTween.move (component, value, 0.5f).setIgnoreTimeScale (true);
	}
}
