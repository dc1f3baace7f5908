using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrataRen.Framework.Services.StoreSystem;
using Newtonsoft.Json.Linq;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The player server's posts, against the stand-in server on loopback.
	[Collection("Game")]
	public class ServicesTests
	{
		static void Boot()
		{
			Session.Start();
		}

		// Runs frames until the condition holds (HTTP answers come from another thread).
		static bool RunUntil(Func<bool> done)
		{
			// At most 300 frames with a 5 ms sleep after each, so about 1.5 s plus frame time; the
			// final check decides the result.
			for (int i = 0; i < 300 && !done(); i++)
			{
				Engine.Frame();
				Thread.Sleep(5);
			}
			return done();
		}

		[Fact]
		public void PlayerServerPostsPlayerAndOrderToTheServer()
		{
			Boot();
			var replies = new List<string>();
			Action<string, LogType> log = (line, type) => { lock (replies) replies.Add(line); };
			Engine.Log += log;
			try
			{
				// Counting the orders first lets the wait detect the new order whatever orders
				// were already stored.
				int ordersBefore = GameServerStandIn.Orders().Count;
				PlayerServer.Instance.CreateOrLoadPlayer();
				Assert.True(RunUntil(() => { lock (replies) return replies.Any(r => r.StartsWith("LoadPlayer:b=True")); }));
				Assert.Equal("", (string)JObject.Parse(GameServerStandIn.Player(""))["uuid"]);

				PlayerServer.Instance.CreateOrder(new Product { id = "test_pack", defaultPrice = 6f });
				Assert.True(RunUntil(() => GameServerStandIn.Orders().Count > ordersBefore));
				JObject order = JObject.Parse(GameServerStandIn.Orders().Last());
				Assert.Equal("test_pack", (string)order["product_id"]);
				Assert.Equal("CN¥6", (string)order["price"]);
				Assert.True(RunUntil(() => { lock (replies) return replies.Any(r => r.Contains("\"product_id\":\"test_pack\"")); }));
				Assert.Contains("test_pack", GameServerStandIn.Player(""));
			}
			finally
			{
				// Removed in finally so a failed assertion does not leave the handler attached.
				Engine.Log -= log;
			}
		}
	}
}
