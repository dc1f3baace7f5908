/*
 * Handles a unit's 2D collisions. On an EnemySoft hit it uses only the first contact: it applies
 * damage and an enemy-hit sound unless the contact is on a shielded enemy's Down side, which plays
 * a shield sound instead, and then broadcasts a combo. Walls play a sound, and velocities within
 * MIN_BOUNCE_ANGLE of horizontal or of straight up are bent away from that axis.
 */
using UnityEngine;
using BrataRen.Bounzy;

public class UnitCollisionController : MonoBehaviour
{
    private Rigidbody2D rb;

    void Awake()
    {
        rb = this.GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("EnemySoft"))
        {
            EntityLink selfEntityLink = this.GetComponentInParent<EntityLink>();
            EntityLink enemyEntityLink = collision.gameObject.GetComponent<EntityLink>();
            // The break ends the loop after the first contact, so the combo is broadcast once per
            // collision even when either entity link is missing. With no contacts, nothing
            // happens.
            foreach (ContactPoint2D hit in collision.contacts)
            {
                ContactDirection collisionDirection = collision.collider.bounds.GetContactDirection(hit.point);
                if (selfEntityLink != null && enemyEntityLink != null)
                {
                    if (enemyEntityLink.entity.hasHealth && selfEntityLink.entity.hasDamage)
                    {
                        bool isHittingSheild = collisionDirection.IsSet(ContactDirection.Down) && enemyEntityLink.entity.isShield;
                        if (isHittingSheild == false)
                        {
                            enemyEntityLink.entity.health.ApplyDamage(new Damage(selfEntityLink.entity.damage.value));
							GameEvents.RaiseHitEnemyEvent();
                            GameServices.GetAudioService().PlayEffect("enemyhit");
                        }
                        else
                        {
                            GameServices.GetAudioService().PlayEffect("shieldhit");
                        }
                    }
                }
				yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
                break;
            }

        }

        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        float fromRight = Vector3.Angle(Vector3.right, rb.velocity);
        float fromLeft = Vector3.Angle(Vector3.left, rb.velocity);
        float fromUp = Vector3.Angle(Vector3.up, rb.velocity);
        // The horizontal case takes priority. The vertical case tests only upward motion with a
        // strict comparison, so a straight-down bounce is left alone. v = (0.3, 10) gives y =
        // sqrt(100 - 0.6 - 1) ≈ 9.92 and x = 1.3.
        if (fromRight <= Constants.MIN_BOUNCE_ANGLE || fromLeft <= Constants.MIN_BOUNCE_ANGLE)
        {
            float newX = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.x, 2) - 2 * Mathf.Abs(rb.velocity.y) - 1));
            rb.velocity = new Vector2(newX * Mathf.Sign(rb.velocity.x), rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
        } 
        else if (fromUp < Constants.MIN_BOUNCE_ANGLE)
        {
            float newY = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.y, 2) - 2 * Mathf.Abs(rb.velocity.x) - 1));
            rb.velocity = new Vector2(rb.velocity.x + Mathf.Sign(rb.velocity.x) * 1f, newY * Mathf.Sign(rb.velocity.y));
        }
    }
}
