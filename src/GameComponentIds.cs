/*
 * Index table for the 73 Game pool components. Each constant is a position shared by
 * componentNames and componentTypes, so Health (33) selects "Health" and HealthComponent. The
 * constants run from 0 to 72 with no gaps, in alphabetical order of name, and TotalComponents
 * holds the count. Adding or removing a component shifts every later index, so the constants, the
 * names and the types must change together.
 */
using System;

public static class GameComponentIds {

    /// <summary>
    /// These are const, so their values are copied into the code that uses them at compile time.
    /// That code keeps the numbers it was built with until it is compiled again.
    /// </summary>
    public const int AttackFastForward = 0;
    public const int AttackLine = 1;
    public const int AttackStart = 2;
    /// <summary>
    /// The type at this index is BacksideHeroUnit, without the Component suffix the other types
    /// carry. The name string still matches the constant.
    /// </summary>
    public const int BacksideHeroUnit = 3;
    public const int BossEnemy = 4;
    public const int BossLane = 5;
    public const int BringDownBalls = 6;
    public const int Chest = 7;
    public const int ChestDropped = 8;
    public const int ChestLane = 9;
    public const int Color = 10;
    public const int Commander = 11;
    public const int Damage = 12;
    public const int Dead = 13;
    public const int Djinn = 14;
    /// <summary>
    /// Names are ordered as plain text, so Djinn (14) comes before DjinnEnemy (15), and Enemy (16)
    /// follows both.
    /// </summary>
    public const int DjinnEnemy = 15;
    public const int Enemy = 16;
    public const int EnemyCount = 17;
    public const int EnemyHealthBarColor = 18;
    public const int EnemySpawnProbability = 19;
    public const int EnemyVisual = 20;
    public const int EnemyVisualInfo = 21;
    public const int EnemyWarning = 22;
    public const int FastEnemy = 23;
    public const int FastForward = 24;
    public const int FastLane = 25;
    public const int Force = 26;
    /// <summary>
    /// Like index 3, FrontlineHeroUnit maps to a type named without the Component suffix.
    /// </summary>
    public const int FrontlineHeroUnit = 27;
    public const int GameData = 28;
    public const int GameStatus = 29;
    public const int Ghost = 30;
    public const int GhostEnemy = 31;
    public const int Grid = 32;
    public const int Health = 33;
    public const int HeroUnit = 34;
    public const int HitWall = 35;
    public const int HitWave = 36;
    public const int IndicatorPosition = 37;
    public const int JuggernautRemainingDamage = 38;
    public const int JuggernautTouched = 39;
    public const int Lane = 40;
    public const int LastHit = 41;
    public const int LastPositionIndex = 42;
    public const int LastUnit = 43;
    public const int LastUnitSpawned = 44;
    public const int LightningStrikePowerUp = 45;
    public const int MeteorStrikePowerUp = 46;
    public const int NewSpawnedEnemy = 47;
    public const int NinjaDamage = 48;
    public const int NinjaHero = 49;
    public const int Node = 50;
    public const int PoisonHero = 51;
    public const int Position = 52;
    public const int Prefab = 53;
    public const int Ranged = 54;
    public const int RangedEnemy = 55;
    public const int Regenerator = 56;
    public const int RegeneratorEnemy = 57;
    public const int Scale = 58;
    public const int Score = 59;
    public const int Shield = 60;
    public const int ShieldedEnemy = 61;
    public const int SpawnAmount = 62;
    public const int SpawnLane = 63;
    public const int SpecialEnemy = 64;
    public const int SpecialEnemySpawnRatio = 65;
    public const int Speed = 66;
    public const int StormcallerHero = 67;
    public const int StrongEnemy = 68;
    public const int Tutorial = 69;
    public const int Unit = 70;
    public const int View = 71;
    public const int Wave = 72;
    /// <summary>
    /// One past the last index, 72 + 1 = 73, and equal to the length of both arrays below.
    /// </summary>
    public const int TotalComponents = 73;

    /// <summary>
    /// Names in index order, each matching its constant's identifier. For example,
    /// componentNames[Wave] is "Wave" at position 72.
    /// </summary>
    public static readonly string[] componentNames = {
        "AttackFastForward",
        "AttackLine",
        "AttackStart",
        "BacksideHeroUnit",
        "BossEnemy",
        "BossLane",
        "BringDownBalls",
        "Chest",
        "ChestDropped",
        "ChestLane",
        "Color",
        "Commander",
        "Damage",
        "Dead",
        "Djinn",
        "DjinnEnemy",
        "Enemy",
        "EnemyCount",
        "EnemyHealthBarColor",
        "EnemySpawnProbability",
        "EnemyVisual",
        "EnemyVisualInfo",
        "EnemyWarning",
        "FastEnemy",
        "FastForward",
        "FastLane",
        "Force",
        "FrontlineHeroUnit",
        "GameData",
        "GameStatus",
        "Ghost",
        "GhostEnemy",
        "Grid",
        "Health",
        "HeroUnit",
        "HitWall",
        "HitWave",
        "IndicatorPosition",
        "JuggernautRemainingDamage",
        "JuggernautTouched",
        "Lane",
        "LastHit",
        "LastPositionIndex",
        "LastUnit",
        "LastUnitSpawned",
        "LightningStrikePowerUp",
        "MeteorStrikePowerUp",
        "NewSpawnedEnemy",
        "NinjaDamage",
        "NinjaHero",
        "Node",
        "PoisonHero",
        "Position",
        "Prefab",
        "Ranged",
        "RangedEnemy",
        "Regenerator",
        "RegeneratorEnemy",
        "Scale",
        "Score",
        "Shield",
        "ShieldedEnemy",
        "SpawnAmount",
        "SpawnLane",
        "SpecialEnemy",
        "SpecialEnemySpawnRatio",
        "Speed",
        "StormcallerHero",
        "StrongEnemy",
        "Tutorial",
        "Unit",
        "View",
        "Wave"
    };

    /// <summary>
    /// Types in the same index order, all from one namespace. For example, componentTypes[12] is
    /// DamageComponent, matching Damage and "Damage".
    /// </summary>
    public static readonly Type[] componentTypes = {
        typeof(BrataRen.Bounzy.AttackFastForwardComponent),
        typeof(BrataRen.Bounzy.AttackLineComponent),
        typeof(BrataRen.Bounzy.AttackStartComponent),
        typeof(BrataRen.Bounzy.BacksideHeroUnit),
        typeof(BrataRen.Bounzy.BossEnemyComponent),
        typeof(BrataRen.Bounzy.BossLaneComponent),
        typeof(BrataRen.Bounzy.BringDownBallsComponent),
        typeof(BrataRen.Bounzy.ChestComponent),
        typeof(BrataRen.Bounzy.ChestDroppedComponent),
        typeof(BrataRen.Bounzy.ChestLaneComponent),
        typeof(BrataRen.Bounzy.ColorComponent),
        typeof(BrataRen.Bounzy.CommanderComponent),
        typeof(BrataRen.Bounzy.DamageComponent),
        typeof(BrataRen.Bounzy.DeadComponent),
        typeof(BrataRen.Bounzy.DjinnComponent),
        typeof(BrataRen.Bounzy.DjinnEnemyComponent),
        typeof(BrataRen.Bounzy.EnemyComponent),
        typeof(BrataRen.Bounzy.EnemyCountComponent),
        typeof(BrataRen.Bounzy.EnemyHealthBarColorComponent),
        typeof(BrataRen.Bounzy.EnemySpawnProbabilityComponent),
        typeof(BrataRen.Bounzy.EnemyVisualComponent),
        typeof(BrataRen.Bounzy.EnemyVisualInfoComponent),
        typeof(BrataRen.Bounzy.EnemyWarningComponent),
        typeof(BrataRen.Bounzy.FastEnemyComponent),
        typeof(BrataRen.Bounzy.FastForwardComponent),
        typeof(BrataRen.Bounzy.FastLaneComponent),
        typeof(BrataRen.Bounzy.ForceComponent),
        typeof(BrataRen.Bounzy.FrontlineHeroUnit),
        typeof(BrataRen.Bounzy.GameDataComponent),
        typeof(BrataRen.Bounzy.GameStatusComponent),
        typeof(BrataRen.Bounzy.GhostComponent),
        typeof(BrataRen.Bounzy.GhostEnemyComponent),
        typeof(BrataRen.Bounzy.GridComponent),
        typeof(BrataRen.Bounzy.HealthComponent),
        typeof(BrataRen.Bounzy.HeroUnitComponent),
        typeof(BrataRen.Bounzy.HitWallComponent),
        typeof(BrataRen.Bounzy.HitWaveComponent),
        typeof(BrataRen.Bounzy.IndicatorPositionComponent),
        typeof(BrataRen.Bounzy.JuggernautRemainingDamageComponent),
        typeof(BrataRen.Bounzy.JuggernautTouchedComponent),
        typeof(BrataRen.Bounzy.LaneComponent),
        typeof(BrataRen.Bounzy.LastHitComponent),
        typeof(BrataRen.Bounzy.LastPositionIndexComponent),
        typeof(BrataRen.Bounzy.LastUnitComponent),
        typeof(BrataRen.Bounzy.LastUnitSpawnedComponent),
        typeof(BrataRen.Bounzy.LightningStrikePowerUpComponent),
        typeof(BrataRen.Bounzy.MeteorStrikePowerUpComponent),
        typeof(BrataRen.Bounzy.NewSpawnedEnemyComponent),
        typeof(BrataRen.Bounzy.NinjaDamageComponent),
        typeof(BrataRen.Bounzy.NinjaHeroComponent),
        typeof(BrataRen.Bounzy.NodeComponent),
        typeof(BrataRen.Bounzy.PoisonHeroComponent),
        typeof(BrataRen.Bounzy.PositionComponent),
        typeof(BrataRen.Bounzy.PrefabComponent),
        typeof(BrataRen.Bounzy.RangedComponent),
        typeof(BrataRen.Bounzy.RangedEnemyComponent),
        typeof(BrataRen.Bounzy.RegeneratorComponent),
        typeof(BrataRen.Bounzy.RegeneratorEnemyComponent),
        typeof(BrataRen.Bounzy.ScaleComponent),
        typeof(BrataRen.Bounzy.ScoreComponent),
        typeof(BrataRen.Bounzy.ShieldComponent),
        typeof(BrataRen.Bounzy.ShieldedEnemyComponent),
        typeof(BrataRen.Bounzy.SpawnAmountComponent),
        typeof(BrataRen.Bounzy.SpawnLaneComponent),
        typeof(BrataRen.Bounzy.SpecialEnemyComponent),
        typeof(BrataRen.Bounzy.SpecialEnemySpawnRatioComponent),
        typeof(BrataRen.Bounzy.SpeedComponent),
        typeof(BrataRen.Bounzy.StormcallerHeroComponent),
        typeof(BrataRen.Bounzy.StrongEnemyComponent),
        typeof(BrataRen.Bounzy.TutorialComponent),
        typeof(BrataRen.Bounzy.UnitComponent),
        typeof(BrataRen.Bounzy.ViewComponent),
        typeof(BrataRen.Bounzy.WaveComponent)
    };
}
