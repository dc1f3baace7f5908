/*
 * Whenever GameStatus becomes ENEMIES_ADVANCING, walks the grid from the bottom row up and tweens
 * each enemy view to the world position of its cells over 0.2 seconds. Enemies flagged HitWall are
 * settled in _hitFinish when their tween completes: chest carriers give a key, others queue damage
 * on the commander, and both add XP and gold and are flagged Dead. Each completed tween sets the
 * status to ENEMIES_MOVE_COMPLETE. If no enemy moved, the status goes straight to
 * ENEMIES_ATTACKING.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class HitWallSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem
	{
		Pool _pool;
		
		public void SetPool(Pool pool)
		{
			_pool = pool;
		}
		
		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			// The trigger fires on every status change, so all statuses except ENEMIES_ADVANCING
			// return here.
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_ADVANCING)) return;
			
			GridComponent grid = _pool.grid;
			bool enemiesStop = true;
			bool giveChestFlag = false;
			int totalDamageToBeApplied = 0;
			
			for(int i = grid.size.height - 1; i >= 0; i--)
			{
				for(int j = 0; j < grid.size.width; j++)
				{
					Entity enemyEntity = grid.nodes[j, i];
					
					if(enemyEntity == null || !enemyEntity.hasNode || !enemyEntity.hasEnemy) continue;
					// A Djinn outside row 0, row 1 and the last row is skipped and doesn't count
					// as moving.
					if(enemyEntity.isDjinn && i > 1 && i < grid.size.height - 1)
						continue;
					
					enemiesStop = false;
					
					EnemyComponent enemy = enemyEntity.enemy;
					NodeComponent node = enemyEntity.node;
					int enemyWave = enemyEntity.wave.value;
					// newEntry is true when the enemy's lowest cell is row 1.
					bool newEntry = GridUtils.GetBottomIndexY(enemyEntity) == 1;
					
					// This pass only predicts damage for the chest check below. The real damage,
					// and the ref increments in _hitFinish, happen when the tween completes, after
					// that check has run.
					if(enemyEntity.isHitWall)
					{
						if(enemyEntity.carriesChest)
						{
							giveChestFlag = true;
						}
						else
						{
							totalDamageToBeApplied += enemy.data.damage;
						}
						UiUtils.CloseAttackContainerStatus();
					}
					Vector3 worldPos = GridSystem.GetWorldGridPosition(node.indices);
					// et_yanmo enemies with an origin row from 2 to height-3 use an ease-in tween.
					// One that lands with origin row height-3 then plays Idle2.
					if(GameManager.Instance.IsEnemyType(enemyEntity.creationIndex, ConstData.enemyType.et_yanmo) && node.origin.y > 1 && node.origin.y < grid.size.height - 2)
					{
						LeanTween.move(enemyEntity.view.controller.gameObject, worldPos, 0.2f).setEaseInSine().setOnComplete(() => {
							_hitFinish(enemyEntity, enemy, enemyWave, worldPos, newEntry, ref totalDamageToBeApplied);
							
							if(node.origin.y == grid.size.height - 3 && enemyEntity.hasView)
							{
								enemyEntity.view.controller.gameObject.GetComponent<EnemyViewController>().PlayAnimation("Idle2");
							}
						});
					}
					else
					{
						LeanTween.move(enemyEntity.view.controller.gameObject, worldPos, 0.2f).setOnComplete(() => {
							_hitFinish(enemyEntity, enemy, enemyWave, worldPos, newEntry, ref totalDamageToBeApplied);
						});
					}
				}
			}
			
			// The chest tutorial is queued only when a chest reaches the wall and the predicted
			// damage is below the commander's health; for example, damage 4 against health 10
			// queues it.
			if(giveChestFlag && totalDamageToBeApplied < _pool.commanderEntity.health.value)
			{
				_pool.CreateEntity().AddTutorial("chest_not_collected");
			}
			// With no enemy moved, no _hitFinish will run, so the status is advanced here instead.
			if(enemiesStop)
			{
				_pool.gameStatusEntity.ReplaceGameStatus(GameStatus.ENEMIES_ATTACKING);
			}
		}
		
		/// <summary>
		/// Runs once per tweened enemy, and every call replaces the status with
		/// ENEMIES_MOVE_COMPLETE.
		/// </summary>
		private void _hitFinish(Entity enemyEntity, EnemyComponent enemy, int enemyWave, Vector3 worldPos, bool newEntry, ref int totalDamageToBeApplied)
		{
			if(enemyEntity.isHitWall)
			{
				if(enemyEntity.carriesChest)
				{
					StageUtils.GiveKey();
					UiUtils.UpdateChestStatus(false);
				}
				else
				{
					// Damage is queued on the commander's Health with type 0, so HealthSystem
					// applies it on a later frame.
					_pool.commanderEntity.health.ApplyDamage(new Damage(enemy.data.damage));
					totalDamageToBeApplied += enemy.data.damage;
					if(enemy.data.damage > 0)
					{
						FloatingTextManager.CreateFloatingText("-" + enemy.data.damage, new Vector3(worldPos.x, -9f, 0), 0.75f, 160, 1.5f, new Vector2(350, 200), Color.red, null, 100);
						
						StageUtils.GiveDamageWithEnemies(enemy.data.type, enemy.data.damage);
					}
					
					DecreaseEnemyCount(enemy.data.type);
				}
				
				StageUtils.AddXpEarned(enemy.data.xpReward);
				StageUtils.AddGoldEarned(enemy.data.currencyReward);
				
				EnemyHitsWallAnimation(enemyEntity);
				
				_pool.commanderEntity.ReplaceHitWave(enemyWave);
				
				// isEnabled keeps an entity that has already been destroyed from being flagged or
				// removed again.
				if(enemyEntity != null && enemyEntity.isEnabled)
				{
					enemyEntity.isDead = true;
					GameManager.Instance.RemoveEnemy(enemyEntity.creationIndex);
				}
			}

			if(enemyEntity == null)
				return;
			
			if(newEntry && enemyEntity.carriesChest)
			{
				GameServices.GetAudioService().PlayEffect("chestappear");
			}
			// When the last wave played is 3, the enemy_spawn_tutorial trigger is added once per
			// completed tween.
			if(StageUtils.GetLastWavePlayed() == 3)
			{
				TutorialController.context.AddTrigger("enemy_spawn_tutorial");
			}
			
			_pool.gameStatusEntity.ReplaceGameStatus(GameStatus.ENEMIES_MOVE_COMPLETE);
		}
		
		/// <summary>
		/// Uses the same create-on-first-use and floored decrement as HealthSystem's version.
		/// </summary>
		private void DecreaseEnemyCount(string type)
		{
			if(!_pool.hasEnemyCount)
			{
				_pool.SetEnemyCount(new Dictionary<string, int>());
			}
			if(!_pool.enemyCount.map.ContainsKey(type))
			{
				_pool.enemyCount.map.Add(type, 0);
			}
			_pool.enemyCount.map[type] = Mathf.Max(0, _pool.enemyCount.map[type] - 1);
		}
		
		/// <summary>
		/// Skips entities without an Enemy component; the rest need a view for the position.
		/// </summary>
		private void EnemyHitsWallAnimation(Entity entity)
		{
			if(entity != null && entity.hasEnemy)
			{
				UiUtils.EnemyHitWallAnimation(entity.enemy.data.type, entity.view.controller.position);
			}
		}
	}
}
