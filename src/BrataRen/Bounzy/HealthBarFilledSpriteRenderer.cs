/*
 * Shows a bar's fill as horizontal scale: Awake applies the default X and Y, and Fill sets X to
 * the amount while keeping the default Y. Both do nothing while the object is inactive.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class HealthBarFilledSpriteRenderer : MonoBehaviour {
		public float defaultX;
		public float defaultY;

		private void Awake () {
			if (!gameObject.activeSelf) return;
			transform.localScale = new Vector3(this.defaultX, this.defaultY, 1f);
		}

		public void Fill (float amount) {
			if (!gameObject.activeSelf) return;
			transform.localScale = new Vector3(amount, this.defaultY, 1f);
		}



	}
}
