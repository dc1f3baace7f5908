/*
 * Two tests check the shipped Resources: one starts a new player in a throwaway prefs folder and
 * checks stage 1's starting state and balance, and the other walks the JSON, CSV and localization
 * data for the shape the game's code reads. Files are found through ResourcesFolder and parsed by
 * Json, while Start restarts the session on the current prefs folder so the factories and
 * languages are loaded. The shared "Game" collection keeps xUnit from running these tests
 * alongside the other game test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The shipped Resources: what the start loads makes stage 1 playable, and the data keeps the rules the code relies on.
	[Collection("Game")]
	public class DataTests
	{
		/// <summary>
		/// Engine.ResourcesPath wins when it is set; otherwise a Resources folder beside the test
		/// binaries is used.
		/// </summary>
		static string ResourcesFolder
		{
			get { return Engine.ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		static void Start()
		{
			Session.Start(Engine.PrefsFolder);
		}

		/// <summary>
		/// The path is relative to ResourcesFolder, and a JToken is returned so both arrays and
		/// objects can be indexed.
		/// </summary>
		static JToken Json(string path)
		{
			return JToken.Parse(File.ReadAllText(Path.Combine(ResourcesFolder, path)));
		}

		[Fact]
		public void StartLoadsAPlayableFirstStage()
		{
			string prefs = Engine.PrefsFolder;
			// A GUID in "N" form makes a folder no run has used, so no save is found and this is a
			// first start.
			Engine.PrefsFolder = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));
			try
			{
				Session.Start();  // a new folder set after the last start's objects saved into theirs
				GameData game = PlayerUtils.GetGame();
				Assert.Equal(1, game.player.stageLevel);
				Assert.Equal(1, game.player.commander.level);
				Assert.Equal(5, game.player.commander.units.Count);
				Assert.Contains(game.player.tutorials, t => t.id == "PlayEnd");
				// Hero units of the same type count once, so exactly six different types must be
				// present.
				Assert.Equal(6, game.heroUnits.Select(h => h.heroType).Distinct().Count());

				StageData stage = StageFactory.CreateStage(1);
				Assert.InRange(stage.chestWave, 1, stage.waveCount);
				// Super-strong waves may fall anywhere but the first wave.
				Assert.All(stage.superStrongEnemySpawnWaves, w => Assert.InRange(w, 2, stage.waveCount));
				Assert.True(stage.enemyCounts["standard"].GetRandom() >= 1);

				EnemyData standard = EnemyFactory.CreateForStage(1, "standard");
				EnemyData boss = EnemyFactory.CreateForStage(1, "superstrong");
				int volley = game.player.commander.units.Sum(u => u.damage);
				// One standard stage-1 enemy must fall to a single volley of all the commander's
				// units together.
				Assert.InRange(standard.health, 1, volley);
				Assert.True(boss.health > standard.health);
				// The wall must outlast four hits from a standard enemy.
				Assert.True(game.player.commander.wall.health > 4 * standard.damage);
				Assert.True(EnemyFactory.CreateForStage(30, "standard").health > standard.health);
				Assert.True(EnemyFactory.CreateForStage(30, "standard").currencyReward > standard.currencyReward);

				// The table data must be loaded before any s_datas list is read.
				TableManager.InitTableData();
				Assert.Equal(8, table_sign.s_datas.Count);
				Assert.NotEmpty(table_angles.s_datas);
				Assert.NotNull(table_levelAngle.GetNodeByLevel(9));
			}
			finally
			{
				// Restored even on failure, so later tests start on the folder they expect.
				Engine.PrefsFolder = prefs;
			}
		}

		[Fact]
		public void ShippedDataKeepsTheRulesTheCodeReliesOn()
		{
			// Boots the factories and localization that the checks further down read.
			Start();
			// Modifier lists: never empty, fromLevel strictly rising (CalcUtils reads [0] and walks forward).
			foreach (string file in Directory.GetFiles(Path.Combine(ResourcesFolder, "Data"), "*.json", SearchOption.AllDirectories))
			{
				// The cast gives DescendantsAndSelf, so "Modifiers" lists nested at any depth are
				// found.
				var root = (JContainer)JToken.Parse(File.ReadAllText(file));
				foreach (JProperty p in root.DescendantsAndSelf().OfType<JProperty>().Where(p => p.Name.EndsWith("Modifiers")))
				{
					int[] levels = p.Value.Select(m => (int)m["fromLevel"]).ToArray();
					Assert.True(levels.Length > 0, file + ": " + p.Path);
					// Zip pairs each level with the next, so [1,5,10] passes and [1,5,5] fails on
					// the pair (5,5); a single-entry list has no pairs and passes.
					Assert.True(levels.Zip(levels.Skip(1), (a, b) => a < b).All(x => x), file + ": " + p.Path);
				}
			}

			// Four enemy sets, each with the basic kinds and the boss of every region.
			var needed = new List<string> { "standard", "strong", "superstrong", "ghost", "shielded", "fast", "djinn", "regenerator", "ranged" };
			// Each region adds "boss_" plus its boss name to the types every set must contain.
			needed.AddRange(Json("RegionFactory.asset.json")["regions"].Select(r => "boss_" + (string)r["boss"]));
			foreach (string set in new[] { "enemies", "enemies-easy", "enemies-normal", "enemies-hard" })
			{
				string[] types = Json("Data/" + set + ".json").Select(e => (string)e["type"]).ToArray();
				// Except leaves the needed types a set lacks; the next line rejects a type listed
				// twice.
				Assert.Empty(needed.Except(types));
				Assert.Equal(types.Length, types.Distinct().Count());
			}
			Assert.True(Json("RegionFactory.asset.json")["regions"].Count() >= 5);

			JToken details = Json("Data/Event/OneThousandOneNights/details.json");
			Assert.True(details["stages"].Count() >= (int)details["stageCount"]);
			Assert.NotNull(HatFactory.Instance.GetHat("HatDefault"));
			Assert.NotNull(HatFactory.Instance.GetHat((string)details["hatRewardDetail"]["rewardId"]));
			Assert.True(UnitVisualFactory.Instance.GetUnitVisuals().Length >= 30);
			Assert.Equal("meteor", PowerUpFactory.Instance.GetPowerUpId(0));
			Assert.Equal("lightning", PowerUpFactory.Instance.GetPowerUpId(1));
			Assert.NotNull(Resources.Load<TextAsset>("Data/opendetials"));

			// Custom stages cover every wave of the stage they borrow.
			JToken stages = Json("Data/stage.json");
			// Only entries whose "value" is true have a fixed stage file.
			foreach (JToken custom in Json("Data/stage-type.json").Where(s => (bool)s["value"]))
			{
				JToken fixedStage = Json("Data/FixedStages/stage" + (int)custom["level"] + ".json");
				// stageIndex is a position in stage.json's array, and that entry's waveCount is
				// the number of waves to cover.
				int waves = (int)stages[(int)fixedStage["stageIndex"]]["waveCount"];
				Assert.True(fixedStage["wavesData"].Count() >= waves);
				Assert.All(fixedStage["wavesData"], w => Assert.Equal(6, w["data"].Count()));
			}

			// CSV tables: no blank line between rows.
			foreach (string table in new[] { "angles", "level", "sign" })
			{
				// Trailing newlines are trimmed first so the file's last line break is allowed;
				// Trim below also catches a line left holding only '\r'.
				string[] lines = File.ReadAllText(Path.Combine(ResourcesFolder, "Data/table/" + table + ".csv")).TrimEnd('\n', '\r').Split('\n');
				Assert.DoesNotContain(lines, l => l.Trim().Length == 0);
			}

			// Every tutorial has its text in the language set at start.
			foreach (TutorialData tutorial in TutorialFactory.Create())
			{
				string key = "key_tutorial_" + tutorial.id;
				// A lookup that comes back equal to its own key counts as missing text.
				Assert.NotEqual(key, I2.Loc.ScriptLocalization.Get(key));
			}
		}
	}
}
