/*
 * Provides one shared query object per kind of game data, each selecting the entities that hold a
 * single component index from 0 to 72. Every public property reads its own static field. On the
 * first read it builds an all-of query for its index, attaches the shared component name table so
 * the query prints readable names, stores the query, and returns that same object on every later
 * read. No property depends on another, and none has to be read before another. The only state
 * they share is the name table from GameComponentIds, which every query receives.
 */
using Entitas;

/// <summary>
/// Holds only static members, so there is nothing to construct. All 73 properties follow one
/// pattern and differ only in the field they cache and the index they pass. The indices rise by one
/// in alphabetical order of the property names, from AttackFastForward at 0 to Wave at 72, with
/// none skipped or used twice, so no two properties select by the same index.
/// </summary>
public class GameMatcher {

    /// <summary>
    /// Stays null until AttackFastForward is first read, then holds the one matcher returned from
    /// then on; nothing in this class clears it, so it lasts as long as the class's static data
    /// does.
    /// </summary>
    static Entitas.IMatcher _matcherAttackFastForward;

    public static Entitas.IMatcher AttackFastForward {
        // Only the first read pays for building the matcher; each later read is a null test and a
        // field load, so callers can read the property repeatedly without allocating.
        get {
            // A non-null field means construction has finished, because the field is written only
            // as the last step of this branch.
            if (_matcherAttackFastForward == null) {
                // An entity matches when it holds the component at index 0, whatever else it holds
                // or lacks. The cast reaches the concrete Matcher so its componentNames member can
                // be set, since the returned interface does not expose it.
                var matcher = (Matcher)Matcher.AllOf(0);
                // Lets the matcher print component names instead of bare numbers when turned into
                // text; for this matcher the name shown is componentNames[0], so the table order
                // has to agree with the indices used here.
                matcher.componentNames = GameComponentIds.componentNames;
                // Building in a local and storing last means the cached field never holds a
                // matcher whose names are not yet attached.
                _matcherAttackFastForward = matcher;
            }

            // Every caller gets the same reference, so two reads of AttackFastForward always
            // compare equal by reference as well as by value.
            return _matcherAttackFastForward;
        }
    }

    static Entitas.IMatcher _matcherAttackLine;

    public static Entitas.IMatcher AttackLine {
        get {
            if (_matcherAttackLine == null) {
                // Index 1 here has to name the same component as position 1 in
                // GameComponentIds.componentNames; if the two disagree, the matcher still selects
                // by index 1 but prints the wrong name.
                var matcher = (Matcher)Matcher.AllOf(1);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherAttackLine = matcher;
            }

            return _matcherAttackLine;
        }
    }

    static Entitas.IMatcher _matcherAttackStart;

    public static Entitas.IMatcher AttackStart {
        get {
            if (_matcherAttackStart == null) {
                // The matchers at 0, 1 and 2 are independent: an entity holding only index 2 is
                // selected by AttackStart but by neither AttackFastForward nor AttackLine.
                var matcher = (Matcher)Matcher.AllOf(2);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherAttackStart = matcher;
            }

            return _matcherAttackStart;
        }
    }

    static Entitas.IMatcher _matcherBacksideHeroUnit;

    public static Entitas.IMatcher BacksideHeroUnit {
        get {
            if (_matcherBacksideHeroUnit == null) {
                // Selecting index 3 does not also require index 34, the one HeroUnit uses, so an
                // entity holding 3 alone is matched here and not by HeroUnit.
                var matcher = (Matcher)Matcher.AllOf(3);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherBacksideHeroUnit = matcher;
            }

            return _matcherBacksideHeroUnit;
        }
    }

    static Entitas.IMatcher _matcherBossEnemy;

    public static Entitas.IMatcher BossEnemy {
        get {
            if (_matcherBossEnemy == null) {
                // An entity holding both 4 and 16 is matched by this matcher and by Enemy at once,
                // since each checks only its own index; being in one never excludes an entity from
                // the other.
                var matcher = (Matcher)Matcher.AllOf(4);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherBossEnemy = matcher;
            }

            return _matcherBossEnemy;
        }
    }

    static Entitas.IMatcher _matcherBossLane;

    public static Entitas.IMatcher BossLane {
        get {
            if (_matcherBossLane == null) {
                // Index 5 is separate from the 40 used by Lane, so BossLane selects no entity that
                // lacks index 5, even one that holds 40.
                var matcher = (Matcher)Matcher.AllOf(5);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherBossLane = matcher;
            }

            return _matcherBossLane;
        }
    }

    static Entitas.IMatcher _matcherBringDownBalls;

    public static Entitas.IMatcher BringDownBalls {
        get {
            if (_matcherBringDownBalls == null) {
                // On first read this allocates one matcher for index 6; the null test keeps that
                // count at one from then on.
                var matcher = (Matcher)Matcher.AllOf(6);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherBringDownBalls = matcher;
            }

            return _matcherBringDownBalls;
        }
    }

    static Entitas.IMatcher _matcherChest;

    public static Entitas.IMatcher Chest {
        get {
            if (_matcherChest == null) {
                var matcher = (Matcher)Matcher.AllOf(7);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherChest = matcher;
            }

            return _matcherChest;
        }
    }

    static Entitas.IMatcher _matcherChestDropped;

    public static Entitas.IMatcher ChestDropped {
        get {
            if (_matcherChestDropped == null) {
                // An entity with index 8 but not 7 is still selected, because AllOf(8) checks
                // index 8 alone; a query for both would need Matcher.AllOf(7, 8), which this class
                // does not cache.
                var matcher = (Matcher)Matcher.AllOf(8);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherChestDropped = matcher;
            }

            return _matcherChestDropped;
        }
    }

    static Entitas.IMatcher _matcherChestLane;

    public static Entitas.IMatcher ChestLane {
        get {
            if (_matcherChestLane == null) {
                var matcher = (Matcher)Matcher.AllOf(9);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherChestLane = matcher;
            }

            return _matcherChestLane;
        }
    }

    static Entitas.IMatcher _matcherColor;

    public static Entitas.IMatcher Color {
        get {
            if (_matcherColor == null) {
                var matcher = (Matcher)Matcher.AllOf(10);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherColor = matcher;
            }

            return _matcherColor;
        }
    }

    static Entitas.IMatcher _matcherCommander;

    public static Entitas.IMatcher Commander {
        get {
            if (_matcherCommander == null) {
                // Like every property here, Commander only reads whether index 11 is present;
                // building or reading the matcher adds, removes or changes no component on any
                // entity.
                var matcher = (Matcher)Matcher.AllOf(11);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCommander = matcher;
            }

            return _matcherCommander;
        }
    }

    static Entitas.IMatcher _matcherDamage;

    public static Entitas.IMatcher Damage {
        get {
            if (_matcherDamage == null) {
                // Index 12 is distinct from 48, used by NinjaDamage, and 38, used by
                // JuggernautRemainingDamage, so an entity holding only one of those is not
                // selected here.
                var matcher = (Matcher)Matcher.AllOf(12);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    static Entitas.IMatcher _matcherDead;

    public static Entitas.IMatcher Dead {
        get {
            if (_matcherDead == null) {
                var matcher = (Matcher)Matcher.AllOf(13);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDead = matcher;
            }

            return _matcherDead;
        }
    }

    static Entitas.IMatcher _matcherDjinn;

    public static Entitas.IMatcher Djinn {
        get {
            if (_matcherDjinn == null) {
                var matcher = (Matcher)Matcher.AllOf(14);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDjinn = matcher;
            }

            return _matcherDjinn;
        }
    }

    static Entitas.IMatcher _matcherDjinnEnemy;

    public static Entitas.IMatcher DjinnEnemy {
        get {
            if (_matcherDjinnEnemy == null) {
                // Djinn at 14 and DjinnEnemy at 15 sit next to each other only because of name
                // order; neither matcher requires the other's index, and neither requires the 16
                // that Enemy checks.
                var matcher = (Matcher)Matcher.AllOf(15);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDjinnEnemy = matcher;
            }

            return _matcherDjinnEnemy;
        }
    }

    static Entitas.IMatcher _matcherEnemy;

    public static Entitas.IMatcher Enemy {
        get {
            if (_matcherEnemy == null) {
                // Entities selected by the other enemy matchers, such as GhostEnemy at 31 or
                // RangedEnemy at 55, are matched here only if they also hold index 16; nothing in
                // this class adds that index for them.
                var matcher = (Matcher)Matcher.AllOf(16);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemy = matcher;
            }

            return _matcherEnemy;
        }
    }

    static Entitas.IMatcher _matcherEnemyCount;

    public static Entitas.IMatcher EnemyCount {
        get {
            if (_matcherEnemyCount == null) {
                // An entity with no components matches none of these matchers, since each one
                // requires a single index to be present; for EnemyCount that index is 17.
                var matcher = (Matcher)Matcher.AllOf(17);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemyCount = matcher;
            }

            return _matcherEnemyCount;
        }
    }

    static Entitas.IMatcher _matcherEnemyHealthBarColor;

    public static Entitas.IMatcher EnemyHealthBarColor {
        get {
            if (_matcherEnemyHealthBarColor == null) {
                // This selects by index 18, not the 10 used by Color, so an entity holding only
                // one of those two indices is matched by just one of the two matchers.
                var matcher = (Matcher)Matcher.AllOf(18);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemyHealthBarColor = matcher;
            }

            return _matcherEnemyHealthBarColor;
        }
    }

    static Entitas.IMatcher _matcherEnemySpawnProbability;

    public static Entitas.IMatcher EnemySpawnProbability {
        get {
            if (_matcherEnemySpawnProbability == null) {
                var matcher = (Matcher)Matcher.AllOf(19);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemySpawnProbability = matcher;
            }

            return _matcherEnemySpawnProbability;
        }
    }

    static Entitas.IMatcher _matcherEnemyVisual;

    public static Entitas.IMatcher EnemyVisual {
        get {
            if (_matcherEnemyVisual == null) {
                var matcher = (Matcher)Matcher.AllOf(20);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemyVisual = matcher;
            }

            return _matcherEnemyVisual;
        }
    }

    static Entitas.IMatcher _matcherEnemyVisualInfo;

    public static Entitas.IMatcher EnemyVisualInfo {
        get {
            if (_matcherEnemyVisualInfo == null) {
                // EnemyVisual at 20 and EnemyVisualInfo at 21 are separate checks; reading one
                // never returns the other's cached object, because each has its own field.
                var matcher = (Matcher)Matcher.AllOf(21);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemyVisualInfo = matcher;
            }

            return _matcherEnemyVisualInfo;
        }
    }

    static Entitas.IMatcher _matcherEnemyWarning;

    public static Entitas.IMatcher EnemyWarning {
        get {
            if (_matcherEnemyWarning == null) {
                var matcher = (Matcher)Matcher.AllOf(22);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEnemyWarning = matcher;
            }

            return _matcherEnemyWarning;
        }
    }

    static Entitas.IMatcher _matcherFastEnemy;

    public static Entitas.IMatcher FastEnemy {
        get {
            if (_matcherFastEnemy == null) {
                // Four names contain Fast and sit at 0, 23, 24 and 25; an entity holding 24 is
                // selected by FastForward alone among them, unless it also holds one of the other
                // three indices.
                var matcher = (Matcher)Matcher.AllOf(23);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFastEnemy = matcher;
            }

            return _matcherFastEnemy;
        }
    }

    static Entitas.IMatcher _matcherFastForward;

    public static Entitas.IMatcher FastForward {
        get {
            if (_matcherFastForward == null) {
                var matcher = (Matcher)Matcher.AllOf(24);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFastForward = matcher;
            }

            return _matcherFastForward;
        }
    }

    static Entitas.IMatcher _matcherFastLane;

    public static Entitas.IMatcher FastLane {
        get {
            if (_matcherFastLane == null) {
                var matcher = (Matcher)Matcher.AllOf(25);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFastLane = matcher;
            }

            return _matcherFastLane;
        }
    }

    static Entitas.IMatcher _matcherForce;

    public static Entitas.IMatcher Force {
        get {
            if (_matcherForce == null) {
                var matcher = (Matcher)Matcher.AllOf(26);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherForce = matcher;
            }

            return _matcherForce;
        }
    }

    static Entitas.IMatcher _matcherFrontlineHeroUnit;

    public static Entitas.IMatcher FrontlineHeroUnit {
        get {
            if (_matcherFrontlineHeroUnit == null) {
                // Index 27 is checked without 34, so an entity can be matched as FrontlineHeroUnit
                // without being matched as HeroUnit, and an entity holding 3 and 27 is matched by
                // both the front and back matchers.
                var matcher = (Matcher)Matcher.AllOf(27);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFrontlineHeroUnit = matcher;
            }

            return _matcherFrontlineHeroUnit;
        }
    }

    static Entitas.IMatcher _matcherGameData;

    public static Entitas.IMatcher GameData {
        get {
            if (_matcherGameData == null) {
                // When this matcher is turned into text, its name is read from componentNames[28],
                // so the table needs at least 29 entries for that lookup to succeed.
                var matcher = (Matcher)Matcher.AllOf(28);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGameData = matcher;
            }

            return _matcherGameData;
        }
    }

    static Entitas.IMatcher _matcherGameStatus;

    public static Entitas.IMatcher GameStatus {
        get {
            if (_matcherGameStatus == null) {
                var matcher = (Matcher)Matcher.AllOf(29);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGameStatus = matcher;
            }

            return _matcherGameStatus;
        }
    }

    static Entitas.IMatcher _matcherGhost;

    public static Entitas.IMatcher Ghost {
        get {
            if (_matcherGhost == null) {
                var matcher = (Matcher)Matcher.AllOf(30);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGhost = matcher;
            }

            return _matcherGhost;
        }
    }

    static Entitas.IMatcher _matcherGhostEnemy;

    public static Entitas.IMatcher GhostEnemy {
        get {
            if (_matcherGhostEnemy == null) {
                // Ghost at 30 and GhostEnemy at 31 differ by one index, and an entity holding only
                // 31 is left out of any query built from Ghost.
                var matcher = (Matcher)Matcher.AllOf(31);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGhostEnemy = matcher;
            }

            return _matcherGhostEnemy;
        }
    }

    static Entitas.IMatcher _matcherGrid;

    public static Entitas.IMatcher Grid {
        get {
            if (_matcherGrid == null) {
                var matcher = (Matcher)Matcher.AllOf(32);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrid = matcher;
            }

            return _matcherGrid;
        }
    }

    static Entitas.IMatcher _matcherHealth;

    public static Entitas.IMatcher Health {
        get {
            if (_matcherHealth == null) {
                // A group that an Entitas context builds from this matcher gains an entity when
                // index 33 is added to it and drops the entity when 33 is removed; the matcher
                // itself keeps no list of entities.
                var matcher = (Matcher)Matcher.AllOf(33);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }

    static Entitas.IMatcher _matcherHeroUnit;

    public static Entitas.IMatcher HeroUnit {
        get {
            if (_matcherHeroUnit == null) {
                var matcher = (Matcher)Matcher.AllOf(34);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherHeroUnit = matcher;
            }

            return _matcherHeroUnit;
        }
    }

    static Entitas.IMatcher _matcherHitWall;

    public static Entitas.IMatcher HitWall {
        get {
            if (_matcherHitWall == null) {
                // HitWall at 35 and HitWave at 36 select disjoint sets only if no entity holds
                // both indices; an entity holding both is in each.
                var matcher = (Matcher)Matcher.AllOf(35);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherHitWall = matcher;
            }

            return _matcherHitWall;
        }
    }

    static Entitas.IMatcher _matcherHitWave;

    public static Entitas.IMatcher HitWave {
        get {
            if (_matcherHitWave == null) {
                var matcher = (Matcher)Matcher.AllOf(36);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherHitWave = matcher;
            }

            return _matcherHitWave;
        }
    }

    static Entitas.IMatcher _matcherIndicatorPosition;

    public static Entitas.IMatcher IndicatorPosition {
        get {
            if (_matcherIndicatorPosition == null) {
                var matcher = (Matcher)Matcher.AllOf(37);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherIndicatorPosition = matcher;
            }

            return _matcherIndicatorPosition;
        }
    }

    static Entitas.IMatcher _matcherJuggernautRemainingDamage;

    public static Entitas.IMatcher JuggernautRemainingDamage {
        get {
            if (_matcherJuggernautRemainingDamage == null) {
                var matcher = (Matcher)Matcher.AllOf(38);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherJuggernautRemainingDamage = matcher;
            }

            return _matcherJuggernautRemainingDamage;
        }
    }

    static Entitas.IMatcher _matcherJuggernautTouched;

    public static Entitas.IMatcher JuggernautTouched {
        get {
            if (_matcherJuggernautTouched == null) {
                // JuggernautTouched at 39 and JuggernautRemainingDamage at 38 do not depend on
                // each other, so an entity holding only 39 is selected here even without a
                // remaining-damage component.
                var matcher = (Matcher)Matcher.AllOf(39);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherJuggernautTouched = matcher;
            }

            return _matcherJuggernautTouched;
        }
    }

    static Entitas.IMatcher _matcherLane;

    public static Entitas.IMatcher Lane {
        get {
            if (_matcherLane == null) {
                // Index 40 is the only lane index this matcher checks; BossLane at 5, ChestLane at
                // 9, FastLane at 25 and SpawnLane at 63 each need their own matcher.
                var matcher = (Matcher)Matcher.AllOf(40);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLane = matcher;
            }

            return _matcherLane;
        }
    }

    static Entitas.IMatcher _matcherLastHit;

    public static Entitas.IMatcher LastHit {
        get {
            if (_matcherLastHit == null) {
                var matcher = (Matcher)Matcher.AllOf(41);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLastHit = matcher;
            }

            return _matcherLastHit;
        }
    }

    static Entitas.IMatcher _matcherLastPositionIndex;

    public static Entitas.IMatcher LastPositionIndex {
        get {
            if (_matcherLastPositionIndex == null) {
                var matcher = (Matcher)Matcher.AllOf(42);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLastPositionIndex = matcher;
            }

            return _matcherLastPositionIndex;
        }
    }

    static Entitas.IMatcher _matcherLastUnit;

    public static Entitas.IMatcher LastUnit {
        get {
            if (_matcherLastUnit == null) {
                // Name order places LastUnit at 43 directly before LastUnitSpawned at 44, because
                // a name that starts another one sorts first.
                var matcher = (Matcher)Matcher.AllOf(43);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLastUnit = matcher;
            }

            return _matcherLastUnit;
        }
    }

    static Entitas.IMatcher _matcherLastUnitSpawned;

    public static Entitas.IMatcher LastUnitSpawned {
        get {
            if (_matcherLastUnitSpawned == null) {
                var matcher = (Matcher)Matcher.AllOf(44);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLastUnitSpawned = matcher;
            }

            return _matcherLastUnitSpawned;
        }
    }

    static Entitas.IMatcher _matcherLightningStrikePowerUp;

    public static Entitas.IMatcher LightningStrikePowerUp {
        get {
            if (_matcherLightningStrikePowerUp == null) {
                var matcher = (Matcher)Matcher.AllOf(45);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLightningStrikePowerUp = matcher;
            }

            return _matcherLightningStrikePowerUp;
        }
    }

    static Entitas.IMatcher _matcherMeteorStrikePowerUp;

    public static Entitas.IMatcher MeteorStrikePowerUp {
        get {
            if (_matcherMeteorStrikePowerUp == null) {
                // LightningStrikePowerUp at 45 and MeteorStrikePowerUp at 46 are separate queries;
                // an entity holding both appears in each.
                var matcher = (Matcher)Matcher.AllOf(46);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherMeteorStrikePowerUp = matcher;
            }

            return _matcherMeteorStrikePowerUp;
        }
    }

    static Entitas.IMatcher _matcherNewSpawnedEnemy;

    public static Entitas.IMatcher NewSpawnedEnemy {
        get {
            if (_matcherNewSpawnedEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(47);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherNewSpawnedEnemy = matcher;
            }

            return _matcherNewSpawnedEnemy;
        }
    }

    static Entitas.IMatcher _matcherNinjaDamage;

    public static Entitas.IMatcher NinjaDamage {
        get {
            if (_matcherNinjaDamage == null) {
                var matcher = (Matcher)Matcher.AllOf(48);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherNinjaDamage = matcher;
            }

            return _matcherNinjaDamage;
        }
    }

    static Entitas.IMatcher _matcherNinjaHero;

    public static Entitas.IMatcher NinjaHero {
        get {
            if (_matcherNinjaHero == null) {
                // NinjaHero at 49, PoisonHero at 51 and StormcallerHero at 67 check only their own
                // index, so none of them requires the 34 that HeroUnit checks.
                var matcher = (Matcher)Matcher.AllOf(49);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherNinjaHero = matcher;
            }

            return _matcherNinjaHero;
        }
    }

    static Entitas.IMatcher _matcherNode;

    public static Entitas.IMatcher Node {
        get {
            if (_matcherNode == null) {
                var matcher = (Matcher)Matcher.AllOf(50);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherNode = matcher;
            }

            return _matcherNode;
        }
    }

    static Entitas.IMatcher _matcherPoisonHero;

    public static Entitas.IMatcher PoisonHero {
        get {
            if (_matcherPoisonHero == null) {
                var matcher = (Matcher)Matcher.AllOf(51);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPoisonHero = matcher;
            }

            return _matcherPoisonHero;
        }
    }

    static Entitas.IMatcher _matcherPosition;

    public static Entitas.IMatcher Position {
        get {
            if (_matcherPosition == null) {
                // Position at 52 is unrelated to IndicatorPosition at 37 and LastPositionIndex at
                // 42; holding either of those does not put an entity in this matcher's results.
                var matcher = (Matcher)Matcher.AllOf(52);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    static Entitas.IMatcher _matcherPrefab;

    public static Entitas.IMatcher Prefab {
        get {
            if (_matcherPrefab == null) {
                var matcher = (Matcher)Matcher.AllOf(53);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPrefab = matcher;
            }

            return _matcherPrefab;
        }
    }

    static Entitas.IMatcher _matcherRanged;

    public static Entitas.IMatcher Ranged {
        get {
            if (_matcherRanged == null) {
                // Ranged at 54 is not the same check as RangedEnemy at 55; the same split holds
                // for Regenerator at 56 and RegeneratorEnemy at 57, and for Shield at 60 and
                // ShieldedEnemy at 61.
                var matcher = (Matcher)Matcher.AllOf(54);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRanged = matcher;
            }

            return _matcherRanged;
        }
    }

    static Entitas.IMatcher _matcherRangedEnemy;

    public static Entitas.IMatcher RangedEnemy {
        get {
            if (_matcherRangedEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(55);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRangedEnemy = matcher;
            }

            return _matcherRangedEnemy;
        }
    }

    static Entitas.IMatcher _matcherRegenerator;

    public static Entitas.IMatcher Regenerator {
        get {
            if (_matcherRegenerator == null) {
                var matcher = (Matcher)Matcher.AllOf(56);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRegenerator = matcher;
            }

            return _matcherRegenerator;
        }
    }

    static Entitas.IMatcher _matcherRegeneratorEnemy;

    public static Entitas.IMatcher RegeneratorEnemy {
        get {
            if (_matcherRegeneratorEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(57);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRegeneratorEnemy = matcher;
            }

            return _matcherRegeneratorEnemy;
        }
    }

    static Entitas.IMatcher _matcherScale;

    public static Entitas.IMatcher Scale {
        get {
            if (_matcherScale == null) {
                var matcher = (Matcher)Matcher.AllOf(58);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherScale = matcher;
            }

            return _matcherScale;
        }
    }

    static Entitas.IMatcher _matcherScore;

    public static Entitas.IMatcher Score {
        get {
            if (_matcherScore == null) {
                // Score, like each other property, gives back a single-index query; narrowing it
                // with a second index means building a new matcher with both indices rather than
                // changing this cached one.
                var matcher = (Matcher)Matcher.AllOf(59);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherScore = matcher;
            }

            return _matcherScore;
        }
    }

    static Entitas.IMatcher _matcherShield;

    public static Entitas.IMatcher Shield {
        get {
            if (_matcherShield == null) {
                var matcher = (Matcher)Matcher.AllOf(60);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherShield = matcher;
            }

            return _matcherShield;
        }
    }

    static Entitas.IMatcher _matcherShieldedEnemy;

    public static Entitas.IMatcher ShieldedEnemy {
        get {
            if (_matcherShieldedEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(61);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherShieldedEnemy = matcher;
            }

            return _matcherShieldedEnemy;
        }
    }

    static Entitas.IMatcher _matcherSpawnAmount;

    public static Entitas.IMatcher SpawnAmount {
        get {
            if (_matcherSpawnAmount == null) {
                var matcher = (Matcher)Matcher.AllOf(62);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpawnAmount = matcher;
            }

            return _matcherSpawnAmount;
        }
    }

    static Entitas.IMatcher _matcherSpawnLane;

    public static Entitas.IMatcher SpawnLane {
        get {
            if (_matcherSpawnLane == null) {
                // SpawnLane at 63 and SpawnAmount at 62 are separate queries, even though both
                // names start with Spawn.
                var matcher = (Matcher)Matcher.AllOf(63);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpawnLane = matcher;
            }

            return _matcherSpawnLane;
        }
    }

    static Entitas.IMatcher _matcherSpecialEnemy;

    public static Entitas.IMatcher SpecialEnemy {
        get {
            if (_matcherSpecialEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(64);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpecialEnemy = matcher;
            }

            return _matcherSpecialEnemy;
        }
    }

    static Entitas.IMatcher _matcherSpecialEnemySpawnRatio;

    public static Entitas.IMatcher SpecialEnemySpawnRatio {
        get {
            if (_matcherSpecialEnemySpawnRatio == null) {
                // Index 65 is separate from the 19 used by EnemySpawnProbability, so each of these
                // two matchers selects only entities holding its own index.
                var matcher = (Matcher)Matcher.AllOf(65);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpecialEnemySpawnRatio = matcher;
            }

            return _matcherSpecialEnemySpawnRatio;
        }
    }

    static Entitas.IMatcher _matcherSpeed;

    public static Entitas.IMatcher Speed {
        get {
            if (_matcherSpeed == null) {
                // Speed at 66 does not include FastEnemy at 23; an entity holding 23 but not 66 is
                // absent from this matcher's results.
                var matcher = (Matcher)Matcher.AllOf(66);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpeed = matcher;
            }

            return _matcherSpeed;
        }
    }

    static Entitas.IMatcher _matcherStormcallerHero;

    public static Entitas.IMatcher StormcallerHero {
        get {
            if (_matcherStormcallerHero == null) {
                var matcher = (Matcher)Matcher.AllOf(67);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStormcallerHero = matcher;
            }

            return _matcherStormcallerHero;
        }
    }

    static Entitas.IMatcher _matcherStrongEnemy;

    public static Entitas.IMatcher StrongEnemy {
        get {
            if (_matcherStrongEnemy == null) {
                var matcher = (Matcher)Matcher.AllOf(68);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStrongEnemy = matcher;
            }

            return _matcherStrongEnemy;
        }
    }

    static Entitas.IMatcher _matcherTutorial;

    public static Entitas.IMatcher Tutorial {
        get {
            if (_matcherTutorial == null) {
                // Tutorial at 69 is built the first time it is read, not when the class loads, so
                // a run that never reads it never allocates it.
                var matcher = (Matcher)Matcher.AllOf(69);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTutorial = matcher;
            }

            return _matcherTutorial;
        }
    }

    static Entitas.IMatcher _matcherUnit;

    public static Entitas.IMatcher Unit {
        get {
            if (_matcherUnit == null) {
                var matcher = (Matcher)Matcher.AllOf(70);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherUnit = matcher;
            }

            return _matcherUnit;
        }
    }

    static Entitas.IMatcher _matcherView;

    public static Entitas.IMatcher View {
        get {
            if (_matcherView == null) {
                // View at 71 is the second-highest index, so the name table needs 72 entries for
                // this matcher to print its name.
                var matcher = (Matcher)Matcher.AllOf(71);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    static Entitas.IMatcher _matcherWave;

    public static Entitas.IMatcher Wave {
        get {
            if (_matcherWave == null) {
                // Wave at 72 is the highest index passed anywhere in this class, so componentNames
                // needs at least 73 entries for every matcher here to find its name.
                var matcher = (Matcher)Matcher.AllOf(72);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherWave = matcher;
            }

            // Returns the same instance on every read after the first, ending the pattern shared
            // by all 73 properties.
            return _matcherWave;
        }
    }
}
