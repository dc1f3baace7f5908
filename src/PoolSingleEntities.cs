// This game's generated Entitas code, as the code generator makes it beside the *ComponentIds and matchers: the
// pool-level accessors of the game's [SingleEntity] components (those the code calls).
using System;
using System.Collections.Generic;
using BrataRen.Bounzy;

namespace Entitas {

    /// <summary>
    /// Each accessor works on the one entity holding that component: X gives its component, hasX
    /// whether it exists, ReplaceX creates the entity when there is none, SetX throws when there is one.
    /// </summary>
    public partial class Pool {

        /// <summary>
        /// The group is looked up on every access, so the accessor always reflects the pool as it
        /// is now. GetSingleEntity gives null when no entity matches and throws when more than one
        /// does.
        /// </summary>
        public Entity gameStatusEntity { get { return GetGroup(GameMatcher.GameStatus).GetSingleEntity(); } }
        /// <summary>
        /// The entity is dereferenced without a check, so this needs hasGameStatus to be true; with
        /// no entity, gameStatusEntity is null.
        /// </summary>
        public GameStatusComponent gameStatus { get { return gameStatusEntity.gameStatus; } }
        public bool hasGameStatus { get { return gameStatusEntity != null; } }

        public Entity ReplaceGameStatus(GameStatus newValue) {
            var entity = gameStatusEntity;
            // Keeps the same entity when one exists, so any code holding it sees the new value.
            // Otherwise a fresh entity is made that carries only this component.
            return entity == null ? CreateEntity().AddGameStatus(newValue) : entity.ReplaceGameStatus(newValue);
        }

        public Entity commanderEntity { get { return GetGroup(GameMatcher.Commander).GetSingleEntity(); } }
        /// <summary>
        /// Commander has no component value here; whether the entity exists is the whole answer.
        /// </summary>
        public bool isCommander { get { return commanderEntity != null; } }

        public Entity gridEntity { get { return GetGroup(GameMatcher.Grid).GetSingleEntity(); } }
        /// <summary>
        /// No has accessor is given for grid, gameData, lastHit or spawnAmount, so callers reading
        /// them must already know the entity exists.
        /// </summary>
        public GridComponent grid { get { return gridEntity.grid; } }

        public Entity gameDataEntity { get { return GetGroup(GameMatcher.GameData).GetSingleEntity(); } }
        public GameDataComponent gameData { get { return gameDataEntity.gameData; } }

        public Entity lastHitEntity { get { return GetGroup(GameMatcher.LastHit).GetSingleEntity(); } }
        public LastHitComponent lastHit { get { return lastHitEntity.lastHit; } }

        public Entity spawnAmountEntity { get { return GetGroup(GameMatcher.SpawnAmount).GetSingleEntity(); } }
        public SpawnAmountComponent spawnAmount { get { return spawnAmountEntity.spawnAmount; } }

        public Entity enemyCountEntity { get { return GetGroup(GameMatcher.EnemyCount).GetSingleEntity(); } }
        public EnemyCountComponent enemyCount { get { return enemyCountEntity.enemyCount; } }
        public bool hasEnemyCount { get { return enemyCountEntity != null; } }

        /// <summary>
        /// Throws before creating anything when the entity exists. To reset the counts, the old
        /// entity must be destroyed before this is called again.
        /// </summary>
        public Entity SetEnemyCount(Dictionary<string, int> newMap) {
            if (hasEnemyCount) {
                throw new SingleEntityException(GameMatcher.EnemyCount);
            }
            return CreateEntity().AddEnemyCount(newMap);
        }

        public Entity frontlineHeroUnitEntity { get { return GetGroup(GameMatcher.FrontlineHeroUnit).GetSingleEntity(); } }
        public FrontlineHeroUnit frontlineHeroUnit { get { return frontlineHeroUnitEntity.frontlineHeroUnit; } }
        public bool hasFrontlineHeroUnit { get { return frontlineHeroUnitEntity != null; } }

        /// <summary>
        /// Frontline and backside hero units sit on separate single entities, so both can exist at
        /// once with different HeroUnitData.
        /// </summary>
        public Entity ReplaceFrontlineHeroUnit(HeroUnitData newValue) {
            var entity = frontlineHeroUnitEntity;
            return entity == null ? CreateEntity().AddFrontlineHeroUnit(newValue) : entity.ReplaceFrontlineHeroUnit(newValue);
        }

        public Entity backsideHeroUnitEntity { get { return GetGroup(GameMatcher.BacksideHeroUnit).GetSingleEntity(); } }
        public BacksideHeroUnit backsideHeroUnit { get { return backsideHeroUnitEntity.backsideHeroUnit; } }
        public bool hasBacksideHeroUnit { get { return backsideHeroUnitEntity != null; } }

        public Entity ReplaceBacksideHeroUnit(HeroUnitData newValue) {
            var entity = backsideHeroUnitEntity;
            return entity == null ? CreateEntity().AddBacksideHeroUnit(newValue) : entity.ReplaceBacksideHeroUnit(newValue);
        }

        public Entity indicatorPositionEntity { get { return GetGroup(GameMatcher.IndicatorPosition).GetSingleEntity(); } }
        public IndicatorPositionComponent indicatorPosition { get { return indicatorPositionEntity.indicatorPosition; } }

        /// <summary>
        /// Has no has accessor; the first call creates the entity and later calls move the stored
        /// position.
        /// </summary>
        public Entity ReplaceIndicatorPosition(UnityEngine.Vector3 newValue) {
            var entity = indicatorPositionEntity;
            return entity == null ? CreateEntity().AddIndicatorPosition(newValue) : entity.ReplaceIndicatorPosition(newValue);
        }

        public Entity juggernautRemainingDamageEntity { get { return GetGroup(GameMatcher.JuggernautRemainingDamage).GetSingleEntity(); } }
        public JuggernautRemainingDamageComponent juggernautRemainingDamage { get { return juggernautRemainingDamageEntity.juggernautRemainingDamage; } }
        public bool hasJuggernautRemainingDamage { get { return juggernautRemainingDamageEntity != null; } }

        public Entity ReplaceJuggernautRemainingDamage(int newValue) {
            var entity = juggernautRemainingDamageEntity;
            return entity == null ? CreateEntity().AddJuggernautRemainingDamage(newValue) : entity.ReplaceJuggernautRemainingDamage(newValue);
        }

        public Entity ninjaHeroEntity { get { return GetGroup(GameMatcher.NinjaHero).GetSingleEntity(); } }
        public NinjaHeroComponent ninjaHero { get { return ninjaHeroEntity.ninjaHero; } }
        public bool hasNinjaHero { get { return ninjaHeroEntity != null; } }

        /// <summary>
        /// Replacing the hit count with 0 keeps the entity, so hasNinjaHero stays true until the
        /// entity is destroyed.
        /// </summary>
        public Entity ReplaceNinjaHero(int newHitCount) {
            var entity = ninjaHeroEntity;
            return entity == null ? CreateEntity().AddNinjaHero(newHitCount) : entity.ReplaceNinjaHero(newHitCount);
        }

        public Entity chestDroppedEntity { get { return GetGroup(GameMatcher.ChestDropped).GetSingleEntity(); } }
        /// <summary>
        /// Read-only here: nothing in these accessors sets or clears the chest flag.
        /// </summary>
        public bool hasChestDropped { get { return chestDroppedEntity != null; } }

        public Entity attackFastForwardEntity { get { return GetGroup(GameMatcher.AttackFastForward).GetSingleEntity(); } }
        public bool isAttackFastForward { get { return attackFastForwardEntity != null; } }

        public Entity attackStartEntity { get { return GetGroup(GameMatcher.AttackStart).GetSingleEntity(); } }

        public bool isAttackStart {
            // Setting true when the entity exists does nothing. Setting false destroys the whole
            // entity, so isAttackStart then reads false.
            get { return attackStartEntity != null; }
            // Inside the lambda, e.isAttackStart is the new entity's own flag and not this pool
            // property.
            set { setFlag(attackStartEntity, value, e => e.isAttackStart = true); }
        }

        public Entity fastForwardEntity { get { return GetGroup(GameMatcher.FastForward).GetSingleEntity(); } }

        /// <summary>
        /// Reads whether the FastForward entity exists and sets it through setFlag, the same way
        /// isAttackStart does.
        /// </summary>
        public bool enableFastForward {
            get { return fastForwardEntity != null; }
            set { setFlag(fastForwardEntity, value, e => e.enableFastForward = true); }
        }

        /// <summary>
        /// Found through CommonMatcher, unlike the other accessors here, which use GameMatcher.
        /// </summary>
        public Entity magePositionEntity { get { return GetGroup(CommonMatcher.MagePosition).GetSingleEntity(); } }
        public MagePositionComponent magePosition { get { return magePositionEntity.magePosition; } }
        public bool hasMagePosition { get { return magePositionEntity != null; } }

        /// <summary>
        /// newOnComplete defaults to null. Replacing an existing entity without a callback passes
        /// that null along, so any earlier callback is dropped.
        /// </summary>
        public Entity ReplaceMagePosition(UnityEngine.Vector3 newPosition, float newDuration, bool newFaceUp, Action newOnComplete = null) {
            var entity = magePositionEntity;
            return entity == null
                ? CreateEntity().AddMagePosition(newPosition, newDuration, newFaceUp, newOnComplete)
                : entity.ReplaceMagePosition(newPosition, newDuration, newFaceUp, newOnComplete);
        }

        /// <summary>true creates the flagged entity when missing; false destroys it when present.</summary>
        void setFlag(Entity entity, bool value, Action<Entity> flag) {
            // True with an entity already present and false with none are both no-ops, so repeated
            // sets of the same value change nothing.
            if (value && entity == null) {
                flag(CreateEntity());
            } else if (!value && entity != null) {
                // Any other components on the flagged entity are removed along with it.
                DestroyEntity(entity);
            }
        }
    }
}
