/*
 * Hides the first-unit indicator when the player starts attacking or the game ends. Initialize
 * finds the object tagged "FirstUnitIndicator". On each game status addition with one of those two
 * values, the system moves the indicator to x 0 and switches off its first child.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class IndicatorDisableSystem : IReactiveSystem, IInitializeSystem
    {
        GameObject indicator;

        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.GameStatus.OnEntityAdded();
            }
        }
        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                if (entity.gameStatus.value == GameStatus.PLAYER_START_ATTACK || entity.gameStatus.value == GameStatus.GAME_OVER)
                    Disable();
            }
        }

        public void Initialize()
        {
            // Initialize must run before any Execute, because Disable uses this reference.
            indicator = GameObject.FindGameObjectWithTag("FirstUnitIndicator");
        }

        public void Disable()
        {
            // x goes to 0 and z to 12, the same depth IndicatorMoveSystem uses; y is kept.
            indicator.transform.position = new Vector3(0, indicator.transform.position.y, 12);
            indicator.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
