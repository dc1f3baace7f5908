/*
 * On each 2D collision with an EnemySoft target, damages it unless the contact is on the Down side
 * of a shielded enemy or the enemy is an active ghost, and broadcasts a combo. It marks the enemy
 * once when the attacker's hero type is Stormcaller, plays a sound on walls, and bends velocities
 * lying within MIN_BOUNCE_ANGLE of horizontal.
 */
using UnityEngine;
using BrataRen.Bounzy;

public class StormcallerCollisionController : MonoBehaviour
{
    private Rigidbody2D rb;

    // Use this for initialization
    void Awake()
    {
        rb = this.GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
		if (collision == null || collision.contacts.Length == 0)
		{
			return;
		}
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("EnemySoft"))
		{
			EntityLink selfEntityLink = this.GetComponentInParent<EntityLink>();
            EntityLink enemyEntityLink = collision.gameObject.GetComponent<EntityLink>();
            // The direction comes from the first contact point relative to the enemy collider's
            // bounds.
            ContactDirection contactDirection = ContactDirection.Down;
            if (collision.contacts != null && collision.contacts.Length > 0)
            {
                contactDirection = collision.collider.bounds.GetContactDirection(collision.contacts[0].point);
            }
            if (selfEntityLink != null && enemyEntityLink != null)
            {
                if (enemyEntityLink.entity.hasHealth && selfEntityLink.entity.hasDamage) 
                {
                    bool isHittingSheild = contactDirection.IsSet(ContactDirection.Down) && enemyEntityLink.entity.isShield;
                    bool isGhost = enemyEntityLink.entity.hasGhost && enemyEntityLink.entity.ghost.isActive;
                    if (isHittingSheild == false && isGhost ==false)
                    {
                        enemyEntityLink.entity.health.ApplyDamage(new Damage(selfEntityLink.entity.damage.value, 1));
                        GameEvents.RaiseHitEnemyEvent();
						yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
						// The flag is set only for a Stormcaller hero, and only if the enemy does
						// not already carry it.
						if (selfEntityLink.entity.heroUnit.data.heroType == BrataRen.Bounzy.HeroType.Stormcaller && !enemyEntityLink.entity.isStormcallerHero)
                        {
                            enemyEntityLink.entity.IsStormcallerHero(true);
                        }

                    }

                }
            }
     
        }

        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Near-horizontal motion loses horizontal speed and gains 1 of vertical speed: v = (10,
        // 0.5) gives x = sqrt(100 - 1 - 1) ≈ 9.90 and y = 1.5. Max keeps the root at 0 when the
        // term goes negative, and Mathf.Sign(0) is 1, so a y of 0 becomes 1.
        float fromRight = Vector3.Angle(Vector3.right, rb.velocity);
        float fromLeft = Vector3.Angle(Vector3.left, rb.velocity);
        if (fromRight <= Constants.MIN_BOUNCE_ANGLE || fromLeft <= Constants.MIN_BOUNCE_ANGLE)
        {
            float newX = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.x, 2) - 2 * Mathf.Abs(rb.velocity.y) - 1));
            rb.velocity = new Vector2(newX * Mathf.Sign(rb.velocity.x), rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
        }
    }
}
