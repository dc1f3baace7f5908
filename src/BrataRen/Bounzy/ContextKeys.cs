/*
 * String keys naming the game context and the game, event and store data; each value is lowercase
 * with underscores.
 */
namespace BrataRen.Bounzy
{
    public static class ContextKeys
    {
        /// <summary>
        /// Game context
        /// </summary>
        public const string GAME_CONTEXT = "game_context";

        /// <summary>
        /// Data used and handled by GameController.
        /// </summary>
        public const string GAME_DATA = "game_data";

        /// <summary>
        /// Data on event.
        /// </summary>
        public const string EVENT_DATA = "event_data";

        /// <summary>
        /// Data on store.
        /// </summary>
        public const string STORE_DATA = "store_data";
    }
}
