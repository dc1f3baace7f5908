/*
 * Drives one bouncing unit's GameObject through its entity. Show sets the sprite, trail colour and
 * trail child from the unit's power level, and starts the unit as a hidden trigger. Each frame,
 * Update turns the unit to face its velocity. It activates the unit once it is inside the play
 * bounds, making the collider solid, showing the visual and playing a sound. It marks the entity
 * dead when its life reaches zero or when it falls below the floor while moving down. Reset
 * restores the inactive state so a pooled view can be shown again.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class UnitViewController : ViewController
	{
		/// <summary>
		/// Static, so it is shared by every unit: only the first unit to die in a run moves the
		/// indicator, until something resets the flag.
		/// </summary>
		public static bool didFirstUnitComeBack;

		public Collider2D collisionCollider;
		public GameObject visualGO;
		public SpriteRenderer baseSprite;
		public ParticleSystem trail;

		private bool isActiveInGame;
		private Transform particleTrail;


		public override void Show(bool animated) {
			base.Show(animated);
			int powerLevel = GetComponent<EntityLink>().entity.unit.data.powerLevel;
			UnitVisualData visualData = UnitVisualFactory.Instance.GetUnitVisual (powerLevel);
			baseSprite.sprite = visualData.visual;

			collisionCollider.isTrigger = true;
			visualGO.SetActive (false);
			var _trail = trail.colorOverLifetime;
			_trail.color = UnitVisualFactory.Instance.GetUnitColor (powerLevel);
			// Levels up to 30 use their own trail. Higher levels cycle through 25..29, so level 37
			// gives 25 + 2 = 27.
			var index = powerLevel <= 30 ? powerLevel : 25 + powerLevel % 5;
			this.particleTrail = this.transform.Find ("Visual/Trail_" + index);
			// A level without a matching Trail_ child simply shows no particle trail.
			if (this.particleTrail != null) {
				this.particleTrail.gameObject.SetActive (true);
			}
		}


		private void Update() {

			var entity = gameObject.GetEntityLink ().entity;

			// Dead units are skipped entirely, which also keeps setDead from running again on
			// later frames.
			if (entity.isDead) {
				return;
			}

			transform.up = rigidbody.velocity.normalized;

			// Both tests treat x beyond ±5.7 as out of bounds. They differ only in the floor, at
			// -8.8 and -10.
			var didGetOutOfSpawn = transform.position.y <= -8.8f || transform.position.x >= 5.7f || transform.position.x <= -5.7f;
			var reachedBottom = transform.position.y <= -10 || transform.position.x >= 5.7f || transform.position.x <= -5.7f;

			// The collider becomes solid as long as the unit is above -10 and inside the side
			// bounds, even before it is active.
			if (!isActiveInGame && !reachedBottom) {
				collider.isTrigger = false;
			}
				
			// Activation happens once, the first frame the unit is above -8.8 and inside the side
			// bounds.
			if (!isActiveInGame && !didGetOutOfSpawn) {
				isActiveInGame = true;
				visualGO.SetActive (true);
				// The two random factors between 0.9 and 1.1 vary each unit's sound slightly.
				GameServices.GetAudioService ().PlayEffect ("magic", Random.Range (0.9f, 1.1f), Random.Range (0.9f, 1.1f));

				bool isLastUnit = gameObject.GetEntityLink ().entity.isLastUnit;
				if (isLastUnit) {
					// The last unit to activate raises the last-unit-spawned flag and returns the
					// mage to its idle animation.
					Pools.sharedInstance.game.CreateEntity ().IsLastUnitSpawned (true);
					Pools.sharedInstance.common.CreateEntity ().AddMageAnimation ("idle");
				}
			}

			if (GameManager.Instance.GetUnitLife (entity.creationIndex) == 0) {
				setDead (entity);
			}

			if (isActiveInGame) {
				if (rigidbody.velocity.y < 0) {
					// Only active, falling units are removed at the floor of -8, so a unit still
					// rising from the spawn area is not caught.
					if (transform.position.y < -8) {
						setDead (entity);
					}
				}
			}
		}


		private void setDead(Entity e, bool showAnimation = false) {
			// The particle comes from the object pool at double scale and goes back to the pool
			// after twice its duration.
			if (showAnimation) {
				var go = ObjectPool.GetInstance ().GetObject ("destroy_unit_particle");
				go.transform.localScale = Vector3.one * 2;
				go.transform.GetChild (0).localScale = Vector3.one * 2;

				go.transform.position = e.view.controller.position;
				go.SetActive (true);
				var partTime = go.GetComponent<ParticleSystem> ().main.duration;
				Util.DelayedCall (partTime * 2, () => {
					ObjectPool.GetInstance ().ReturnObject(go);
				});
			}
			if (!didFirstUnitComeBack) {
				// Puts the indicator at the mage's default height offset, but on this unit's
				// horizontal position.
				var postiion = Constants.MAGE_DEFAULT_POSITION + Constants.INDICATOR_DIFF;
				postiion.x = transform.position.x;
				Pools.sharedInstance.game.ReplaceIndicatorPosition (postiion);
				didFirstUnitComeBack = true;
			}
			gameObject.GetEntityLink ().entity.isDead = true;
			visualGO.SetActive (false);
		}


		public override void Reset() {
			base.Reset();
			this.isActiveInGame = false;
			// Restores the trigger collider and the hidden visual, so the next Show starts from
			// the same inactive state.
			this.collider.isTrigger = true;
			visualGO.SetActive (false);
			if (this.particleTrail != null) {
				this.particleTrail.gameObject.SetActive (false);
			}
		}
	}
}
