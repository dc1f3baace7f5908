/*
 * Assembles a GameData from the player data and hero unit array loaded by the player and hero
 * utilities.
 */
namespace BrataRen.Bounzy
{
  public static class GameFactory
  {
    public static GameData Create()
    {
      PlayerData playerData = PlayerUtils.Load();      
      HeroUnitData[] unitData = HeroUnitUtils.Load();

      GameData data = new GameData
      {
        player = playerData,
        heroUnits = unitData
      };

      return data;
    }
  }
}
