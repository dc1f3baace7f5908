/*
 * Root save container that groups the player, world and hero unit data.
 */
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public class GameData
    {
        public PlayerData player;
        public WorldData world;

        public HeroUnitData [] heroUnits;
    }
}
