/*
 * Initialize creates a container object and a number of attack-line entities whose controller
 * starts as null. It makes five when running in the Windows or macOS editor, when HaveBuySale
 * returns true, or when the player's stage level is below 3; otherwise it makes one. Adding each
 * entity triggers Execute, which takes an AttackLine object from the object pool, parents it under
 * the container, links it to the entity and stores its controller. TearDown destroys the
 * container.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using yunCore;

namespace BrataRen.Bounzy
{
	public class AttackLineCreatorSystem : IReactiveSystem, IInitializeSystem, ISetPool, ITearDownSystem
	{
		Pool pool;
		public Transform _container;

		public TriggerOnEvent trigger
		{
			get
			{
				return GameMatcher.AttackLine.OnEntityAdded();
			}
		}

		public void Initialize ()
		{
			_container = new GameObject ("Attack Lines").transform;

			var amount = 1;

			if (Application.platform == RuntimePlatform.WindowsEditor ||
			    Application.platform == RuntimePlatform.OSXEditor ||
			    GameManager.Instance.HaveBuySale() || PlayerUtils.GetGame().player.stageLevel < 3) {
				amount = 5;
			}

			for (int i = 0; i < amount; i++)
			{
				pool.CreateEntity().AddAttackLine(null);
			}
		}

		public void Execute (List<Entity> entities)
		{
			foreach (var e in entities)
			{
				var go = ObjectPool.GetInstance().GetObject ("AttackLine");
				go.transform.SetParent(_container, false);
				
				//link
				go.Link(e, this.pool);

				e.attackLine.controller = go.GetComponent<AttackLineController>();
			}
		}

		public void SetPool (Pool pool)
		{
			this.pool = pool;
		}

		public void TearDown ()
		{
			if (_container != null)
			{
				GameObject.DestroyObject (_container.gameObject);
			}
		}
	}
}
