/*
 * Measures how often each enemy type is chosen by a lane-placement routine. Pressing F12 runs
 * PlaceEnemies `loops` times for currentStage and logs each type's share. Each run fills a 6-lane
 * by 8-row grid. Every placed enemy's type is drawn by weighted random from per-region ratios
 * built by MapProbabilities and CalculateProbabilitiesForStage. When a type reaches its
 * concurrency cap, its ratio is moved to "standard". Types are identified throughout by their
 * first four characters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Entitas;
using TMPro;
using System.Linq;
using BrataRen.Bounzy;

public class EnemySimulator : MonoBehaviour {
	[SerializeField]
	private int currentStage;
	[SerializeField]
	private int loops;
	[SerializeField]
	private bool includeFastCheck;
	[SerializeField]
	private float concurrentMultiplier;

	/// <summary>
	/// Maps each non-boss enemy type to its entries keyed by region. Types that unlock after
	/// stageIndex keep an empty map, so later lookups skip them. If an override exists for the
	/// stage's region, every region entry takes the override's ratio and cap.
	/// </summary>
	private Dictionary<string, Dictionary<int, SpawnProbability>> MapProbabilities(int stageIndex) {
		var region = RegionFactory.Instance.GetRegionForStage(stageIndex) + 1;
		var enemyTypes = EnemyFactory.GetEnemySet(EnemyDifficulty.Default);
		var probabilities = new Dictionary<string, Dictionary<int, SpawnProbability>>();
		foreach (var enemyEntry in enemyTypes) {
			if (enemyEntry.Key.StartsWith("boss")) continue;

			if (!probabilities.ContainsKey(enemyEntry.Key)) {
				probabilities.Add(enemyEntry.Key, new Dictionary<int, SpawnProbability>());
			}
			if (enemyEntry.Value.unlocksAt > stageIndex) continue;

			foreach (var spawnProbability in enemyEntry.Value.spawnProbabilities) {
				var spawnOverride = enemyEntry.Value.spawnOverrides.FirstOrDefault(x => x.region == region);
				// A region of 0 is treated as having no matching override.
				if (spawnOverride.region == 0) {
					var spawn = new SpawnProbability ();
					spawn.region = spawnProbability.region;
					spawn.ratio = spawnProbability.ratio;
					spawn.maxConcurrentAmount = Mathf.CeilToInt(spawnProbability.maxConcurrentAmount);
					// Dictionary.Add throws if one enemy lists the same region twice.
					probabilities[enemyEntry.Key].Add(spawn.region, spawn);
					continue;
				}
				var spawnSame = new SpawnProbability ();
				spawnSame.region = spawnProbability.region;
				spawnSame.ratio = spawnOverride.ratio;
				spawnSame.maxConcurrentAmount = Mathf.CeilToInt(spawnOverride.maxConcurrentAmount);
				probabilities[enemyEntry.Key].Add(spawnSame.region, spawnSame);
			}
		}
		return probabilities;
	}

	/// <summary>
	/// Collects each non-standard type's entry for the stage's region and sums their ratios.
	/// "standard" gets the remainder and an unlimited cap. For example, fast 0.2 and heavy 0.1
	/// leave standard 0.7. If the others sum above 1, standard's ratio becomes negative.
	/// </summary>
	private Dictionary<string, SpawnProbability> CalculateProbabilitiesForStage(int stageIndex) {
		var data = StageFactory.CreateStage(stageIndex);
		var region = RegionFactory.Instance.GetRegionForStage(stageIndex) + 1;
		var probabilities = MapProbabilities(stageIndex);

		var probabilitySet = new Dictionary<string, SpawnProbability>();
		var totalRatio = 0f;
		foreach (var set in probabilities) {
			if (set.Key.Equals("standard") || !set.Value.ContainsKey(region)) continue;

			totalRatio += set.Value[region].ratio;
			probabilitySet.Add(set.Key, set.Value[region]);
		}

		var standard = new SpawnProbability ();
		standard.ratio = (1f - totalRatio);
		standard.region = region;
		standard.maxConcurrentAmount = int.MaxValue;
		probabilitySet.Add("standard", standard);
		return probabilitySet;
	}

	private Dictionary<string, int> PlaceEnemies(int stageIndex) {
		var data = StageFactory.CreateStage(stageIndex);
		// The grid is indexed as enemies[lane][row].
		var enemies = new List<string>[6];
		var results = new Dictionary<string, int>();
		// Integer Random.Range excludes the maximum, so this is 0–4, and the two forced lanes
		// forceFastLane and forceFastLane+1 both stay within 0–5.
		var forceFastLane = Random.Range(0, 5);

		for (int i = 0; i < enemies.Length; i++) {
			enemies[i] = new List<string>();
			for (int j = 0; j < 8; j++) {
				// "empt" matches the four-character prefixes that IsBlocked and GetEnemyCount
				// compare against.
				enemies[i].Add("empty".Substring(0, 4));
			}
		}

		for (int i = 0; i < 8; i++) {
			// Rows 0–3 use the stage's minimum count and rows 4–7 its maximum. The count must not
			// exceed 6, or the lane list runs empty and indexing it throws.
			var standardAmount = i < 4 ? data.enemyCounts["standard"].min : data.enemyCounts["standard"].max;
			var availableLanes = new List<int>{0, 1, 2, 3, 4, 5};

			for (int j = 0; j < standardAmount; j++) {
				// Lanes are drawn without replacement, so no row puts two enemies in one lane.
				var lane = availableLanes[Random.Range(0, availableLanes.Count)];
				availableLanes.Remove(lane);

				var type = "standard";
				var forcedFast = false;
				// In the region named "Fast", the two adjacent forced lanes always get "fast" and
				// skip the weighted draw.
				if (RegionFactory.Instance.GetRegionNameForStage(currentStage).Equals("Fast")) {
					if (lane == forceFastLane || lane == forceFastLane + 1) {
						type = "fast";
						forcedFast = true;
					}
				}

				if (!forcedFast) {
					// Rebuilt for every enemy, so the cap adjustments below always start from
					// unmodified ratios.
					var probabilities = CalculateProbabilitiesForStage(currentStage);
					var maxedEnemies = new Dictionary<string, SpawnProbability>();
					foreach (var item in probabilities) {
						if (item.Key.Equals("standard")) continue;

						// Turns the ratio of a maxed enemy to 0, we want to use maxConcurrentAmount so we need to multiply with concurrentMultiplier
						if (GetEnemyCount(enemies, item.Key) >= item.Value.maxConcurrentAmount*concurrentMultiplier || (item.Key.Equals("fast") && IsBlocked(enemies, lane, i))) {
							// For example, cap 2 with multiplier 1.5 allows 3 placements; the next
							// draw sees count 3 ≥ 3 and excludes that type.
							maxedEnemies.Add(item.Key, item.Value);
						}
					}

					if (maxedEnemies.Count > 0) {
						foreach (var maxedItem in maxedEnemies) {
							var probability = new SpawnProbability();
							probability.maxConcurrentAmount = int.MaxValue;
							// Adds to the already-updated standard entry, so several capped types
							// accumulate and the total ratio is unchanged. For example, standard
							// 0.7 plus a capped fast at 0.2 gives standard 0.9 and fast 0.
							probability.ratio = probabilities["standard"].ratio + maxedItem.Value.ratio;
							probability.region = probabilities["standard"].region;
							var zero = new SpawnProbability();
							zero.maxConcurrentAmount = 0;
							zero.ratio = 0;
							zero.region = maxedItem.Value.region;
							probabilities["standard"] = probability;
							probabilities[maxedItem.Key] = zero;
						}
					} 

					// Roulette selection over the dictionary's order. With standard 0.7 followed
					// by fast 0.3, a draw of 0.75 misses [0, 0.7) and lands in [0.7, 1.0),
					// choosing fast. Float Random.Range can return the maximum itself, which
					// matches no interval and leaves type as "standard".
					var random = Random.Range(0f, probabilities.Sum(x => x.Value.ratio));
					var p2 = 0f;
					foreach (var probability in probabilities) {
						if (random >= p2 && random < p2 + probability.Value.ratio) {
							type = probability.Key;
							break;
						}
						p2 += probability.Value.ratio;
					}
				}
				
				// Requires type names of at least four characters; both the grid and results store
				// only this prefix.
				var name = type.Substring(0, 4);
				enemies[lane][i] = name;
				if (!results.ContainsKey(name)) {
					results.Add(name, 0);
				}
				results[name]++;
			}
		} 

		return results;
	}

	/// <summary>
	/// Counts matching cells across all lanes and rows, so the cap applies to the whole grid, not
	/// to a single row.
	/// </summary>
	private int GetEnemyCount(List<string>[] enemies, string enemy) {
		var count = 0;
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < enemies.Length; j++) {
				if (enemies[j][i].Substring(0, 4) == enemy.Substring(0, 4)) {
					count += 1;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// When the check is enabled, a lane is blocked if any earlier row holds something other than
	/// an empty slot or a fast enemy.
	/// </summary>
	private bool IsBlocked(List<string>[] enemies, int lane, int i) {
		if (!includeFastCheck) return false;

		for (int j = 0; j < i; j++) {
			if (!enemies[lane][j].Substring(0, 4).Equals("empt") && !enemies[lane][j].Substring(0, 4).Equals("fast")) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Writes each type's region entries as "ratio :: cap" in a single log message.
	/// </summary>
	private void Log(Dictionary<string, Dictionary<int, SpawnProbability>> probabilities) {
		var log = string.Empty;
		foreach (var set in probabilities) {
			log += set.Key+":\n";
			foreach (var spawn in set.Value) {
				log += "For region "+spawn.Key+": "+spawn.Value.ratio+" :: "+spawn.Value.maxConcurrentAmount+"\n";
			}
		}
		Debug.Log(log);
	}

	/// <summary>
	/// Sums counts over all runs and reports each type's share of every placed enemy. For example,
	/// 30 of 600 gives 5%. totalEnemies is a float, so the division keeps its fraction.
	/// </summary>
	private void Loop() {
		var totalEnemies = 0f;
		var totalResults = new Dictionary<string, int>();
		for (int i = 0; i < loops; i++) {
			var results = PlaceEnemies(currentStage);
			foreach (var result in results) {
				if (!totalResults.ContainsKey(result.Key)) {
					totalResults.Add(result.Key, 0);
				}

				totalResults[result.Key] += result.Value;
				totalEnemies += result.Value;
			}
		}

		var logString = string.Empty;
		foreach (var item in totalResults) {
			logString += item.Key+": "+(item.Value/totalEnemies*100)+"% ("+item.Value+")\n";
		}

		Debug.Log(logString);
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.F12)) {
			Loop();
		}
	}
}
