/*
 * Creates the game pool's starting entities at start-up and then enables the power-up buttons. The
 * entities are game data, the commander with maximum wall health and an empty damage list, a
 * status entity at ENEMIES_SPAWNING with zero score and last hit, a 6 by 10 grid and a zero spawn
 * amount.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;
namespace BrataRen.Bounzy
{
    public class InitializeGameSystem : IInitializeSystem, ISetPool
    {
        Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            pool.CreateEntity().AddGameData(Vector3.zero);
            pool.CreateEntity().IsCommander(true).AddHealth(PlayerUtils.GetWallMaxHealth(), new List<Damage>()).AddHitWave(0);
            pool.CreateEntity().AddGameStatus(GameStatus.ENEMIES_SPAWNING).AddScore(0).AddLastHit(0);
            pool.CreateEntity().AddGrid(new Size(6, 10), new Entity[6, 10]);
            pool.CreateEntity().AddSpawnAmount(0);

            UiUtils.EnablePowerUpButtons();
        }
    }
}
