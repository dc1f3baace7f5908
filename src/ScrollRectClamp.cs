/*
 * Switches the scroll rect to Clamped in the flagged half (normalised y below 0.5 is the bottom
 * half) and back to Elastic elsewhere, on every scroll change; scrollRect is read in Awake, so it
 * must be set before then.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectClamp : MonoBehaviour
{

	public ScrollRect scrollRect;

	public bool clampBottom;
	public bool clampTop;

	void Awake ()
	{
	 	scrollRect.onValueChanged.AddListener(OnScrollPosChanged);
	}

	void OnScrollPosChanged (Vector2 scroll)
	{
		if (clampBottom && scroll.y < 0.5f)
		{
			scrollRect.movementType = ScrollRect.MovementType.Clamped;
		}
		else if (clampTop && scroll.y > 0.5f)
		{
			scrollRect.movementType = ScrollRect.MovementType.Clamped;
		}
		else
		{
			scrollRect.movementType = ScrollRect.MovementType.Elastic;
		}
	}

}
