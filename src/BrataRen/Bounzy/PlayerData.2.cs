/*
 * Player state: stage level, both currency balances, stars, tournament name and badges, purchase
 * and ad flags, the commander, tutorials and chests. The commander is a nested struct, so edits to
 * a copy of it do not reach the player.
 */
using System.Collections.Generic;
namespace BrataRen.Bounzy
{
    public struct PlayerData
    {
        public int stageLevel;
        public int softCurrency;
        public int hardCurrency;
        public int previousStageIndex;
        public int stars;
        public int lastTournamentDay;
        public int highestBadge;
        public int currentTournamentBadge;
        public string tournamentPlayerName;
        public bool didChangePlayerName;
        public int userGainedNewBadge;
        public int currentTournamentEnded;
        public bool didIAP;
        public bool canSeeAds;
        public CommanderData commander;
        public TutorialData[] tutorials;
        public List<ChestData> chests;
    }
}
