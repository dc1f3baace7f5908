/*
 * Shows a bound Sprite on an Image. "@path" values are loaded with Resources.Load<Sprite>.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageBinding : ComponentBinding<Image, Sprite>
{
	protected override Sprite LoadResource (string path)
	{
		Debug.LogWarning( "Attempting to load sprite from path: " + path);
		return Resources.Load<Sprite>(path);
	}

    protected override void OnValueChanged(Sprite value)
    {
        this.component.sprite = value;
    }
}
