/*
 * Moves the mage in response to game status changes by replacing the common pool's mage position.
 * Stage end and game over snap the mage to the main menu position, not facing up. Enemy spawning
 * slides it over 0.4 s to the indicator's x, keeping its current y and z, facing up.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class MageSystem : IReactiveSystem, ISetPools
    {
        Pool commonPool;
        Pool gamePool;

        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.GameStatus.OnEntityAdded();
            }
        }
        public void Execute(List<Entity> entities)
        {
            // Any other status leaves the mage position untouched.
            switch (gamePool.gameStatus.value)
            {
                case GameStatus.STAGE_ENDED:
                case GameStatus.GAME_OVER:
                    commonPool.ReplaceMagePosition(Constants.MAGE_MAIN_MENU_POSITION, 0f, false, null);
                    break;
                case GameStatus.ENEMIES_SPAWNING:
                    commonPool.ReplaceMagePosition(new Vector3(gamePool.indicatorPosition.value.x, commonPool.magePosition.position.y, commonPool.magePosition.position.z), 0.4f, true, null);
                    break;
            }
        }

        public void SetPools(Pools pools)
        {
            commonPool = pools.common;
            gamePool = pools.game;
        }
    }
}
