/*
 * Enables or disables the bound Image so it follows each new bound boolean value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ImageActiveBinding : ComponentBinding<Image, bool>
	{
		protected override void OnValueChanged (bool newValue)
		{
			this.component.enabled = newValue;
		}
	}
}
