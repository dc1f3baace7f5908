/*
 * Returns the projectile to the pool once it leaves x in [-9, 9] and y in [-10, 18].
 */
using UnityEngine;

namespace BrataRen.Bounzy {
	public class HotshotUnitViewController : ViewController {

		void Update() {
			bool isActiveInGame = transform.position.y >= -10
				&& transform.position.y <= 18 && transform.position.x <= 9 && transform.position.x >= -9;

			if(!isActiveInGame) {
				ObjectPool.GetInstance()
					.ReturnObject(gameObject);
			}
		}
	}
}
