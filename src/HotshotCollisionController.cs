/*
 * Handles hits by a Hotshot spell. Against a soft enemy it deals the spell's damage unless a
 * shield blocks it, and for the Hotshot type it launches a pooled projectile and smoke from the
 * enemy away from the struck side. Every collision then nudges a nearly horizontal velocity toward
 * the vertical while keeping its speed.
 */
using UnityEngine;
using BrataRen.Bounzy;

public class HotshotCollisionController : MonoBehaviour {

	/// <summary>
	/// Kept between hits: if a contact matches no side flag, the previous direction is reused.
	/// </summary>
	private Vector2 direction;
	private Rigidbody2D rb;

	void Awake() {
		rb = GetComponent<Rigidbody2D>();
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("EnemySoft")) {
			EntityLink hotshotSpellID = GetComponentInParent<EntityLink>();
			EntityLink enemy = collision.gameObject.GetComponent<EntityLink>();
			bool isShield = enemy.entity.isShield;

			if(isShield && collision.contacts.Length > 0) {
				ContactDirection shieldDirection =
					ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
				// The shield holds only when the contact lies on the enemy's Down side; a hit with
				// no contact points stays blocked.
				isShield &= (shieldDirection & ContactDirection.Down) != 0;
			}

			if(!isShield) {
				HeroUnitData hotshotUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.Hotshot);
				enemy.entity.health.ApplyDamage(
					new Damage(hotshotSpellID.entity.damage.value, 1));
				StageUtils.GiveDamageWithHeroUnit(hotshotUnit.id, hotshotUnit.level,
					hotshotSpellID.entity.damage.value);
				GameEvents.RaiseHitEnemyEvent();
				yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);

				if(hotshotSpellID.entity.heroUnit.data.heroType == HeroType.Hotshot) {
					GameObject entitasSpell = ObjectPool.GetInstance()
						.GetObject("HotshotUnit");
					GameObject particle = ObjectPool.GetInstance()
						.GetObject("HotshotSmoke");

					ContactDirection contactDirection = ContactDirection.Down;
					if(collision.contacts != null && collision.contacts.Length > 0) {
						contactDirection = ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
					}

					// Checks run Down, Left, Right, Top, so a contact flagged both Down and Left
					// launches upward, away from the struck side.
					if((contactDirection & ContactDirection.Down) != 0) {
						direction = new Vector2(0, 1);
					} else if((contactDirection & ContactDirection.Left) != 0) {
						direction = new Vector2(1, 0);
					} else if((contactDirection & ContactDirection.Right) != 0) {
						direction = new Vector2(-1, 0);
					} else if((contactDirection & ContactDirection.Top) != 0) {
						direction = new Vector2(0, -1);
					}

					entitasSpell.transform.position = collision.gameObject.transform.position;
					particle.transform.position = collision.gameObject.transform.position;
					particle.transform.up = direction;

					if(enemy.entity.enemy.data.type.Equals("superstrong")) {
						// "superstrong" gives (3.6, 1.44, 3.6), any other type (1.8, 0.72, 1.8).
						particle.transform.localScale = new Vector3(3f, 1.2f, 3f) * 1.2f;
					} else {
						particle.transform.localScale = new Vector3(3f, 1.2f, 3f) * 0.6f;
					}

					entitasSpell.transform.up = direction;
					entitasSpell.transform.SetParent(gameObject.transform.parent);
					entitasSpell.GetComponent<Collider2D>()
						.isTrigger = true;
					entitasSpell.SetActive(true);
					particle.SetActive(true);
					LeanTween.delayedCall(1f, () => {
						ObjectPool.GetInstance()
							.ReturnObject(particle);
					});

					entitasSpell.GetComponent<Rigidbody2D>()
						.AddForce(500f * direction);
				}
			}
		}

		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall")) {
			GameServices.GetAudioService()
				.PlayEffect("hitwall");
		}

        float angleToRight = Vector3.Angle(Vector3.right, rb.velocity);
        float angleToLeft = Vector3.Angle(Vector3.left, rb.velocity);

        if (angleToRight <= Constants.MIN_BOUNCE_ANGLE || angleToLeft <= Constants.MIN_BOUNCE_ANGLE) {

            // Since (|y| + 1)² = y² + 2|y| + 1, lowering x² by 2|y| + 1 keeps the speed: (10, 2)
            // becomes (√95 ≈ 9.75, 3), both with squared speed 104.
            float newXSq = Mathf.Pow(rb.velocity.x, 2f) - 2 * Mathf.Abs(rb.velocity.y) - 1f;

            // If x² ≤ 2|y| + 1 the velocity is left as is.
            if (newXSq > 0f) {
                float newX = Mathf.Sqrt(newXSq);

                rb.velocity = new Vector2(newX * Mathf.Sign(rb.velocity.x), 
                    rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
            }
        }
	}
}
