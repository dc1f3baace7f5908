/*
 * Handles a kamikaze unit's physical collisions. On contact with an enemy body it damages each
 * cell that GridUtils.GetNeighbors returns for the enemy's node with radius 1, skipping cells
 * without health or with an active ghost. For each damaged cell it credits the damage to the
 * kamikaze hero's stats and spawns a smoke effect, then the unit marks itself dead. The effects
 * return to the pool after one second. Wall contacts play a sound, and near-horizontal velocity is
 * nudged toward vertical while the speed is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using BrataRen.Bounzy;

public class KamikazeCollisionController : MonoBehaviour 
{
    private Rigidbody2D            rigidbody;
    private EntityLink             unitLink;

    private List<GameObject>       particles;

    private void Awake() 
    {
        rigidbody          = GetComponent<Rigidbody2D>();
        unitLink           = GetComponentInParent<EntityLink>();
        particles          = new List<GameObject>();
    }

    // Hit
    private void OnCollisionEnter2D(Collision2D collision) 
    {
        // Enemy hit
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer ("EnemySoft")) {
            EntityLink otherLink = collision.collider.gameObject.GetComponentInParent<EntityLink>();

            // Get neighbors
            Entitas.Entity[] gridCells = GridUtils.GetNeighbors(Pools.sharedInstance.game, otherLink.entity.node.origin, 1);

            // Get hero data
            HeroUnitData heroData = HeroUnitUtils.GetHeroUnitOfType(HeroType.Kamikaze);

            // Apply damages
            foreach (Entitas.Entity cell in gridCells) {
                // Ghost opened bubble
                bool isGhost = false;
                if (cell.hasGhost && cell.ghost.isActive)
                    isGhost = true;

                if (!isGhost && cell.hasHealth) {
                    // Every qualifying cell takes the unit's full damage value, not a share.
                    cell.health.ApplyDamage(new Damage(unitLink.entity.damage.value, 1));
                    // Give total damage
                    StageUtils.GiveDamageWithHeroUnit(heroData.id, heroData.level, unitLink.entity.damage.value);
                    // Particle
                    GameObject particle = ObjectPool.GetInstance().GetObject("KamikazeSmoke") as GameObject;
                    // The effect is placed on the damaged cell's view, not on the collision point.
                    particle.gameObject.transform.position = cell.view.controller.gameObject.transform.position;
                    particle.SetActive(true);
                    particles.Add(particle);

                    // Hit event
                    GameEvents.RaiseHitEnemyEvent();
                    yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_AddCombo);
                }
            }

            // One delayed return per collision covers all effects spawned in the loop.
            LeanTween.delayedCall(1.0f, ReturnParticles);

            // Goodbye
            GameServices.GetAudioService().PlayEffect("kamikaze_hit");
            // Death is flagged after all cells are processed, so one collision damages the whole
            // neighbourhood.
            unitLink.entity.IsDead(true);
        }

        // wall hit
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer ("Wall")) {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Prevent eternal loop
        float right = Vector3.Angle ( Vector3.right, rigidbody.velocity);
        float left = Vector3.Angle ( Vector3.left, rigidbody.velocity);

        // velocity direction is same
        if (right <= Constants.MIN_BOUNCE_ANGLE || left <= Constants.MIN_BOUNCE_ANGLE) {
            float speed = rigidbody.velocity.magnitude;
            float newVelocityX = Mathf.Sqrt ( Mathf.Max ( 0f, Mathf.Pow( rigidbody.velocity.x, 2) - 2 * Mathf.Abs(rigidbody.velocity.y) - 1 ) );

            // Unlike the trigger-based units, the adjusted vector is rescaled to the original
            // speed. For example, (5, 0.5) at speed ≈ 5.02 becomes about (4.80, 1.50).
            rigidbody.velocity = new Vector2 (newVelocityX * Mathf.Sign(rigidbody.velocity.x) , rigidbody.velocity.y + Mathf.Sign(rigidbody.velocity.y) * 1).normalized * speed;
        }
    }
    private void ReturnParticles() {
        foreach (GameObject p in particles) {
            ObjectPool.GetInstance().ReturnObject(p);
        }
        particles.Clear();
    }
}
