/*
 * Controls a ninja unit's 2D trigger. On enable it gives the linked entity a ninja-hero component
 * with the value 5 and subscribes to the pool's group for that component. Whenever the group
 * raises OnEntityAdded and the pool's ninja hit count is exactly zero, the unit is flagged dead.
 * Enemy contacts add a ninja-damage component once per enemy, with a pooled hit effect, and raise
 * hit, sound and combo events on every linked contact. Side and top walls reflect velocity, and
 * near-horizontal motion is nudged toward vertical.
 */
using UnityEngine;
using Entitas;
using BrataRen.Bounzy;

public class NinjaCollisionController : MonoBehaviour 
{
    private Rigidbody2D            rigidbody;
    private EntityLink             unitLink;

    private void Awake() 
    {
        rigidbody          = GetComponent<Rigidbody2D>();
        unitLink           = GetComponentInParent<EntityLink>();
    }

    // Binding
    private void OnEnable() {
        // Set remaining damage
        if (unitLink != null && unitLink.entity != null) {
            // Replace resets the value on every enable, whether or not the component already
            // exists.
            unitLink.entity.ReplaceNinjaHero(5);
        }

        // Dynamically bind : Take care
        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            // Removed in OnDisable; the pairing keeps the handler from being attached twice.
            Pools.sharedInstance.game.GetGroup(GameMatcher.NinjaHero)
                .OnEntityAdded += OnHitCountChanged;
        }

    }

    private void OnHitCountChanged (Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component) {
        // Dead
        if (Pools.sharedInstance.game.ninjaHero.hitCount == 0) {
            unitLink.entity.IsDead(true);
        }
    }

    private void OnDisable() {
        if (unitLink != null && unitLink.entity != null) {
            unitLink.entity.RemoveNinjaHero();
        }

        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            Pools.sharedInstance.game.GetGroup(GameMatcher.NinjaHero)
                .OnEntityAdded -= OnHitCountChanged;
        }
    }

    private void OnDestroy() {
        // OnDisable normally removes the component first, hence the has-check.
        if (unitLink != null && unitLink.entity != null && unitLink.entity.hasNinjaHero) {
            unitLink.entity.RemoveNinjaHero();
        }
        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            Pools.sharedInstance.game.GetGroup(GameMatcher.NinjaHero)
                .OnEntityAdded -= OnHitCountChanged;
        }
    }

    private void OnTriggerEnter2D(Collider2D collider) 
    {
        // Enemy hit
        if (collider.gameObject.layer == LayerMask.NameToLayer ("EnemySoft")) {
            EntityLink otherLink = collider.gameObject.GetComponentInParent<EntityLink>();

            // Check the link
            if (unitLink != null && otherLink != null && otherLink.entity.hasHealth && unitLink.entity.hasDamage) {
                // Ghost opened bubble
                bool isGhost = false;
                if (otherLink.entity.hasGhost && otherLink.entity.ghost.isActive)
                    isGhost = true;

                // A hero with bring-down-balls skips applying damage, like an active ghost.
                if (unitLink.entity.hasBringDownBalls)
                    isGhost = true;

                // check whether already hit
                if (!isGhost && !otherLink.entity.hasNinjaDamage) {

                    otherLink.entity.AddNinjaDamage(unitLink.entity.damage.value);

                    // Particle
                    GameObject particle = ObjectPool.GetInstance().GetObject("NinjaDamage") as GameObject;

                    particle.gameObject.transform.position = collider.gameObject.transform.position;
                    // Superstrong enemies get a full-size effect; others get half size.
                    if (otherLink.entity.enemy.data.type.Equals("superstrong")) {
                        particle.transform.localScale = Vector3.one * 1.0f;
                    } else {
                        particle.transform.localScale = Vector3.one * 0.5f;
                    }
                    particle.SetActive(true);
                    // Each effect is returned by its own captured callback after 1 s.
                    LeanTween.delayedCall(1.0f, () => {
                        ObjectPool.GetInstance().ReturnObject(particle);
                    });
                }

                // Hit event
                GameEvents.RaiseHitEnemyEvent();
                GameServices.GetAudioService().PlayEffect("ninja_hit");
                yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
            }
        }


        // wall hit
        if (collider.gameObject.CompareTag("LeftWall") || collider.gameObject.CompareTag("RightWall")) {
            // Side walls reflect x only above y −8.4.
            if (gameObject.transform.position.y > -8.4f) {
                rigidbody.velocity = new Vector2 (- rigidbody.velocity.x, rigidbody.velocity.y);
            }
        }

        // wall hit
        if (collider.gameObject.CompareTag("TopWall")) {
            rigidbody.velocity = new Vector2 (rigidbody.velocity.x, - rigidbody.velocity.y);
        }

        if (collider.gameObject.layer == LayerMask.NameToLayer ("Wall")) {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Prevent eternal loop
        if (gameObject.transform.position.y > -8.4f) {
            float right = Vector3.Angle ( Vector3.right, rigidbody.velocity);
            float left = Vector3.Angle ( Vector3.left, rigidbody.velocity);

            // velocity direction is same
            if (right <= Constants.MIN_BOUNCE_ANGLE || left <= Constants.MIN_BOUNCE_ANGLE) {
                // Within MIN_BOUNCE_ANGLE of horizontal, (5, 0.5) becomes (4.80, 1.5); the speed
                // is not rescaled.
                float newVelocityX = Mathf.Sqrt ( Mathf.Max(0f, Mathf.Pow( rigidbody.velocity.x, 2) - 2 * Mathf.Abs(rigidbody.velocity.y) - 1) );

                rigidbody.velocity = new Vector2 (newVelocityX * Mathf.Sign(rigidbody.velocity.x) , rigidbody.velocity.y + Mathf.Sign(rigidbody.velocity.y) * 1);
            }
        }
    }
}
