/*
 * Copies each new bound Color value onto the bound Image's color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class ImageColorBinding : ComponentBinding<Image, Color>
	{
		protected override void OnValueChanged (Color newValue)
		{
			this.component.color = newValue;
		}
	}
}
