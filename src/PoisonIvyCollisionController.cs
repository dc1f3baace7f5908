/*
 * Handles a poison ivy unit's physical collisions with enemies. A shield enemy blocks the hit only
 * when ContactHelper reports the first contact on the Down side of its bounds. An active ghost
 * always blocks the hit. Otherwise, if the unit's hero type is PoisonIvy, the enemy gets a poison
 * component once, with a smoke effect attached to it, and takes direct damage on every hit. Wall
 * contacts play a sound, and near-horizontal velocity is nudged toward vertical.
 */
using UnityEngine;
using BrataRen.Bounzy;

public class PoisonIvyCollisionController : MonoBehaviour 
{
    private Rigidbody2D rb;

    private void Awake() 
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Hit
    private void OnCollisionEnter2D(Collision2D collision) 
    {

        // Enemy hit
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer ("EnemySoft")) {
            // The unit's link comes from its parents; the enemy's link is read from the collided
            // object itself.
            EntityLink link = gameObject.GetComponentInParent<EntityLink>();
            EntityLink otherLink = collision.gameObject.GetComponent<EntityLink>();

            // Check the link
            if (link != null && otherLink != null && otherLink.entity.hasHealth && link.entity.hasDamage) {
                // Shield enemy
                bool isShield = otherLink.entity.isShield;

                if (isShield) {
                    // With no contact points isShield stays true, so the hit is blocked.
                    if (collision.contacts.Length > 0) {
                        // Check direction;
                        ContactDirection direction = ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
                        isShield = FlagsHelper.IsSet(direction, ContactDirection.Down);
                    }
                }

                // Ghost opened bubble
                bool isGhost = false;
                if (otherLink.entity.hasGhost && otherLink.entity.ghost.isActive)
                    isGhost = true;


                if (!isShield && !isGhost) {
                    if (link.entity.heroUnit.data.heroType == HeroType.PoisonIvy) {

                        // The poison component is added only once per enemy, seeded with the hero
                        // data's damage.
                        if (!otherLink.entity.hasPoisonHero) {
                            otherLink.entity.AddPoisonHero(link.entity.heroUnit.data.Damage);
                            GameObject particle = ObjectPool.GetInstance().GetObject("PoisonivySmoke") as GameObject;

                            ((GameObject)collision.collider.gameObject).GetComponent<EnemyViewController>().AddParticleToList(particle);

                            // Superstrong enemies get a 2.8 scale; others 1.4.
                            if (otherLink.entity.enemy.data.type.Equals("superstrong")) {
                                particle.transform.localScale = Vector3.one * 2.8f;
                            } else {
                                particle.transform.localScale = Vector3.one * 1.4f;
                            }

                            particle.transform.position = collision.collider.gameObject.transform.position;
                            particle.transform.SetParent(((GameObject)collision.collider.gameObject).transform);

                            particle.SetActive(true);
                        }
                        // Direct damage applies on every unblocked hit, even when the enemy is
                        // already poisoned.
                        otherLink.entity.health.ApplyDamage(new Damage(link.entity.damage.value, 1));
                        
                        // Hit event
                        GameEvents.RaiseHitEnemyEvent();
                        GameServices.GetAudioService().PlayEffect("poison_ivy_hit");
                        yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
                    }
                }

            }
            
        }

        // wall hit
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer ("Wall")) {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Prevent eternal loop
        float right = Vector3.Angle ( Vector3.right, rb.velocity);
        float left = Vector3.Angle ( Vector3.left, rb.velocity);

        // velocity direction is same
        if (right <= Constants.MIN_BOUNCE_ANGLE || left <= Constants.MIN_BOUNCE_ANGLE) {
            // Within MIN_BOUNCE_ANGLE of horizontal, (5, 0.5) becomes (4.80, 1.5).
            float newVelocityX = Mathf.Sqrt ( Mathf.Max ( 0f, Mathf.Pow( rb.velocity.x, 2) - 2 * Mathf.Abs(rb.velocity.y) - 1 ) );

            rb.velocity = new Vector2 (newVelocityX * Mathf.Sign(rb.velocity.x) , rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1);
        }
    }
}
