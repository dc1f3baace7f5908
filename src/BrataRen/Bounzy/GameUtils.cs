/*
 * Exposes the shared GameData by casting the context's game_context/game_data entry on every read.
 */
using BrataRen.Framework.Context;

namespace BrataRen.Bounzy
{
    public static class GameUtils
    {
        public static GameData game
        {
            get
            {
                return (GameData)Context.GetInstance().GetData("game_context", "game_data");
            }
        }
    }
}
