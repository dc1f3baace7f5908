/*
 * Reacts when an enemy's colliders meet units, hero units or Hotshot projectiles. Each handled
 * contact calls GameManager.UseLife with the other party's creation index and usually spawns a
 * pooled hit particle; Hotshot projectiles also deal half the Hotshot hero's Damage to the enemy
 * and record it. UnitAttackAnimation scales the particle by enemy strength, tints it by unit power
 * level and returns it to the pool after the particle's duration.
 */
using UnityEngine;
using Entitas;
using BrataRen.Bounzy;

public class EnemyCollisionController: MonoBehaviour {
	private void OnCollisionEnter2D(Collision2D collision) {
		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			var spell = collision.gameObject.GetComponentInParent<EntityLink>();
			var enemy = GetComponentInParent<EntityLink>();
			if(spell != null && enemy != null) {
				// Without a contact point there is no place for the particle, so the hit is
				// skipped entirely, life included.
				if(collision.contacts.Length == 0) {
					return;
				}
				UnitAttackAnimation(enemy.entity, spell.entity, collision.contacts[0].point);
				GameManager.Instance.UseLife(spell.entity.creationIndex);
			}
		} else if(collision.gameObject.layer == LayerMask.NameToLayer("HeroUnit")) {
			var hero = collision.gameObject.GetComponentInParent<EntityLink>();
			if(hero != null) {
				GameManager.Instance.UseLife(hero.entity.creationIndex);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider) {
		if(collider.gameObject.layer == LayerMask.NameToLayer("HeroUnit")) {
			var hero = collider.gameObject.GetComponentInParent<EntityLink>();
			var enemyEntity = GetComponentInParent<EntityLink>();
			if(hero != null && enemyEntity != null) {
				UnitAttackAnimation(enemyEntity.entity, hero.entity, transform.position);
			}
			if(hero != null && hero.entity != null) {
				GameManager.Instance.UseLife(hero.entity.creationIndex);
			}
		}

		if(collider.gameObject.layer == LayerMask.NameToLayer("HotshotUnit")) {
			var hotshot = collider.gameObject.GetComponentInParent<EntityLink>();
			var enemy = GetComponentInParent<EntityLink>();
			var heroUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.Hotshot);

			if(hotshot != null && enemy != null) {
				// The damage comes from the Hotshot hero data, not from the projectile entity.
				enemy.entity.health.ApplyDamage(new Damage(heroUnit.Damage / 2, 1));
				StageUtils.GiveDamageWithHeroUnit("hotshot_projectile", 0, heroUnit.Damage / 2);
				UnitAttackAnimation(enemy.entity, hotshot.entity, transform.position);
				GameServices.GetAudioService().PlayEffect("hotshot_hit", volume: 1.0f);
			}

			if(hotshot != null && hotshot.entity != null) {
				GameManager.Instance.UseLife(hotshot.entity.creationIndex);
			}
		}
	}

	private void UnitAttackAnimation(Entity entity, Entity spellEntity, Vector3 pos) {
		GameObject anim = ObjectPool.GetInstance().GetObject("unit_attack_particle");

		if(anim == null || entity == null || spellEntity == null) {
			return;
		}

		// Scale by enemy type: "superstrong" 2.4, "strong" 1.8, any other 1.2.
		if(entity.enemy.data.type.Equals("superstrong")) {
			anim.transform.localScale = Vector3.one * 2.4f;
		} else if(entity.enemy.data.type.Equals("strong")) {
			anim.transform.localScale = Vector3.one * 1.8f;
		} else {
			anim.transform.localScale = Vector3.one * 1.2f;
		}

		ParticleSystem ps = anim.GetComponent<ParticleSystem>();
		float duration = ps.main.duration;
		ParticleSystem.ColorOverLifetimeModule pm = ps.colorOverLifetime;

		// Only spells with a unit component recolour the particle; others keep the prefab's
		// colours.
		if(spellEntity.hasUnit) {
			pm.color = BrataRen.Bounzy.UnitVisualFactory.Instance.GetUnitColor(spellEntity.unit.data.powerLevel);
		}

		anim.transform.position = pos;
		anim.SetActive(true);
		// Returned after one full particle duration so the effect finishes before reuse.
		Util.DelayedCall(duration, () => {
			ObjectPool.GetInstance().ReturnObject(anim);
		});
	}
}
