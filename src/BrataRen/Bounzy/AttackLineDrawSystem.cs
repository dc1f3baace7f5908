/*
 * Turns finger input during WAITING_INPUT into an aiming preview and an attack start. A finger
 * down outside the GUI begins drawing, finger-set events record positions for smoothing, and drags
 * redraw the preview. A finger up hides the lines and, if it happens inside the game area, sets
 * the AttackStart flag. Drawing casts a capsule from the mage toward the averaged finger position
 * and bounces it off colliders. Each AttackLine entity draws one segment, so the number of those
 * entities caps how many bounces are shown.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using yunCore;

namespace BrataRen.Bounzy
{
	//这个AttackLineSystem 主要考虑到攻击线存在一些反弹这会有攻击线数量的数值需求。所以实现了对攻击线的存储对象的创建规划。
	public class AttackLineDrawSystem : IMultiReactiveSystem, ISetPools, ITearDownSystem
	{
	    private Pool gamePool;
	    private Pool commonPool;
		private Group attackLines;

		private List<Vector3> screenPositions;
		private Vector3 startPoint;
		private bool isDrawing;
		/// <summary>
		/// Size of the capsule swept for each segment. Half its width, 0.555, offsets the arrowhead
		/// and the next segment's start from each hit point.
		/// </summary>
		private Vector2 capsuleSize = new Vector2 (1.11f, 1.11f);

		public TriggerOnEvent[] triggers
		{
			get
			{
				return new[] {
					InputMatcher.FingerDown.OnEntityAdded (),
					InputMatcher.FingerDrag.OnEntityAdded (),
					InputMatcher.FingerSet.OnEntityAdded (),
					InputMatcher.FingerUp.OnEntityAdded ()
				};
			}
		}

		public void SetPools (Pools pools)
		{
			this.gamePool = pools.game;
			this.commonPool = pools.common;

			attackLines = gamePool.GetGroup (GameMatcher.AttackLine);
		}

		public void Execute (List<Entity> entities)
		{
			foreach (var e in entities)
			{
				if (gamePool.gameStatus.value == GameStatus.WAITING_INPUT)
				{
					if (e.hasFingerDown && e.isOnGUI == false)
					{
						isDrawing = true;
						// Each new press starts a fresh position history, so positions from an
						// earlier drag never bias the aim.
						screenPositions = new List<Vector3>();
						// A press outside the game area still arms drawing but records nothing. A
						// later drag then stays hidden until a finger set inside the area adds a
						// position.
						if (isDrawing && e.isInsideGameArea)
						{
							ToggleAttackLines (e.isInsideGameArea);
							RecordScreenPosition (e.fingerDown.finger.ScreenPosition);
							Draw ();
						}
					}
					if (e.hasFingerUp && isDrawing)
					{
						ToggleAttackLines (false);
						isDrawing = false;
						if (e.isInsideGameArea)
						{
							// A release outside the game area hides the lines without launching
							// the attack.
							gamePool.isAttackStart = true;
						}
					}
					if (e.hasFingerDrag && isDrawing)
					{
						// Requiring at least one recorded position keeps GetScreenPosition from
						// averaging an empty list.
						ToggleAttackLines (e.isInsideGameArea && screenPositions.Count > 0);
						if (e.isInsideGameArea && screenPositions.Count > 0)
						{
							Draw ();
						}
					}
					if (e.hasFingerSet && isDrawing && e.isInsideGameArea)
					{
						RecordScreenPosition (e.fingerSet.finger.ScreenPosition);
					}
				}
			}
		}

		//绘制攻击线
		public void Draw ()
		{
			// The aim is taken in screen space: the averaged finger position minus the start point
			// projected through the main camera. Its normalized form is stored in
			// gameData.attackDirection.
			startPoint = commonPool.magePosition.position + Constants.ATTACK_LINE_DIFF;
			Vector3 direction = GetScreenPosition () - Camera.main.WorldToScreenPoint (startPoint);
			gamePool.gameData.attackDirection = direction.normalized;

			bool canContinue = true;

			foreach (Entity e in attackLines.GetEntities())
			{
				if (canContinue)
				{
					// The cast angle is the z rotation that turns up onto the direction, so the
					// vertical capsule points along the line. No distance is passed, so the cast
					// uses Physics2D's unlimited default.
					RaycastHit2D hit = Physics2D.CapsuleCast (startPoint, capsuleSize, CapsuleDirection2D.Vertical,
						Quaternion.FromToRotation (Vector3.up, direction).eulerAngles.z, direction);

					//绘制箭头
					if (hit.collider != null)
					{
						var pos = (Vector3)hit.centroid;
						startPoint.z = 12f;
						pos.z = 12f;

						//绘制箭头
						e.attackLine.controller.Toggle (true);
						e.attackLine.controller.Draw (startPoint, pos, (Vector3)((Vector2)direction.normalized * capsuleSize.x * 0.5f));

						//获取碰撞点和碰撞面向量，继续绘制
						direction = Vector3.Reflect (direction, (Vector3)hit.normal);
						startPoint = pos + direction.normalized * capsuleSize.x * 0.5f;

						//如果击中墙体就终止攻击线绘制
						if (hit.collider.CompareTag ("AttackLineWall"))
						{
							// A collider tagged AttackLineWall ends the preview at this segment,
							// and so does a cast that hits nothing. Every later entity's line is
							// then hidden.
							canContinue = false;
						}
					}
					else
					{
						canContinue = false;
					}
				}
				else
				{
					e.attackLine.controller.Toggle (false);
				}
			}
		}

		public void ToggleAttackLines (bool value)
		{
			foreach(Entity e in attackLines.GetEntities())
			{
				e.attackLine.controller.Toggle (value);
			}
		}

		private void RecordScreenPosition (Vector3 position)
		{
			screenPositions.Add (position);

			// Keeps only the latest Constants.INPUT_SMOOTHING positions, dropping the oldest
			// first.
			if (screenPositions.Count > Constants.INPUT_SMOOTHING)
			{
				screenPositions.RemoveAt (0);
			}
		}

		/// <summary>
		/// Plain mean of the recorded positions; for example, (100, 200) and (120, 220) give (110,
		/// 210).
		/// </summary>
		private Vector3 GetScreenPosition ()
		{
			Vector3 position = Vector3.zero;
			for (int i=0; i<screenPositions.Count; i++)
			{
				position += screenPositions [i];
			}
			return position * (1f / screenPositions.Count);
		}

		/// <summary>
		/// Unlinks each attack-line object from its entity, walking the group from the end.
		/// </summary>
		public void TearDown ()
		{
			if (attackLines != null)
			{
				var temp = attackLines.GetEntities();
				for (int i = temp.Length - 1; i >= 0; i--)
				{
					if (temp[i] != null && temp[i].attackLine != null)
					{
						temp[i].attackLine.controller.gameObject.Unlink();
					}
				}
			}
		}
	}
}
