/*
 * Each frame steers a launched hero unit along its velocity and tracks its entry into, and exit
 * from, the play field. Show makes its collider a trigger; once the unit rises into the field,
 * heroes other than the default type and Ninja turn solid, the visual appears, the entry sound
 * plays and, for the last unit, spawn entities are created. It is marked dead when GameManager
 * reports no life left for it or when, after entering, it falls below y = -8.
 */
using UnityEngine;
using BrataRen.Bounzy;
using Lean;
using Entitas;

namespace BrataRen.Bounzy {
	public class HeroUnitViewController : ViewController {
		public GameObject visualGO;
		public SpriteRenderer baseSprite;

		bool isActiveInGame;
		HeroUnitData heroUnitData;
		/// <summary>
		/// Field bounds: the upper area is y &gt; -8.8, the lower y &gt; -10, both with -5.7 &lt; x
		/// &lt; 5.7.
		/// </summary>
		const float G_ONE_THIRD_SCREEN_UP_CUTOFF = -8.8f,
			G_ONE_THIRD_SCREEN_LEFT_CUTOFF = 5.7f,
			G_ONE_THIRD_SCREEN_RIGHT_CUTOFF = -5.7f,
			G_ONE_THIRD_SCREEN_BELOW_CUTOFF = -10f,
			G_OUT_OF_SCREEN_CUTOFF = -8f;

		public override void Show(bool animated) {
			base.Show(animated);
			heroUnitData = GetComponent<EntityLink>().entity.heroUnit.data;
			collider.isTrigger = true;
		}

		void Update() {
			Entity e = gameObject.GetEntityLink().entity;
			if(!e.isDead) {
				transform.up = rigidbody.velocity.normalized;

				bool isUnitInsideUpperArea = transform.position.y > G_ONE_THIRD_SCREEN_UP_CUTOFF
					&& transform.position.x < G_ONE_THIRD_SCREEN_LEFT_CUTOFF
					&& transform.position.x > G_ONE_THIRD_SCREEN_RIGHT_CUTOFF,
					isUnitInsideLowerArea = transform.position.y > G_ONE_THIRD_SCREEN_BELOW_CUTOFF
					&& transform.position.x < G_ONE_THIRD_SCREEN_LEFT_CUTOFF
					&& transform.position.x > G_ONE_THIRD_SCREEN_RIGHT_CUTOFF;

				// Solidifies as soon as the unit reaches the lower area, so the collider switches
				// before the unit counts as active.
				if(!isActiveInGame && isUnitInsideLowerArea
					&& heroUnitData.heroType != default(HeroType) && heroUnitData.heroType != HeroType.Ninja) {
					collider.isTrigger = false;
				}

				if(!isActiveInGame && isUnitInsideUpperArea) {
					isActiveInGame = true;
					visualGO.SetActive(true);
					PlaySFX();

					if(heroUnitData.heroType != default(HeroType) && heroUnitData.heroType != HeroType.Ninja) {
						collider.isTrigger = false;
					}

					if(e.isLastUnit) {
						Pools.sharedInstance.game.CreateEntity()
							.IsLastUnitSpawned(true);
						Pools.sharedInstance.common.CreateEntity()
							.AddMageAnimation("idle");
					}
				}

				// Life 0 ends the unit anywhere; the position test applies only after entry and
				// while moving down, so a unit rising from below y = -8 is not killed on the way
				// up.
				if(GameManager.Instance.GetUnitLife(e.creationIndex) == 0
					|| (isActiveInGame && rigidbody.velocity.y < 0
					&& transform.position.y < G_OUT_OF_SCREEN_CUTOFF)) {
					e.isDead = true;
					visualGO.SetActive(false);
				}
			}
		}

		public override void Reset() {
			base.Reset();
			isActiveInGame = false;
			collider.isTrigger = true;
			visualGO.SetActive(false);
		}

		void PlaySFX() {
			switch(heroUnitData.heroType) {
				case HeroType.Juggernaut:
					GameServices.GetAudioService()
						.PlayEffect("juggernaut_enter");
					break;
				case HeroType.Kamikaze:
					GameServices.GetAudioService()
						.PlayEffect("kamikaze_ready");
					break;
				case HeroType.Ninja:
					GameServices.GetAudioService()
						.PlayEffect("ninja_enter");
					break;
				case HeroType.PoisonIvy:
					GameServices.GetAudioService()
						.PlayEffect("poison_ivy_enter");
					break;
				case HeroType.Hotshot:
					GameServices.GetAudioService()
						.PlayEffect("hotshot_enter");
					break;
				case HeroType.Stormcaller:
					GameServices.GetAudioService()
						.PlayEffect("stormcaller_enter");
					break;
			}
		}
	}
}
