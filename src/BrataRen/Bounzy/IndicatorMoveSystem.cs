/*
 * Moves the first-unit indicator to each new indicator position and shows it again. Initialize
 * finds the tagged object, resets a counter and creates the first indicator position entity at the
 * mage default position plus an offset. Each processed entity increments the counter, and reaching
 * five fires a tutorial trigger.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class IndicatorMoveSystem : IReactiveSystem, IInitializeSystem, ISetPool
    {

        Pool pool;
        GameObject indicator;
        int returnedFirstUnitCount;
        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.IndicatorPosition.OnEntityAdded();
            }
        }
        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                indicator.transform.GetChild(0).gameObject.SetActive(true);
                // z is fixed at 12 so the indicator keeps one depth whatever z the component
                // holds.
                indicator.transform.position = new Vector3(entity.indicatorPosition.value.x, entity.indicatorPosition.value.y, 12);
                returnedFirstUnitCount++;
                // The == check makes the trigger fire once, on the fifth move; later moves push
                // the count past 5 and it is reset only by Initialize.
                if (returnedFirstUnitCount == 5)
                    TutorialController.context.AddTrigger ("first_ever_unit_returned");
            }
        }

        public void Initialize()
        {
            indicator = GameObject.FindGameObjectWithTag("FirstUnitIndicator");
            returnedFirstUnitCount = 0;
            // SetPool must already have run, because pool is used here.
            pool.CreateEntity().AddIndicatorPosition(Constants.MAGE_DEFAULT_POSITION + Constants.INDICATOR_DIFF);
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }
    }
}
