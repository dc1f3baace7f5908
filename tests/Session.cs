using System;
using System.IO;
using System.Text;
using BrataRen.Framework.Services;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests
{
	// The game started as the host starts it, in this process: a fresh scene, services booted again, and the log kept.
	public static class Session
	{
		static readonly StringBuilder log = new StringBuilder();

		static Session()
		{
			Engine.Log += (message, type) => { lock (log) log.AppendLine(type == LogType.Log ? message : type + ": " + message); };
		}

		/// <summary>Everything the game logged since the last start.</summary>
		public static string Log { get { lock (log) return log.ToString(); } }

		/// <summary>Starts the game on the given PlayerPrefs folder (a new one when null): a new or a returning player.</summary>
		public static string Start(string prefsFolder = null)
		{
			StandIns.GameServerStandIn.Start();
			Engine.ResetWorld();  // the last start's objects save as they go, into their own folder
			Engine.PrefsFolder = prefsFolder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			ServiceLocator._instance = null;
			// A new process: no game data or tutorial triggers left from the last start.
			BrataRen.Framework.Context.Context.Destroy();
			BrataRen.Bounzy.TutorialController.context.activeTriggers.Clear();
			typeof(BrataRen.Bounzy.TutorialContext).GetField("OnTriggerAdd", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(BrataRen.Bounzy.TutorialController.context, null);
			// The "ui" context registry holds the scene's contexts: a new process starts without one.
			typeof(BrataRen.DataBinding.Core.ContextManager).GetField("contextManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
			// Nor listeners of the game's static events left by the last start's (destroyed) menus.
			foreach (var e in typeof(BrataRen.Bounzy.GameEvents).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(e.FieldType))
					e.SetValue(null, null);
			lock (log) log.Clear();
			Host.Scene.Build();
			Engine.Frames(3);
			return Engine.PrefsFolder;
		}

		/// <summary>Runs host commands; gives what they printed followed by what the game logged meanwhile.</summary>
		public static string Run(params string[] lines)
		{
			int from;
			lock (log) from = log.Length;
			var output = new StringWriter();
			foreach (var line in lines)
				Host.Commands.Run(line, output);
			lock (log) return output + log.ToString(from, log.Length - from);
		}
	}
}
