using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Allows for use of a boolean value to control the interactable state of a button.
	/// Ensure that only one binding is attached to a button and that the Interactable property in the inspector is unchecked.
	/// </summary>
	public class InteractableBinding : ComponentBinding<Button, bool>
	{
		/// <summary>
		/// If checked, we will invert the logic. If set to true, this means that when the bound value is TRUE, we will set the Button as NOT INTERACTABLE.
		/// </summary>
		public bool invertValue = false;

		protected override void OnValueChanged(bool newValue)
		{
			component.interactable = newValue ^ invertValue; //Uses exclusive or operator to handle inverted logic
		}
	}
}
