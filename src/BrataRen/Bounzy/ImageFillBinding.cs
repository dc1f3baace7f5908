using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Used with a progress bar image to set the fill amount.
	/// </summary>
	public class ImageFillBinding : ComponentBinding<Image, float>
	{
		protected override void OnValueChanged(float newValue)
		{
			component.fillAmount = newValue;
		}
	}
}
