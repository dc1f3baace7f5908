/*
 * While enemies advance, stops djinns whose bottom row is the grid height minus 2, but only when
 * no standard enemy is at that row. Djinns and djinn bosses are found through groups that require
 * Speed, so removing Speed also drops them from those groups until Speed is added again.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Move a wave of "djinn", make them advance by a grid unit,
    /// then stop them until all the enemies have completed their smooth moving cycle.
    ///
    /// In this way, generally speaking, the djinn lights will are always
    /// "following" the enemies.
    /// </summary>
    public class DjinnRemoveSpeedSystem : IReactiveSystem, ISetPool
    {
        private Pool pool;
        private Group djinns;
        private Group djinnBosses;
        private Group standardEnemies;

        public void Execute(List<Entity> entities)
        {
            if (pool.gameStatus.value.Equals(GameStatus.ENEMIES_ADVANCING))
            {
                // Example: with a grid height of 10, standards and djinns are matched at bottom
                // row 8, and djinn bosses by a last position of row 7.
                List<Entity> standardsAtBoardBottjm = standardEnemies.GetEntities().Where(
                    e => GridUtils.GetBottomIndexY(e) == pool.grid.size.height - 2).ToList();

                List<Entity> djinnsAtBoardBottom = djinns.GetEntities().Where(
                    e => GridUtils.GetBottomIndexY(e) == pool.grid.size.height - 2).ToList();

                List<Entity> djinnBossesAtBoardBottom = djinnBosses.GetEntities().Where(
                    e => e.lastPositionIndex.y == pool.grid.size.height - 3).ToList();

                // Any standard enemy still at that row keeps every djinn moving for this call.
                if (standardsAtBoardBottjm.Count == 0)
                {
                    foreach (Entity e in djinnsAtBoardBottom)
                    {
                        if (e.hasSpeed)
                            e.RemoveSpeed();
                    }

                    foreach (Entity e in djinnBossesAtBoardBottom)
                    {
                        // A djinn boss that also has Enemy can appear in both lists. The hasSpeed
                        // check stops a second RemoveSpeed, which Entitas rejects when the
                        // component is missing.
                        if (e.hasSpeed)
                            e.RemoveSpeed();
                    }
                }
            }
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
            djinns = pool.GetGroup(Matcher.AllOf(
                GameMatcher.Enemy, GameMatcher.Djinn, GameMatcher.Speed
            ).NoneOf(GameMatcher.Dead));

            djinnBosses = pool.GetGroup(Matcher.AllOf(
                GameMatcher.BossEnemy, GameMatcher.Djinn, GameMatcher.Speed
            ).NoneOf(GameMatcher.Dead));

            standardEnemies = pool.GetGroup(Matcher.AllOf(
                GameMatcher.Enemy
            ).NoneOf(
                GameMatcher.SpecialEnemy, GameMatcher.BossEnemy, GameMatcher.Dead));
        }

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
    }
}
