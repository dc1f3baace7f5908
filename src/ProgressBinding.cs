/*
 * Shows a bound float as an Image's fill amount, which Unity clamps to the range 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBinding : ComponentBinding<Image, float>
{
  protected override void OnValueChanged(float value)
  {
    this.component.fillAmount = value;
  }
}
