using System.Collections.Generic;
using BrataRen.Bounzy;
using Entitas;
using Xunit;

namespace Game.Tests
{
    // The Entitas rules the turn cycle rests on, through the game's own pools, matchers and GameStatus.
    public class EntitasRulesTests
    {
        // Records the status each time the GameStatus trigger fires; on Initialize it adds the first status.
        class StatusRecorder : IReactiveSystem, IInitializeSystem, ISetPool
        {
            Pool pool;
            public readonly List<GameStatus> seen = new List<GameStatus>();
            public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
            public void SetPool(Pool pool) { this.pool = pool; }
            public void Initialize() { pool.CreateEntity().AddGameStatus(GameStatus.ENEMIES_SPAWNING); }
            public void Execute(List<Entity> entities) { seen.Add(pool.gameStatus.value); }
        }

        [Fact]
        public void StatusAddedInInitializeAndEveryReplaceReachReactiveSystems()
        {
            var pool = Pools.CreateGamePool();
            var recorder = new StatusRecorder();
            var systems = new Feature("Systems").Add(pool.CreateSystem(recorder)).Add(pool.CreateSystem(new GameStatusSystem()));
            systems.Initialize();
            systems.Execute();
            Assert.Equal(new[] { GameStatus.ENEMIES_SPAWNING }, recorder.seen);

            // GameStatusSystem replaces the status inside its own Execute: one step per frame.
            pool.ReplaceGameStatus(GameStatus.ENEMIES_MOVE_COMPLETE);
            systems.Execute();
            Assert.Equal(GameStatus.ENEMIES_ATTACK_OVER, pool.gameStatus.value);
            systems.Execute();
            Assert.Equal(GameStatus.WAITING_INPUT, pool.gameStatus.value);
            systems.Execute();
            systems.Execute();
            // Replacing with the same value still triggers.
            pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
            systems.Execute();
            Assert.Equal(new[] { GameStatus.ENEMIES_SPAWNING, GameStatus.ENEMIES_MOVE_COMPLETE, GameStatus.ENEMIES_ATTACK_OVER,
                GameStatus.WAITING_INPUT, GameStatus.WAITING_INPUT }, recorder.seen);
        }

        [Fact]
        public void GetEntitiesIsASnapshotAndEqualMatchersShareAGroup()
        {
            var pool = Pools.CreateGamePool();
            var dead = pool.GetGroup(GameMatcher.Dead);
            Assert.Null(dead.GetSingleEntity());
            for (int i = 0; i < 3; i++)
                pool.CreateEntity().IsDead(true);
            Assert.Throws<GroupSingleEntityException>(() => dead.GetSingleEntity());

            var snapshot = dead.GetEntities();
            foreach (var e in snapshot)
                pool.DestroyEntity(e);
            Assert.Equal(3, snapshot.Length);
            Assert.Equal(0, dead.count);
            Assert.Same(pool.GetGroup(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)),
                pool.GetGroup(Matcher.AnyOf(GameMatcher.HeroUnit, GameMatcher.Unit)));
        }

        [Fact]
        public void ResetLeavesNoSingleEntityForTheNextGame()
        {
            var pools = new Pools();
            pools.SetAllPools();
            var game = pools.game;
            game.ReplaceGameStatus(GameStatus.PLAYER_ATTACKING);
            game.CreateEntity().IsCommander(true).Retain(this);   // still held, as a view link may be

            foreach (var pool in pools.allPools)
            {
                pool.ClearGroups();
                pool.ClearComponentPools();
                pool.Reset();
            }

            Assert.False(game.hasGameStatus);
            Assert.Null(game.commanderEntity);
            Assert.Equal(0, game.count);
            game.CreateEntity().AddGameStatus(GameStatus.ENEMIES_SPAWNING);
            game.CreateEntity().IsCommander(true);
            Assert.Equal(GameStatus.ENEMIES_SPAWNING, game.gameStatus.value);
            Assert.True(game.isCommander);
        }
    }
}
