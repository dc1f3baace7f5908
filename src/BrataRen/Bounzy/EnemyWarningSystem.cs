/*
 * When enemies start advancing, shows a red floating warning above each warned enemy that has not
 * hit the wall. It may then queue one tutorial entity describing the threat. The tutorial is
 * chosen from the last warned enemy in scan order. It is skipped when every warned enemy carries a
 * chest or none are warned.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using TMPro;
using I2.Loc;

namespace BrataRen.Bounzy
{
    public class EnemyWarningSystem : IReactiveSystem, ISetPool
    {
        private Pool _pool;

        public EnemyWarningSystem ()
        {}

        public void SetPool (Pool pool)
        {
            _pool = pool;
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.GameStatus.OnEntityAdded ();
            }
        }

        public void Execute (List<Entity> entities)
        {
            if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_ADVANCING)) {
                return;
            }

            GridComponent grid = _pool.grid;

            string lastEnemyType = string.Empty;
            // This stays true unless some warned enemy carries no chest, so a scan with no warned
            // enemies also leaves it true and queues nothing.
            bool isHittingChest = true;

            for (int y = grid.size.height - 1; y >= 0; y--)
            {
                for (int x = 0; x < grid.size.width; x++)
                {
                    Entity nodeEntity = grid.nodes [x, y];
                    if (nodeEntity != null && nodeEntity.hasEnemy && nodeEntity.isEnemyWarning && !nodeEntity.isHitWall) {
                        // CJK text handling is switched on for the three listed languages.
                        bool isJapaneseOrChinese = LocalizationManager.CurrentLanguage == "Russian" ||
                            LocalizationManager.CurrentLanguage == "Chinese" ||
                                       LocalizationManager.CurrentLanguage == "Japanese";

                        // The net offset is 0.75 units below the view's position.
                        Vector3 spawnPosition = nodeEntity.view.controller.gameObject.transform.position 
                                                    - new Vector3(0, 1f, 0)
                                                    + new Vector3(0, 0.25f, 0);
                        FloatingTextManager.CreateFloatingText (ScriptLocalization.Get("key_InGameWarning"),
                            spawnPosition, 1.5f, 40, 1.2f, new Vector2(180, 180), Color.red, Color.white, fontSize:30,
                            alignment: TextAlignmentOptions.Center, fontToUse: null, parent: null,
                            isCJK: isJapaneseOrChinese,
                            delay: 0.2f);
                    }
                    if (nodeEntity != null && nodeEntity.isEnemyWarning && nodeEntity.hasEnemy && !nodeEntity.isHitWall) {
                        // This is overwritten on each match. Rows are scanned from the highest y
                        // index down and columns left to right, so the value kept comes from the
                        // last matching cell visited.
                        lastEnemyType = nodeEntity.enemy.data.type;

                        if (!nodeEntity.carriesChest) {
                            isHittingChest = false;
                        }
                    }
                }
            }

            if (!isHittingChest) {
                string tutorialID = string.Empty;

                if (!lastEnemyType.Equals(string.Empty)) {
                    // Boss types share one tutorial id. Other types build the id from their type
                    // name, so "slime" gives "slime_enemy_about_to_attack", but only when the
                    // upcoming ranged damage is below the commander's health.
                    if (lastEnemyType.StartsWith("boss_"))
					{
						tutorialID = "superstrong_enemy_about_to_attack";
					}
                    else if (StageUtils.UpcomingRangedEnemyDamage() < _pool.commanderEntity.health.value)
					{
						tutorialID = lastEnemyType + "_enemy_about_to_attack";
					}
                }

				if (!tutorialID.Equals(string.Empty)) {
					_pool.CreateEntity ().AddTutorial (tutorialID);
				}
            }
        }
    }
}
