/*
 * Reads the event id from the world of the game data held in the shared context, giving an empty
 * string when the world or its id is null. WorldData carries a stage and that id.
 */
using UnityEngine;
using BrataRen.Framework.Context;

namespace BrataRen.Bounzy
{
	public static class WorldUtils 
	{
		private static GameData game
		{
			get { return (GameData)Context.GetInstance().GetData("game_context", "game_data"); }
		}

        public static string GetEventId()
        {
	        return game.world == null || game.world.eventId == null ? string.Empty : game.world.eventId;
        }
	}

	public class WorldData
	{
		public StageData stage;
        public string eventId;
	}
}
