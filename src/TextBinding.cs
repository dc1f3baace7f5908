/*
 * Writes a bound string into a UI Text component whenever the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBinding : ComponentBinding<Text, string>
{
  protected override void OnValueChanged(string value)
  {
    this.component.text = value;
  }
}
