/*
 * Reads and edits the commander's unit list and derives army limits from barracks data. GetUnits
 * returns a filtered copy, so edits to that copy only reach the commander through ReplaceUnits,
 * which swaps out every unit of a type. Adding or re-levelling units builds new ones through
 * UnitFactory, using the power level of the first existing unit of the type. Unlock XP is a sum of
 * per-level costs, and GetMaxArmySize walks that sum to find how many extra units the given XP
 * allows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class UnitUtils
	{
		/// <summary>
		/// Parses unitId as an int and gives 0 when parsing fails. For example, "7" gives 7 and
		/// "abc" gives 0.
		/// </summary>
		public static int GetPowerLevel(string unitId)
		{
			int powerLevel = 0;
			int.TryParse(unitId, out powerLevel);

			return powerLevel;
		}

		/// <summary>
		/// Returns true as soon as any frontline or backside hero reports AVAILABLE. It returns
		/// false when none do, including when both arrays are empty.
		/// </summary>
		public static bool CanUpgradeHeroes()
		{
			HeroUnitData[] frontlines = HeroUnitUtils.GetHeroUnitsOfType(HeroUnitType.Frontline);
			HeroUnitData[] backsides = HeroUnitUtils.GetHeroUnitsOfType(HeroUnitType.Backside);

			for(int i=0; i<frontlines.Length; i++)
			{
				UpgradeInfo info = HeroUnitUtils.CanUpgradeHeroUnit(frontlines[i]);

				if(info == UpgradeInfo.AVAILABLE)
				{
					return true;
				}
			}

			for(int i=0; i<backsides.Length; i++)
			{
				UpgradeInfo info = HeroUnitUtils.CanUpgradeHeroUnit(backsides[i]);
				
				if(info == UpgradeInfo.AVAILABLE)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns a new list of the commander's units of this type. Removing entries from it
		/// leaves the commander's list unchanged.
		/// </summary>
		public static List<UnitData> GetUnits(UnitType type)
		{
			return PlayerUtils.GetGame().player.commander.units.Where(u => u.type == type).ToList();
		}

		/// <summary>
		/// Grows or shrinks the units of one type to match count. A count of zero or below is
		/// ignored, and so is a count that already matches.
		/// </summary>
		public static void ChangeUnitCount(UnitType type, int count)
		{
			if (count <= 0)
				return;

			List<UnitData> units = GetUnits(type);

			if(units.Count == count)
				return;

			if(units.Count < count)
			{
				// AddNewUnit reads the first existing unit of the type, so at least one must
				// already exist. For example, 3 units with a count of 5 calls it twice.
				for(int i=units.Count; i<count; i++)
				{
					AddNewUnit(type);
				}
			}
			else
			{
				// Drops entries from the front of the filtered copy, then swaps the trimmed list
				// in for all units of this type. For example, 5 units with a count of 3 keeps the
				// last 3.
				while (units.Count > count)
				{
					units.RemoveAt(0);
				}

				ReplaceUnits(type, units);
			}
		}

		/// <summary>
		/// Rebuilds every unit of the given type at the given power level and keeps their count.
		/// Units of other types are untouched, and any type other than these two does nothing.
		/// </summary>
		public static void ChangeUnitsLevel(UnitType unitType, int power)
		{
			List<UnitData> units = new List<UnitData>();
			switch(unitType)
			{
				case UnitType.Frontline:
					List<UnitData> frontlineUnits = GetUnits(UnitType.Frontline);
					for(int i=0; i<frontlineUnits.Count; i++)
					{
						units.Add(UnitFactory.CreateUnit(UnitType.Frontline, power));
					}

					ReplaceUnits(UnitType.Frontline, units);
					break;
				
				case UnitType.Backside:
					List<UnitData> backsideUnits = GetUnits(UnitType.Backside);
					for(int i=0; i<backsideUnits.Count; i++)
					{
						units.Add(UnitFactory.CreateUnit(UnitType.Backside, power));
					}

					ReplaceUnits(UnitType.Backside, units);
					break;
					
			}
		}

		/// <summary>
		/// Creates one unit at the power level of the first existing unit of that type, appends it
		/// to the commander and saves the player. For any other type, a base frontline unit is
		/// returned without being added, though the player is still saved.
		/// </summary>
		public static UnitData AddNewUnit(UnitType unitType)
		{
			List<UnitData> frontlineUnits = GetUnits(UnitType.Frontline);
			List<UnitData> backsideUnits = GetUnits(UnitType.Backside);

			UnitData newUnit = UnitFactory.CreateBaseUnit(UnitType.Frontline);
			
            switch ( unitType )
            {  
                case UnitType.Frontline:                    
					newUnit = UnitFactory.CreateUnit(unitType, frontlineUnits[0].powerLevel);
					PlayerUtils.GetGame().player.commander.units.Add(newUnit);
                    break;
                    
                case UnitType.Backside:                    
					newUnit = UnitFactory.CreateUnit(unitType, backsideUnits[0].powerLevel);
					PlayerUtils.GetGame().player.commander.units.Add(newUnit);
                    break;
                    
            }

			Debug.Log("A new unit is added to: " + unitType);

			PlayerUtils.Save();

			return newUnit;
		}

        /// <summary>
        /// Removes every unit of the type, walking backwards so RemoveAt doesn't shift entries not
        /// yet visited, then appends the new units at the end. This method does not save.
        /// </summary>
        public static void ReplaceUnits(UnitType type, List<UnitData> newUnits)
        {
            for (int i = PlayerUtils.GetGame().player.commander.units.Count - 1; i >= 0; i--)
            {
                if (PlayerUtils.GetGame().player.commander.units[i].type == type)
                {
                    PlayerUtils.GetGame().player.commander.units.RemoveAt(i);
                }
            }
            PlayerUtils.GetGame().player.commander.units.AddRange(newUnits);
        }
        
		public static int GetUnitCount()
		{
			return PlayerUtils.GetGame().player.commander.units.Count;
		}

		public static int GetUnitCount(UnitType unitType)
		{
			return GetUnits(unitType).Count;
		}

		public static int GetUnitLevel(UnitType unitType)
		{
			// Returns the level of the first unit of the type, so at least one unit of that type
			// must exist.
			return GetUnits(unitType)[0].powerLevel;
		}

		/// <summary>
		/// A slot can open only when the army isn't full, the stage is above 2 and the count is
		/// under min(floor(stage / 25 + 1) * 9 + 4, 40). For example, stage 30 gives 2 * 9 + 4 =
		/// 22. With 5 or fewer units it always opens; otherwise Range(0,100) &lt;= 15 gives a 16 in
		/// 100 chance.
		/// </summary>
		public static bool IsUnitSlotAvailable()
		{
			if( !IsUnitFull() && PlayerUtils.GetGame().player.stageLevel > 2 && 
				GetUnitCount() < System.Math.Min((int)(PlayerUtils.GetGame().player.stageLevel / 25f + 1f) * 9 + 4, 40))
            {
                // Always be able to add unit if unit count is less than or equal to 5
                if ( GetUnitCount() <= 5 ) {
                    return true;
                }
                else {                    
                    UnityEngine.Random.Range( 0, System.DateTime.Now.Millisecond );

                    int randomValue = UnityEngine.Random.Range(0,100);
                    return randomValue <= 15;
                }
            }
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// The army is full once the unit count reaches maxUnits plus the initial frontline and
		/// backside sizes, minus one.
		/// </summary>
		public static bool IsUnitFull()
		{
			return GetUnitCount() >= (PlayerUtils.GetGame().player.commander.barracks.maxUnits + PlayerUtils.GetGame().player.commander.initialFrontlineSize + PlayerUtils.GetGame().player.commander.initialBacksideSize - 1);
		}

		/// <summary>
		/// Alternates by parity: an even unit count gives Frontline and an odd count gives
		/// Backside.
		/// </summary>
		public static UnitType GetAvailableSlot()
		{
			return (GetUnitCount() % 2 == 0) ? UnitType.Frontline : UnitType.Backside;
		}

		/// <summary>
		/// Sums CalclUtils.Calculate over levels 1 to upperLimit using the barracks unlock base and
		/// modifiers. An upperLimit of 0 or below gives 0.
		/// </summary>
		public static long GetUnlockXP(int upperLimit)
		{
			long result = 0;

			Debug.Log("[GETUNLOCKXP]: XP Base: " + PlayerUtils.GetGame().player.commander.barracks.unlockXPBase + 
				"; Modifiers: " + PlayerUtils.GetGame().player.commander.barracks.unlockXPModifiers.Length);

			for(int i=1; i<=upperLimit; i++)
			{
				result += CalclUtils.Calculate(PlayerUtils.GetGame().player.commander.barracks.unlockXPBase, 
				                               PlayerUtils.GetGame().player.commander.barracks.unlockXPModifiers, i);
			}
			
			return result;
		}

		/// <summary>
		/// Counts up while the cumulative unlock XP for the current count is below xp, stopping at
		/// maxUnits, then adds the initial sizes minus one, matching the cap in IsUnitFull. For
		/// example, xp 0 stops at once, because GetUnlockXP(0) is 0. Each step recomputes the whole
		/// sum from level 1.
		/// </summary>
		public static int GetMaxArmySize(long xp)
		{
			int result = 0;
			while(result < PlayerUtils.GetGame().player.commander.barracks.maxUnits && GetUnlockXP(result) < xp)
			{
				result++;
			}
			
			return result + PlayerUtils.GetGame().player.commander.initialFrontlineSize + PlayerUtils.GetGame().player.commander.initialBacksideSize - 1; 
		}
	}
}
