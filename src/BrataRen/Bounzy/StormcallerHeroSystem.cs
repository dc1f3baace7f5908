/*
 * Resolves Stormcaller hero hits each frame. Each enemy flagged by the stormcaller component gets
 * a strike effect and sound, loses the flag, then starts a chain of up to two hops to random grid
 * neighbours not already hit. Each link draws a bolt between the two enemies and deals damage that
 * halves per hop. Pooled effect objects collect in particles and are returned in batches after 0.5
 * s. SetPool loads the hero's data and Initialize creates the lists, so both must run before
 * Execute.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework.Bridge;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class StormcallerHeroSystem : IExecuteSystem, ISetPool, IInitializeSystem
    {
        Pool pool;
        public List<GameObject> particles;
        List<Entity> TempNeighbours;
        List<Entity> HitList;
        HeroUnitData heroUnit;
        public void Initialize()
        {
            particles = new List<GameObject>();
            TempNeighbours = new List<Entity>();
            HitList = new List<Entity>();
        }
        public void SetPool(Pool pool)
        {
            this.pool = pool;
            heroUnit = HeroUnitUtils.GetHeroUnitOfType (HeroType.Stormcaller);
        }

        public void Execute()
        {
            var entidades = pool.GetGroup(GameMatcher.StormcallerHero).GetEntities();
            TempNeighbours.Clear();
            HitList.Clear();
            foreach (var entidad in entidades)
            {
                // The multiplier starts at 0.5 and halves per link; with hero damage 10, the first
                // hop deals ceil(5) = 5 and the second deals ceil(2.5) = 3.
                float multiplier = 0.5f;
                HitList.Clear();
                HitList.Add (entidad);
                PerformStormcallerDamageAnimation(entidad);
                GameServices.GetAudioService().PlayEffect("stormcaller_hit");
                entidad.IsStormcallerHero(false);
                for (int i = 0; i < 2; i++) {
                    // Each search starts from the last enemy added, so the chain walks outward
                    // instead of fanning out from the first enemy.
                    var randomNeighbour = GetRandomNeighbour (HitList [HitList.Count - 1]);
                    if (randomNeighbour != null) {
                        // A neighbour with an active ghost is not added but still uses up one of
                        // the two tries, so the next try searches from the same enemy again.
                        bool hasFreezeBarrage = (randomNeighbour.hasGhost && randomNeighbour.ghost.isActive);
                        if (!hasFreezeBarrage) 
                            HitList.Add (randomNeighbour);
                    } else
                        break;
                }
                for (int j = 1; j < HitList.Count; j++) {
                    AnimateStormcaller (HitList [j - 1], HitList [j],multiplier);
                    multiplier *= 0.5f;
                }

            }
        }

        Entity GetRandomNeighbour(Entity enemy)
        {
            // Candidates are the returned neighbours that are not already in HitList.
            var neighbours = GridUtils.GetNeighbors (pool, enemy.node.origin, 1);
            TempNeighbours.Clear();
            foreach (var neighbour in neighbours)
                if(HitList.IndexOf(neighbour) < 0)
                    TempNeighbours.Add (neighbour);
            if (TempNeighbours.Count > 0) {
                int randomIndex = Random.Range (0, TempNeighbours.Count);
                return TempNeighbours[randomIndex];
            }


            // With no candidate left, pending particles are scheduled for return before null ends
            // the chain.
            ReturnParticlesLater();
            return null;
        }
        void AnimateStormcaller(Entity enemy1, Entity enemy2,float multiplier)
        {
            GameObject go = ObjectPool.GetInstance().GetObject("lightning3");
            Vector3 enemy1Pos = enemy1.view.controller.position;
            Vector3 enemy2Pos = enemy2.view.controller.position;
            particles.Add(go);
            go.transform.position = (enemy1Pos + enemy2Pos)/2f; 
            // Bolt length scales with the distance between the enemies; a distance of 8.5 gives a
            // scale of (1.4, 1, 1), stretched 7/5 on x.
            Vector3 originalSize = Vector3.one / 8.5f * Vector3.Magnitude (enemy1Pos - enemy2Pos);
            go.transform.localScale = new Vector3(originalSize.x * 7f/5f, originalSize.y, originalSize.z);
            // Atan2 gives the direction angle in degrees, and subtracting 90 turns the object so
            // its local y axis points from the first enemy to the second.
            go.transform.localEulerAngles = new Vector3 (0, 0, Mathf.Atan2(enemy2Pos.y - enemy1Pos.y, enemy2Pos.x - enemy1Pos.x) * 180 / 3.1415927f - 90);
            go.SetActive(true);
            // Damage, hero credit, the travelling spark and the hit effect happen only if the
            // target has health; the bolt is shown either way.
            if (enemy2.hasHealth)
            {
                // Damage rounds up, so any positive hero damage deals at least 1 even at small
                // multipliers.
                enemy2.health.ApplyDamage (new Damage (Mathf.CeilToInt(heroUnit.Damage * multiplier), (int)DamageType.BOLT));
                StageUtils.GiveDamageWithHeroUnit (heroUnit.id,heroUnit.level,Mathf.CeilToInt(heroUnit.Damage * multiplier));
                StartStormcallerAnimation(enemy1, enemy2);
                PerformStormcallerDamageAnimation(enemy2);
                GameEvents.RaiseHitEnemyEvent ();
            }
            ReturnParticlesLater();

        }

        void PerformStormcallerDamageAnimation(Entity enemy)
        {
            GameObject go = ObjectPool.GetInstance().GetObject("lightning4");
            go.transform.position = enemy.view.controller.position; 
            if (enemy.enemy.data.type.Equals ("superstrong"))
                go.transform.localScale = Vector3.one * 2.8f;
            else
                go.transform.localScale = Vector3.one * 1.4f;
            go.gameObject.SetActive(true);
            enemy.view.controller.gameObject.GetComponent<EnemyViewController>().Animate("gethit");
            particles.Add(go);
        }

        void StartStormcallerAnimation(Entity enemy1, Entity enemy2)
        {
            GameObject go = ObjectPool.GetInstance().GetObject("lightning1");
            go.transform.position = enemy1.view.controller.position;
            LeanTween.move(go, enemy2.view.controller.position, 0.4f);
            particles.Add(go);
            go.gameObject.SetActive(true);
        }

        void ReturnParticlesLater()
        {
            // Copying before clearing lets new effects collect in particles while this batch waits
            // for its delayed return.
            var batch = new List<GameObject>(particles);
            particles.Clear();
            LeanTween.delayedCall (0.5f, () => {
                foreach (var particle in batch)
                    ObjectPool.GetInstance().ReturnObject(particle);
            });
        }
    }
}
