/*
 * Shows a bound sprite on a SpriteRenderer, loading the value from Resources by the path it is
 * given.
 */
using UnityEngine;

public class SpriteBinding : ComponentBinding<SpriteRenderer, Sprite>
{
  protected override Sprite LoadResource(string path)
  {
    return Resources.Load<Sprite>(path);
  }

  protected override void OnValueChanged(Sprite value)
  {
    this.component.sprite = value;
  }
}
