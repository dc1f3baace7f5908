using TMPro;
using UnityEngine;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Text binder specifically for TextMeshPro UI text components (renders much smoother than string binder)
	/// </summary>
	public class TextMeshBinding : ComponentBinding<TextMeshProUGUI, string>
	{
		protected override void OnValueChanged(string newValue)
		{
			component.text = newValue;
		}
	}
}
