/*
 * Hit points plus a damage queue; ApplyDamage only enqueues, and HealthSystem applies and clears
 * the queue.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	public class HealthComponent : IComponent
	{
		public int value;
		public List<Damage> pendingDamages;

		public void ApplyDamage (Damage damage)
		{
			this.pendingDamages.Add(damage);
		}
	}
}
