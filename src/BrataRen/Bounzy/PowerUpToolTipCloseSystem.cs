/*
 * Whenever a FingerDown component is added to an input entity not flagged as on the GUI, this
 * closes the tooltip of every OptimizedPowerUpRow in the scene, passing 0.2. The scene is searched
 * once per qualifying entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class PowerUpToolTipCloseSystem : IReactiveSystem
    {
        public Entitas.TriggerOnEvent trigger => Entitas.IMatcherExtension.OnEntityAdded(InputMatcher.FingerDown);
        public void Execute(List<Entity> entities) 
        {  
            foreach(var entity in entities)
            {
                if (!entity.isOnGUI)
                {

                    var powerROws = GameObject.FindObjectsOfType<OptimizedPowerUpRow>();
                    foreach (var row in powerROws)
                    {
                        row.CloseToolTip(0.2f);
                    }

                }
            }
        }

    }
}
