using System;
using System.IO;
using BrataRen.Framework.Services;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The framework the game stands on: the one event bus.
	[Collection("Game")]
	public class FrameworkTests
	{
		// Starts the game as a fresh process would: a new scene and services booted again.
		static void Start()
		{
			Session.Start(Engine.PrefsFolder);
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
