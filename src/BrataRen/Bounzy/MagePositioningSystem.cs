/*
 * Moves the object tagged "Commander" whenever a mage position component is added. A duration of
 * about zero snaps it into place and cancels the stored tween. Any other duration starts an eased
 * tween and attaches the optional callback. Facing is applied through the sign of the z scale.
 * Initialize creates the first request, and TearDown destroys the single mage position entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class MagePositioningSystem : IReactiveSystem, IInitializeSystem, ISetPool,ITearDownSystem
    {
        Transform mageContainer;
        LTDescr tween;
        Pool pool;

        public TriggerOnEvent trigger
        {
            get
            {
                return CommonMatcher.MagePosition.OnEntityAdded();
            }
        }
        public void Execute(List<Entity> entities)
        {
            // This reads the pool's single mage position, not the triggering entity, so only the
            // latest values are applied.
            if (Mathf.Approximately(pool.magePosition.duration, 0f))
            {
                if (tween != null)
                    LeanTween.cancel(tween.id);
                mageContainer.transform.localPosition = pool.magePosition.position;
            }
            else
            {
                // Only this latest tween handle is stored, and it is what a later snap cancels.
                tween = LeanTween.move(mageContainer.gameObject, pool.magePosition.position, pool.magePosition.duration).setEase(LeanTweenType.easeInOutQuad);
                if(pool.magePosition.onComplete != null)
                    tween.setOnComplete (pool.magePosition.onComplete);
            }
            // Abs makes the result independent of the current sign: faceUp true gives positive z,
            // false gives negative.
            mageContainer.localScale = new Vector3(mageContainer.localScale.x, mageContainer.localScale.y, Mathf.Abs(mageContainer.localScale.z) * (pool.magePosition.faceUp ? 1 : -1));
        }

        public void Initialize()
        {
            mageContainer = GameObject.FindGameObjectWithTag("Commander").transform;
            // The first request uses a 0.2 s move facing up with no callback.
            pool.CreateEntity().AddMagePosition(Constants.MAGE_DEFAULT_POSITION, 0.2f, true, null);

        }
        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void TearDown()
        {
            pool.DestroyEntity(pool.magePositionEntity);
        }
    }
}
