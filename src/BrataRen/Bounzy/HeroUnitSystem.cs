/*
 * Chooses the hero units for a round. It runs whenever a game status component is added, and acts
 * only if the pool's status is ENEMIES_ADVANCING. It then picks one unlocked frontline unit and
 * one unlocked backside unit at random and stores each in the pool's single-entity slot. For each
 * pick it publishes a hero event whose data holds the entity under the key "entity".
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework.Bridge;

namespace BrataRen.Bounzy
{
    public class HeroUnitSystem : IReactiveSystem, ISetPool
    {
        Pool pool;

        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.GameStatus.OnEntityAdded();
            }
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            // This reads the pool's single game status rather than each triggering entity, so one
            // batch publishes at most one event per slot.
            if (pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING)
            {
                var frontlineHeroUnits = HeroUnitUtils.GetUnlockedHeroUnitsOfType (HeroUnitType.Frontline);
                var backsideHeroUnits = HeroUnitUtils.GetUnlockedHeroUnitsOfType (HeroUnitType.Backside);
                // With no unlocked units of a type, that slot's component is left as it was and no
                // event is sent.
                if (frontlineHeroUnits.Length > 0)
                {
                    // The integer overload of Random.Range excludes the upper bound, so rand is
                    // always a valid index from 0 to Length - 1.
                    var rand = UnityEngine.Random.Range (0, frontlineHeroUnits.Length);
                    Entity heroUnit = pool.ReplaceFrontlineHeroUnit(frontlineHeroUnits[rand]);
                    var eventData = new Dictionary<string, object>
                    {
                        { "entity", heroUnit }
                    };
                    EventBridge<HeroEvent>.PublishEvent(HeroEvent.AddedFrontline, eventData);
                }
                if (backsideHeroUnits.Length > 0)
                {
                    var rand = UnityEngine.Random.Range (0, backsideHeroUnits.Length);
                    Entity heroUnit = pool.ReplaceBacksideHeroUnit(backsideHeroUnits[rand]);
                    var eventData = new Dictionary<string, object>
                    {
                        { "entity", heroUnit }
                    };
                    EventBridge<HeroEvent>.PublishEvent(HeroEvent.AddedBackside, eventData);
                }
            }
        }
    }
}
