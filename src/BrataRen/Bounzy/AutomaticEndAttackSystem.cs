/*
 * Whenever an Enemy component is removed, checks whether no enemies remain or all remaining ones
 * are of the et_shitou or et_huoyuansu type. If so, it ends the attack at once. Every Unit or
 * HeroUnit entity has its collider made a trigger, its velocity zeroed and a downward force of
 * 1000 applied, and is then marked dead. Finally the mage returns to idle and the mage-animation
 * UI closes.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using yunCore;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// 自动结束攻击。
    /// 监听剩余的敌人，如果剩余敌人都是“挡板”或“火元素”的话，则自动结束攻击。
    /// </summary>
    public class AutomaticEndAttackSystem : IReactiveSystem , ISetPools
    {
        Pool gamePool;
        private Pool commonPool;
        
        public void SetPools(Pools pools)
        {
            gamePool = pools.game;
            commonPool = pools.common;
        }
        
        public void Execute (List<Entity> entities)
        {
            //监听“剩余的敌人是不是都是‘挡板’和‘火元素’中的一种”。
            List<ConstData.enemyType> enemyTypeList = new List<ConstData.enemyType>();
            enemyTypeList.Add(ConstData.enemyType.et_shitou);
            enemyTypeList.Add(ConstData.enemyType.et_huoyuansu);
            
            if(GameManager.Instance.AllEnemyCount() == 0 || GameManager.Instance.AllInType(enemyTypeList) == true)
            {
                var fairyList = gamePool.GetGroup (Matcher.AnyOf (GameMatcher.Unit, 
                    GameMatcher.HeroUnit)).GetEntities ();

                foreach (var fairy in fairyList) 
                {
                    var needRecovery = false;
                    ViewController vc = (ViewController)fairy.view.controller;
                    // needRecovery is true only when the collider was solid before this pass. A
                    // unit whose collider is already a trigger therefore gets no second destroy
                    // particle.
                    needRecovery = !vc.collider.isTrigger;
                    vc.collider.isTrigger = true;

                    // Zeroing the velocity first makes the downward force of 1000 the only motion,
                    // whichever way the unit was bouncing.
                    fairy.view.controller.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    fairy.view.controller.gameObject.
                        GetComponent<Rigidbody2D>().
                        AddForce(new Vector2(0,-1)* 1000f);

                    fairy.isDead = true;
                    
                    if (needRecovery)
                    {
                        // The pooled particle and its first child are shown at twice their scale
                        // at the unit's position. The particle goes back to the pool after twice
                        // its duration; for example, a 1.5-second system returns after 3 seconds.
                        GameObject particle = ObjectPool.GetInstance().GetObject("destroy_unit_particle");
                        particle.transform.localScale = Vector3.one * 2f;
                        particle.transform.GetChild(0).localScale = Vector3.one * 2f;
                        particle.transform.position = fairy.view.controller.position;
                        particle.SetActive(true);

                        float duration = particle.GetComponent<ParticleSystem>().main.duration;
                        Util.DelayedCall(duration * 2, () =>
                        {
                            ObjectPool.GetInstance().ReturnObject(particle);
                        });
                    }
                }
                
                commonPool.CreateEntity().AddMageAnimation("idle");
                UiUtils.CloseMageAnimation();
            }
        }

        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.Enemy.OnEntityRemoved();
            }
        }
    }
}
