/*
 * Every frame, updates each enemy view that has Health. The bar fill is current health over the
 * enemy's base health, and the text shows the current value.
 */
using System.Collections.Generic;
using Entitas;
using Random = UnityEngine.Random;
using UnityEngine;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Holds an integer min and max used as dictionary keys.
	/// </summary>
	class Range
	{
		public Range(int min, int max)
		{
			this.min = min;
			this.max = max;
		}
		
		public int min = 0;
		public int max = 0;
	}
	
	public class HealthIndicatorSystem : IExecuteSystem, ISetPool
	{
		Group group;

		private readonly Dictionary<Range, Color> healthColorMap = new Dictionary<Range, Color>()
		{
			{new Range(0, 5), Color.yellow },
			{new Range(6, 15), Color.red},
			{new Range(16, 30), Color.blue},
			{new Range(31, 50), Color.green}
		};


		public void SetPool (Pool pool)
		{
			group = pool.GetGroup(Matcher.AllOf(GameMatcher.Health, GameMatcher.Enemy, GameMatcher.View));
		}

		public void Execute ()
		{
			foreach (Entity e in group.GetEntities())
			{
				HealthComponent health = e.health;
				EnemyComponent enemy = e.enemy;
				ViewComponent view = e.view;

				// A base health of 0 or less leaves the bar empty instead of dividing by zero. For
				// example, 15 of 20 fills 0.75.
				float fillPercent = 0;
				if(enemy.data.health > 0)
				{
					fillPercent = (float)health.value / (float)enemy.data.health;
				}

				// The view controller has to be an EnemyViewController.
				EnemyViewController enemyView = view.controller as EnemyViewController;
				enemyView.healthBarFill.Fill(fillPercent);
				enemyView.healthText.text = health.value.ToString();
			}
		}
		
	}
}
