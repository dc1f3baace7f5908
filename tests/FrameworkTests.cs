using System;
using System.IO;
using BrataRen.Framework.Services;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The framework the game stands on: the saved data store and the one event bus.
	[Collection("Game")]
	public class FrameworkTests
	{
		// Starts the game as a fresh process would: a new scene and services booted again.
		static void Start()
		{
			Session.Start(Engine.PrefsFolder);
		}

		[Fact]
		public void ValueSavedThroughTheDbIsReadBackAfterTheServicesStartAgain()
		{
			string prefs = Engine.PrefsFolder;
			Engine.PrefsFolder = Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid().ToString("N"));
			try
			{
				Start();
				GameServices.GetDB().SetInt("framework_test_stage", 7, true);
				GameServices.GetDB().SetString("framework_test_name", "Hero", true);

				Start();
				Assert.Equal(7, GameServices.GetDB().GetInt("framework_test_stage"));
				Assert.Equal("Hero", GameServices.GetDB().GetString("framework_test_name"));
				Assert.Contains("framework_test_stage", GameServices.GetDB().GetKeys());
				Assert.Equal("", GameServices.GetDB().GetString("framework_test_never_set"));
			}
			finally
			{
				Engine.PrefsFolder = prefs;
			}
		}

		[Fact]
		public void StaminaChangeFromGameManagerReachesTheStaminaPanel()
		{
			Start();
			TiliPanel panel = UnityEngine.Object.FindObjectOfType<TiliPanel>();
			Assert.NotNull(panel);
			if (panel.m_tiliUB == null)
			{
				panel.m_tiliUB = new GameObject("TiliUB", typeof(RectTransform)).AddComponent<UIBaseItem>();
			}

			GameManager.Instance.SetTili(5);
			panel.m_tili.text = "";
			GameManager.Instance.ChangeTili(-2);

			Assert.Equal("3", panel.m_tili.text);
		}
	}
}
