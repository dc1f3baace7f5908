/*
 * Runs every frame in two passes. First, each entity flagged Dead has its view reset and returned
 * to the object pool, its grid cells freed, and the entity destroyed. Then each Health component's
 * queued damages are applied unless GameManager reports the entity as immune. Stage and player
 * statistics are updated, and a killed entity is flagged Dead so the next frame's first pass
 * removes it.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Type 0 is the default; only damage with a type above 0 gets through to an entity GameManager
	/// reports as unhit.
	/// </summary>
	public struct Damage
	{
		public int value;
		public int type;

		public Damage(int value, int type = 0)
		{
			this.value = value;
			this.type = type;
		}
	}
	
	public class HealthSystem : IExecuteSystem, ISetPool
	{
		Pool pool;
		Group deadGroup;
		Group healthGroup;
		/// <summary>
		/// Sum of damage the commander took during the current Execute, reset before the damage
		/// pass.
		/// </summary>
		int totalDamage;

		public void SetPool (Pool pool)
		{
			this.pool = pool;
			this.deadGroup = pool.GetGroup(GameMatcher.Dead);
			this.healthGroup = pool.GetGroup(GameMatcher.Health);
		}
		
		public void Execute ()
		{
			// The dead pass runs before the damage pass, so an entity killed below stays in the
			// world until the next Execute.
			foreach (var entity in deadGroup.GetEntities())
			{
				Vector3 worldPos = Vector3.zero;
				if(entity.hasView)
				{
					worldPos = entity.view.controller.gameObject.transform.position;
					
					entity.view.controller.Reset();
					ObjectPool.GetInstance().ReturnObject(entity.view.controller.gameObject);
				}
				
				// Grid cells are freed before DestroyEntity, while the Node component can still be
				// read.
				if (entity.hasNode)
				{
					GridUtils.Remove(pool, entity);
				}

				pool.DestroyEntity(entity);
			}

			totalDamage = 0;
			foreach (var entity in healthGroup.GetEntities())
			{
				HealthComponent health = entity.health;
				// Both flags are looked up once per entity by creation index and hold for all of
				// its queued damages this frame.
				bool unhitState = GameManager.Instance.IsUnhitUser(entity.creationIndex);
				bool shitouState = GameManager.Instance.IsEnemyType(entity.creationIndex, ConstData.enemyType.et_shitou);

				foreach (Damage damage in health.pendingDamages)
				{
					var value = health.value;
					// Health is clamped at 0, and oldValue is the amount actually removed. For
					// example, health 3 hit for 5 gives newValue 0 and oldValue 3.
					var newValue = Mathf.Clamp(health.value - damage.value, 0, int.MaxValue);
					int oldValue = value - newValue;
					
					// Damage applies when the entity is not of type et_shitou and either isn't
					// unhit or the damage type is positive; otherwise only the hit reaction in the
					// else branch plays.
					if(!shitouState && (!unhitState || (unhitState && damage.type > 0)))
					{
						health.value = newValue;
						Vector3 worldPos = Vector3.zero;
						
						// Only enemies with a view show the damage animation; for everything else
						// worldPos stays zero.
						if(entity.hasView && entity.hasEnemy)
						{
							worldPos = entity.view.controller.gameObject.transform.position;
							(entity.view.controller as EnemyViewController).PlayDamageAnimation(oldValue);
						}
						
						// Commander damage feeds stage and player health stats. Any other entity
						// is handled as an enemy, and its view needs an EnemyViewController.
						if(entity.isCommander)
						{
							totalDamage += oldValue;
							StageUtils.AddDamageTaken(oldValue);
							StageUtils.SetCommanderHealth(newValue);
							PlayerUtils.UpdateHealthContext(health.value);
						}
						else
						{
							StageUtils.IncreaseHitCount();
							StageUtils.AddDamageDealt(oldValue);
							entity.view.controller.gameObject.GetComponent<EnemyViewController>().Animate("gethit");
							pool.lastHit.time = 4f;
						}
						
						// The isDead check keeps a kill from being processed twice. The break
						// stops this entity's loop at the kill, so any remaining queued damages
						// are discarded by the Clear below.
						if (health.value <= 0 && !entity.isDead)
						{
							if(!entity.isCommander)
							{
								StageUtils.IncreaseEnemyKilled();
								
								// Chest carriers don't count down enemyCount and play no destroy
								// sound, but they still give XP and drop a chest.
								if(!entity.carriesChest)
								{
									DecreaseEnemyCount(entity.enemy.data.type);
									
									if(entity.enemy.data.type == "superstrong")
									{
										GameServices.GetAudioService().PlayEffect("bosskill");
									}
									else
									{
										GameServices.GetAudioService().PlayEffect("enemydestroyed");
									}
								}
								
								// The player gains XP directly here, and EnemyKillAnimations
								// separately adds it to the stage totals.
								PlayerUtils.GainExperience(entity.enemy.data.xpReward);
								if(PlayerUtils.CanAdvanceLevel())
								{
									PlayerUtils.AdvanceLevel();
									GameServices.GetDB().SetBool("hasleveledup", true);
								
									AnalyticsUtils.SendLevelUpEvent(PlayerUtils.GetCommanderLevel());
								}
								
								EnemyKillAnimations(entity, worldPos);
								
								if(entity.carriesChest)
								{
									pool.CreateEntity().AddChestDropped("BW_Chest_InGame");
								}
							}
							entity.isDead = true;
							// When an et_huoyuansu enemy dies and AllInType is false for that
							// type, GameManager.RangeAttack runs with the enemy's damage.
							if(GameManager.Instance.IsEnemyType(entity.creationIndex, ConstData.enemyType.et_huoyuansu) && !GameManager.Instance.AllInType(ConstData.enemyType.et_huoyuansu))
							{
								GameManager.Instance.RangeAttack(entity, entity.enemy.data.damage);
							}
							// Enemies whose creation indices GameManager returns here have the
							// unhit state turned off on their views.
							List<int> removeUnHitList = GameManager.Instance.CheckRemoveUnHit(entity.creationIndex);
							if(removeUnHitList != null && removeUnHitList.Count > 0)
							{
								foreach(int index in removeUnHitList)
								{
									foreach(Entity enemy in pool.GetGroup(GameMatcher.Enemy).GetEntities())
									{
										if(enemy.creationIndex == index)
										{
											EnemyViewController evc = enemy.view.controller.gameObject.GetComponent<EnemyViewController>();
											
											if(evc != null)
											{
												evc.SetUnHit(false);
											}
										}
									}
								}
							}
							GameManager.Instance.RemoveEnemy(entity.creationIndex);
							break;
						}
					}
					else
					{
						// Blocked damage still plays the hit animation on non-commanders and
						// refreshes lastHit, but changes no health or stats.
						if(!entity.isCommander)
						{
							entity.view.controller.gameObject.GetComponent<EnemyViewController>().Animate("gethit");
							pool.lastHit.time = 4f;
						}
					}
				}
				// The queue is cleared for every entity each frame, so blocked damage and damage
				// queued after a kill are dropped, not retried.
				health.pendingDamages.Clear();
			}
		}

		/// <summary>
		/// Adds the enemy's gold and XP to the stage totals and shows a pooled destroy particle at
		/// the view position. The particle is scaled 6 for superstrong and 3 otherwise, and
		/// returned after twice its duration.
		/// </summary>
		private void EnemyKillAnimations(Entity entity, Vector3 entityPos)
		{
			int enemyXPReward = entity.enemy.data.xpReward;
			StageUtils.AddGoldEarned(entity.enemy.data.currencyReward);
			StageUtils.AddXpEarned(enemyXPReward);
			
			GameObject go = ObjectPool.GetInstance().GetObject("destroy_enemy_particle");
			if(entity.enemy.data.type.Equals("superstrong"))
			{
				go.transform.localScale = Vector3.one * 6;
				go.transform.GetChild(0).localScale = Vector3.one * 6;
			}
			else
			{
				go.transform.localScale = Vector3.one * 3;
				go.transform.GetChild(0).localScale = Vector3.one * 3;
			}
			
			float destroyParticleDuration = go.GetComponent<ParticleSystem>().main.duration;
			go.transform.position = entity.view.controller.position;
			
			go.SetActive(true);
			
			Util.DelayedCall(destroyParticleDuration * 2, () => {
				ObjectPool.GetInstance().ReturnObject(go);
			});
		}
		
		/// <summary>
		/// Creates the enemyCount map and the type key on first use, then decrements without going
		/// below 0. A type first seen here ends at 0.
		/// </summary>
		private void DecreaseEnemyCount(string type)
		{
			if(!pool.hasEnemyCount)
			{
				pool.SetEnemyCount(new Dictionary<string, int>());
			}
			if(!pool.enemyCount.map.ContainsKey(type))
			{
				pool.enemyCount.map.Add(type, 0);
			}
			pool.enemyCount.map[type] = Mathf.Max(0, pool.enemyCount.map[type] - 1);
		}
	}
}
