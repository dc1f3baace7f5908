/*
 * Draws a start-to-end line with an end marker, scrolling its texture while toggled on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy {
	public class AttackLineController : MonoBehaviour {
		public GameObject lineEnd;
		public LineRenderer line;

		bool isActive;

		void Update() {
			if(isActive) {
				line.material.mainTextureOffset = new Vector2(line.material.mainTextureOffset.x + 
					Time.deltaTime * -2.5f, 0);
			}
		}

		public void Toggle(bool value) {
			this.gameObject.SetActive(value);
			isActive = value;
		}

		public void Draw(Vector3 start, Vector3 end, Vector3 endDiff) {
			line.SetPosition(0, start);
			line.SetPosition(1, end - endDiff);

			lineEnd.transform.position = end;
			// Tiles 2.5 times per unit of drawn length, so a 4-unit line repeats the texture 10
			// times.
			line.material.mainTextureScale = new Vector2(2.5f * (start - end + endDiff).magnitude, 1);
		}
	}
}
