/*
 * Keeps the shared grid's cell array and each entity's Node component in step. Placement builds a
 * rectangle of cells from an origin and a size, checks bounds and vacancy, then writes the entity
 * into every cell and stores those cells on the Node. Removal clears the cells and resets the Node
 * to origin (-1,-1) with no cells. The remaining helpers scan the grid for neighbors, for the
 * bottom-most occupant of a column, or for an empty lane.
 */
using System.Collections.Generic;
using Entitas;
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class GridUtils
	{
		/// <summary>
		/// Returns true only when every cell of the rectangle is inside the grid and empty. Bounds
		/// are checked before the array is read. A zero-area size yields no cells and returns true.
		/// </summary>
		public static bool CanPlace (Pool pool, Index origin, Size size)
		{
			GridComponent grid = pool.grid;
			var indices = GetIndices(origin, size);
	
			foreach (var index in indices)
			{
				if (!IsInBounds(pool, index))
				{
					return false;
				}
				if (grid.nodes[index.x, index.y] != null)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// When CanPlace fails nothing changes, the Node included, and the caller gets no signal.
		/// </summary>
		public static void Place (Pool pool, Entity entity, Index origin, Size size)
		{
			if (CanPlace(pool, origin, size))
			{
				GridComponent grid = pool.grid;
				NodeComponent node = entity.node;
	
				Index[] indices = GetIndices(origin, size);
	
				node.origin = origin;
				node.indices = indices;
	
				foreach (var index in indices)
				{
					grid.nodes[index.x, index.y] = entity;
				}
			}
		}

		/// <summary>
		/// Skips both checks and overwrites any occupant; a cell outside the array throws. The
		/// overwritten entity still lists those cells on its own Node.
		/// </summary>
		public static void ForcePlace(Pool pool, Entity entity, Index origin, Size size)
		{
			GridComponent grid = pool.grid;
			NodeComponent node = entity.node;
			
			Index[] indices = GetIndices(origin, size);
			
			node.origin = origin;
			node.indices = indices;
			
			foreach (var index in indices)
			{
				grid.nodes[index.x, index.y] = entity;
			}
		}
		
		/// <summary>
		/// Clears every cell listed on the Node, even one that another entity has since been
		/// written into, for example by ForcePlace.
		/// </summary>
		public static void Remove (Pool pool, Entity entity)
		{
			GridComponent grid = pool.grid;
			NodeComponent node = entity.node;

			foreach (Index index in node.indices)
			{
				grid.nodes[index.x, index.y] = null;
			}
			
			node.origin = new Index(-1, -1);
			node.indices = new Index[0];
		}

		/// <summary>
		/// Like Remove, but clears only cells that still point at this entity, so an occupant
		/// written over it keeps its cells.
		/// </summary>
		public static void RemoveSelf (Pool pool, Entity entity)
		{
			GridComponent grid = pool.grid;
			NodeComponent node = entity.node;
			
			foreach (Index index in node.indices)
			{
				if (grid.nodes[index.x, index.y] == entity)
				{
					grid.nodes[index.x, index.y] = null;
				}
			}
			
			node.origin = new Index(-1, -1);
			node.indices = new Index[0];
		}

		public static bool IsInBounds(Pool pool, Index index)
		{
			GridComponent grid = pool.grid;

			return index.x >= 0 && index.x < grid.size.width 
				&& index.y >= 0 && index.y < grid.size.height;
		}

		/// <summary>
		/// Returns the largest y among the entity's cells, which is its lowest row on screen
		/// because world y falls as the row grows. With no cells it returns int.MinValue.
		/// </summary>
		public static int GetBottomIndexY(Entity entity)
		{
			int value = int.MinValue;
					
			foreach(Index i in entity.node.indices)
			{
				if(i.y > value)
					value = i.y;
			}

			return value;
		}
		
		/// <summary>
		/// Lists cells row by row. Origin (2,3) with size 2x2 gives (2,3), (3,3), (2,4), (3,4).
		/// </summary>
		public static Index[] GetIndices(Index origin, Size size)
		{
			int totalSize = size.width * size.height;
			int count = 0;
			Index[] indices = new Index[totalSize];
				
			for (int i = 0; i < size.height; i++)
			{
				for (int j = 0; j < size.width; j++)
				{
					indices[count++] = new Index(origin.x + j, origin.y + i);
				}
			}

			return indices;
		}
		
		/// <summary>
		/// Collects the distinct occupants of the square of radius size around origin, clamped to
		/// the array and including the origin cell. An entity covering several cells is listed
		/// once.
		/// </summary>
		public static Entity[] GetNeighbors(Pool pool, Index origin, int size)
		{
			List<Entity> neighbors = new List<Entity>();

			int maxY = Math.Min(pool.grid.nodes.GetLength(1) - 1, origin.y + size);
			int minY = Math.Max(0, origin.y - size);
			int maxX = Math.Min(pool.grid.nodes.GetLength(0) - 1, origin.x + size);
			int minX = Math.Max(0, origin.x - size);

			for (int i = minY; i <= maxY; i++)
			{
				for (int j = minX; j <= maxX; j++)
				{

					if (pool.grid.nodes[j, i] != null && neighbors.IndexOf(pool.grid.nodes[j,i]) == -1)
					{
						neighbors.Add(pool.grid.nodes[j, i]);
					}
				}
			}

			return neighbors.ToArray();
		}
		
		/// <summary>
		/// Scans column x from row 9 up to row 1 and returns the occupant nearest the bottom; row 0
		/// is never checked.
		/// </summary>
		public static Entity GetFirstEnemy(Pool pool, int x)
		{
			for(int i = 9; i >= 1; i--)
			{
				if(pool.grid.nodes[x, i] != null)
				{
					return pool.grid.nodes[x, i];
				}
			}
			
			return null;
		}

		/// <summary>
		/// Uses the same scan as GetFirstEnemy but returns the world position of the found cell
		/// with z set to 0. An empty column gives Vector3.zero.
		/// </summary>
		public static Vector3 GetFirstEnemyPosition(Pool pool, int x)
		{
			for(int i = 9; i >= 1; i--)
			{
				if(pool.grid.nodes[x, i] != null)
				{
					Entity entity = pool.grid.nodes[x, i];
					Index entityIndex = new Index(x, i);
					return new Vector3(GridSystem.GetWorldGridPosition(new Index[]{ entityIndex }).x, GridSystem.GetWorldGridPosition(new Index[]{ entityIndex }).y, 0);
				}
			}

			return Vector3.zero;
		}

		/// <summary>
		/// Reads the game pool from Pools.sharedInstance and returns false when it is missing.
		/// Otherwise it returns true only if every row from 1 down is empty in that lane; row 0 is
		/// ignored.
		/// </summary>
		public static bool IsLaneClear(int lane)
		{
			if(Pools.sharedInstance == null ||Pools.sharedInstance.game == null)
				return false;
			Pool pool = Pools.sharedInstance.game;
			
			for(int i = 1; i < pool.grid.nodes.GetLength(1); i++)
			{
				if(pool.grid.nodes[lane, i] != null)
				{
					return false;
				}
			}
			return true;
		}
	}
}
