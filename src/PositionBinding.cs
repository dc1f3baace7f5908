/*
 * Sets the bound RectTransform's local x to each new float value, keeping its y and z.
 */
using UnityEngine;

public class PositionBinding : ComponentBinding<RectTransform, float>
{
	protected override void OnValueChanged (float value)
	{
		component.localPosition = new Vector3(value, component.localPosition.y, component.localPosition.z);
	}
}
