/*
 * When ChestDropped is added, finds the ChestPanel-tagged object, resets its ChestMenu and plays
 * the chest animation. After a sound, the pooled chest named by chestType appears at (0, -3, 0)
 * under the panel. 1.1 seconds later it scales up tenfold while moving to the panel over 0.4
 * seconds. On completion, every object in particles is returned to the pool and, if the system is
 * still active, the menu records the chest. The system also fires the chest_gained trigger after
 * one second, calls StageUtils.DropChest and destroys the ChestDropped entity.
 */
using Entitas;
using UnityEngine;
using yunCore;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
	public class ChestSystem : IReactiveSystem, ISetPool, IInitializeSystem, ITearDownSystem
	{
		private Pool pool;
		private GameObject chestPanel;
		private GameObject chest;
		public List<GameObject> particles;
		private bool _isActive;

		public TriggerOnEvent trigger
		{
			get
			{
				return GameMatcher.ChestDropped.OnEntityAdded();
			}
		}

		public void Initialize()
		{
			particles = new List<GameObject>();
		}

		public void Execute(List<Entity> entities)
		{
			chestPanel = GameObject.FindGameObjectWithTag("ChestPanel");

			chestPanel.GetComponent<ChestMenu>().RestartChestPanel();
			
			foreach (var e in entities)
			{
				// Once the single ChestDropped entity is destroyed below, hasChestDropped turns
				// false, so later entities in the same batch are skipped.
				if (pool.hasChestDropped)
				{
					StartChestEarnAnimation(e.chestDropped.chestType);
					
	                Util.DelayedCall(1f, () =>
	                {
	                	TutorialController.context.AddTrigger("chest_gained");
	                });
					
					StageUtils.DropChest(0, Random.Range(1, 5), StageUtils.GetStage());
					pool.DestroyEntity(pool.chestDroppedEntity);
				}
			}
		}

		public void SetPool(Pool pool)
		{
			this.pool = pool;
			
		}

		private void StartChestEarnAnimation(string chestType)
		{
			GameServices.GetAudioService().PlayEffect("chestdropped");
			chest = ObjectPool.GetInstance().GetObject(chestType);
			chest.transform.localScale = Vector3.one;
			chest.transform.position =
				new Vector3(0, -3, 0);
			chest.gameObject.transform.SetParent(chestPanel.gameObject.transform);
			particles.Add(chest);
			chest.gameObject.SetActive(true);
			LeanTween.delayedCall(1.1f, SartChestMoveAnimation);
		}
		
	private void SartChestMoveAnimation()	
		{
			_isActive = true;
			LeanTween.scale(chest, new Vector3(10f, 10f, 10f), 0.4f);
			LeanTween.move(chest.gameObject,
					new Vector3(chestPanel.transform.position.x, chestPanel.transform.position.y, chest.transform.position.z),
					0.4f)
				.setOnComplete(DestroyChestParticle);
		}

		private void DestroyChestParticle()
		{
		    foreach (var item in particles)
		    {
				ObjectPool.GetInstance().ReturnObject(item);
		    }

			if (_isActive)
			{
				chestPanel.GetComponent<ChestMenu>().ChestEarned();
			}

			particles.Clear();
		}

		public void TearDown()
		{
			_isActive = false;
			if (chestPanel != null)
			{
	            chestPanel.GetComponent<ChestMenu>().RestartChestPanel();
			}
		}
	}
}
