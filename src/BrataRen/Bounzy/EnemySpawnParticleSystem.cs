/*
 * Plays a pooled spawn particle under each enemy once the enemy has a view, an enemy and a node
 * component. For each matched entity it takes an object from the shared object pool and scales it
 * by enemy type. It shows the object after a short delay at a point below the view, then returns
 * it to the pool once the effect has had time to finish.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class EnemySpawnParticleSystem : IReactiveSystem
    {
        public Transform _container;

        public TriggerOnEvent trigger
        {
            get
            {
                return Matcher.AllOf(GameMatcher.View, GameMatcher.Enemy, GameMatcher.Node)
                    .OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {
            foreach (var entity in entities)
            {
                var go = ObjectPool.GetInstance().GetObject("spawn_enemy_particle");
                // Enemies of type "superstrong" get a 3x effect (2 * 1.5); all others get 1.5x (1
                // * 1.5).
                if (entity.enemy.data.type.Equals("superstrong"))
                    go.transform.localScale = Vector3.one * 2f * 1.5f;
                else 
                    go.transform.localScale = Vector3.one * 1f * 1.5f;
                float duration = go.GetComponent<ParticleSystem>().main.duration;
      
                // The position is captured now, so the effect appears where the enemy stood at
                // spawn even if its view moves during the 0.2 s delay.
                var pos = entity.view.controller.position + new Vector3(0f, -1.8f, 0);
                Util.DelayedCall(0.2f, () =>
                {
                    go.transform.position = pos;
                    go.SetActive(true);
                });
                // The return waits for twice the particle duration plus the 0.2 s show delay; for
                // example, a 1 s duration returns the object after 2.2 s.
                Util.DelayedCall(duration*2f + 0.2f, () =>
                {
                    ObjectPool.GetInstance().ReturnObject(go);
                });

            }
        }
    }
}
