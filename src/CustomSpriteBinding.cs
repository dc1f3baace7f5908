using UnityEngine;

/// <summary>
/// A sprite loader specific to handling loading placeholder images (aka treasure chests).
/// This loader will only handle null assets by setting the color to invisible (a=0).
/// </summary>
public class CustomSpriteBinding : ComponentBinding<UnityEngine.UI.Image, Sprite>
{
    protected override Sprite LoadResource(string path)
    {
        Debug.LogWarning("Attempting to load sprite from path: " + path);
        return Resources.Load<Sprite>(path);
    }

    protected override void OnValueChanged(Sprite value)
    {
        if (value == null)
        {
            //hide if for some reason we didn't load the placeholder (missing placeholder in project)
            component.color = new Color(0, 0, 0, 0);
            return;
        }
        
        component.color = new Color(1, 1, 1, 1);
        component.sprite = value;
    }
}
