/*
 * Pairs a game action's type name with its GameSparks request data, ready to pass to
 * IGameAction.Do.
 */
using System;

using GameSparks.Core;

namespace BrataRen.Framework.Services.GameBackend.GameAction
{
	public class GameActionRequest 
	{
		public String Type;
		public GSRequestData Data;

		public GameActionRequest ( String type, GSRequestData data )
		{
			Type = type;
			Data = data;
		}
	}
}
