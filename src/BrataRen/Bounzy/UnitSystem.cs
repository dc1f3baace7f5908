/*
 * Launches the player's attack on the frame the status is PLAYER_START_ATTACK. It creates one
 * entity per unit in launch order: frontline hero, frontline units, backside units, then backside
 * hero. Each one's life is recorded with GameManager, the last is flagged LastUnit, and the status
 * moves to PLAYER_ATTACKING. Every entity gets force, position, damage, scale and prefab, so
 * AddViewSystem builds its view.
 */
using System;
using Entitas;
using UnityEngine;
using BrataRen.Framework;
using BrataRen.Framework.Services;

namespace BrataRen.Bounzy
{
    public class UnitSystem : IExecuteSystem, ISetPool
    {
        private Pool  pool;

        public void SetPool (Pool pool) {
            this.pool = pool;
        }

        public void Execute () {

			if (pool.gameStatus.value.Equals(GameStatus.STAGE_ENDED))
			{
				return;
			}
			
            if (pool.gameStatus.value == GameStatus.PLAYER_START_ATTACK) {
                UnitViewController.didFirstUnitComeBack = false;
                Entity lastUnitEntity = null;

                GameManager.Instance.InitUnitLife();

                // counter is the slot along the attack line, and heroes take two slots. The
                // frontline hero holds slot 0, so units start at 2; the backside hero skips one
                // slot before and one after itself.
                int counter = 0;
                if (pool.hasFrontlineHeroUnit) {
                    lastUnitEntity = CreateHeroUnit(pool.frontlineHeroUnit.value, pool.gameData.attackDirection, GetPosition(counter));
                    counter++;
                    counter++;
                    GameManager.Instance.SaveUnitLife(lastUnitEntity.creationIndex, pool.frontlineHeroUnit.value.life);
                }
                foreach (UnitData unitData in UnitUtils.GetUnits(UnitType.Frontline)) {
                    lastUnitEntity = CreateUnit(unitData, GetPosition(counter));
                    counter++;
                    // Regular units are recorded with a life of 10, while heroes use their own
                    // life value.
                    GameManager.Instance.SaveUnitLife(lastUnitEntity.creationIndex, 10);
                }
                foreach (UnitData unitData in UnitUtils.GetUnits(UnitType.Backside)) {
                    lastUnitEntity = CreateUnit(unitData, GetPosition(counter));
                    counter++;
                    GameManager.Instance.SaveUnitLife(lastUnitEntity.creationIndex, 10);
                }
                if (pool.hasBacksideHeroUnit) {
                    counter++;
                    lastUnitEntity = CreateHeroUnit(pool.backsideHeroUnit.value, pool.gameData.attackDirection, GetPosition(counter));
                    counter++;
                    GameManager.Instance.SaveUnitLife(lastUnitEntity.creationIndex, pool.backsideHeroUnit.value.life);
                }

                // At least one hero or unit must be created, since lastUnitEntity is otherwise
                // still null here.
                lastUnitEntity.IsLastUnit(true);
                pool.ReplaceGameStatus(GameStatus.PLAYER_ATTACKING);
                StageUtils.IncreaseAttackCount ();
            }
        }

        private UnityEngine.Vector3 GetPosition(int counter) {
            // Slots step back from the mage position along the attack direction by 2.3 units each,
            // offset by a quarter slot. Slot 0 sits 0.575 units back and slot 2 sits 5.175 units
            // back; z is fixed at 13.
            Vector3 position = Pools.sharedInstance.common.magePosition.position + Constants.ATTACK_LINE_DIFF - (counter + 0.25f) * pool.gameData.attackDirection * 2.3f;
            position.z = 13f;
            return position;
        }

        public Entity CreateHeroUnit(HeroUnitData heroUnit, Vector3 direction, Vector3 position) {
            Entity entity = pool.CreateEntity();
            entity
                .AddHeroUnit(heroUnit)
                .AddForce(900f, direction)
                .AddPosition(position)
                .AddDamage(heroUnit.Damage)
                .AddScale(new UnityEngine.Vector3(1.5f, 1.5f, 2f))
                .AddPrefab(heroUnit.prefab);
            StageUtils.UseHeroUnit(heroUnit.id, heroUnit.level);

            return entity;
        }

        public Entity CreateUnit(UnitData unit, Vector3 position) {
            Entity entity = pool.CreateEntity();
            entity
                .AddUnit(unit)
                .AddForce(75 * unit.speed * 1f, pool.gameData.attackDirection)
                .AddPosition(position)
                .AddDamage(unit.damage)
                .AddScale(new UnityEngine.Vector3(1.5f, 1.5f, 2f))
                .AddPrefab(unit.prefab);

            return entity;
        }
    }
}
