/*
 * Controls a juggernaut unit's 2D trigger. On enable it seeds the linked entity's remaining-damage
 * component from its damage and subscribes to the game pool's group for that component. Whenever
 * that group raises OnEntityAdded and the pool's remaining-damage value is zero or below, the unit
 * is flagged dead and a pooled destruction effect is returned after one second. Trigger contacts
 * mark each enemy as touched once and raise hit, sound and combo events. Tagged walls reflect
 * velocity, and near-horizontal motion is nudged toward vertical. OnDisable and OnDestroy remove
 * the component and unsubscribe.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using BrataRen.Bounzy;

public class JuggernautCollisionController : MonoBehaviour 
{
    private Rigidbody2D            rigidbody;
    private EntityLink             unitLink;

    /// <summary>
    /// Pooled effects tracked so ReturnParticles can give them all back.
    /// </summary>
    private List<GameObject>       particles;

    private void Awake() 
    {
        rigidbody          = GetComponent<Rigidbody2D>();
        unitLink           = GetComponentInParent<EntityLink>();
        particles          = new List<GameObject>();
    }

    // Binding
    private void OnEnable() {
        // Set remaining damage
        if (unitLink != null && unitLink.entity != null) {
            // Replace adds or overwrites, so the value restarts at full damage on every enable.
            unitLink.entity.ReplaceJuggernautRemainingDamage(unitLink.entity.damage.value);
        }

        // Dynamically bind : Take care
        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            // Added on each enable and removed in OnDisable; the pairing keeps the handler from
            // being attached twice.
            Pools.sharedInstance.game.GetGroup(GameMatcher.JuggernautRemainingDamage)
                .OnEntityAdded += OnRemainingDamageChanged;
        }

    }
    private void OnRemainingDamageChanged (Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component) {
        // Dead
        if (Pools.sharedInstance.game.juggernautRemainingDamage.value <= 0) {
            unitLink.entity.IsDead(true);

            GameObject particle = ObjectPool.GetInstance().GetObject("JuggernautDestroy") as GameObject;
            particle.transform.position = this.gameObject.transform.position;
            particles.Add(particle);
            particle.SetActive(true);
            // After 1 s all tracked effects go back, including any added since.
            LeanTween.delayedCall(1.0f, ReturnParticles);
        }
    }

    private void OnDisable() {
        if (unitLink != null && unitLink.entity != null) {
            unitLink.entity.RemoveJuggernautRemainingDamage();
        }

        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            Pools.sharedInstance.game.GetGroup(GameMatcher.JuggernautRemainingDamage)
                .OnEntityAdded -= OnRemainingDamageChanged;
        }
    }

    private void OnDestroy() {
        // OnDisable runs before OnDestroy and normally removes the component already, hence the
        // has-check.
        if (unitLink != null && unitLink.entity != null && unitLink.entity.hasJuggernautRemainingDamage) {
            unitLink.entity.RemoveJuggernautRemainingDamage();
        }
        if (Pools.sharedInstance != null && Pools.sharedInstance.game != null) {
            Pools.sharedInstance.game.GetGroup(GameMatcher.JuggernautRemainingDamage)
                .OnEntityAdded -= OnRemainingDamageChanged;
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
                bool alreadyTouched = false, isGhost = false;

                if (otherLink.entity.hasGhost && otherLink.entity.ghost.isActive)
                    isGhost = true;

                // isJuggernautTouched limits each enemy to one counted hit.
                if (otherLink.entity.isJuggernautTouched)
                    alreadyTouched = true;
                
                // A hero with bring-down-balls skips enemy hits, like an active ghost.
                if (unitLink.entity.hasBringDownBalls)
                    isGhost = true;

                if (!isGhost && !alreadyTouched) {
                    otherLink.entity.IsJuggernautTouched(true);
                    // Hit event
                    GameEvents.RaiseHitEnemyEvent();
                    GameServices.GetAudioService().PlayEffect("juggernaut_hit");
                    yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
                }
            }
        }


        // wall hit
        if (collider.gameObject.CompareTag("LeftWall") || collider.gameObject.CompareTag("RightWall")) {
            // Side walls reflect x only above y −8.4; below that the unit keeps its velocity.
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
                // Within MIN_BOUNCE_ANGLE of horizontal, |vx| becomes sqrt(max(0, vx² − 2|vy| −
                // 1)) and |vy| grows by 1. For example, (5, 0.5) becomes (4.80, 1.5).
                // Mathf.Sign(0) is 1, so a vy of 0 becomes 1.
                float newVelocityX = Mathf.Sqrt ( Mathf.Max ( 0f, Mathf.Pow( rigidbody.velocity.x, 2) - 2 * Mathf.Abs ( rigidbody.velocity.y ) - 1 ) );

                rigidbody.velocity = new Vector2 (newVelocityX * Mathf.Sign(rigidbody.velocity.x) , rigidbody.velocity.y + Mathf.Sign(rigidbody.velocity.y) * 1);
            }
        }
    }
    private void ReturnParticles() {
        // Returns every tracked effect, then empties the list for the next use.
        foreach (GameObject p in particles) {
            ObjectPool.GetInstance().ReturnObject(p);
        }
        particles.Clear();
    }
}
