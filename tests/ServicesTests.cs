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
	// Purchases through the game's store and the device's billing, and the player server's posts, against the stand-ins.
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
			for (int i = 0; i < 300 && !done(); i++)
			{
				Engine.Frame();
				Thread.Sleep(5);
			}
			return done();
		}

		[Fact]
		public void PurchaseFailsUnpaidAndSucceedsWhenPaid()
		{
			Boot();
			IStore store = GameServices.GetStore();
			store.FetchProducts(ok => { });
			Product product = store.products[0];
			var errors = new List<StoreError>();
			var bought = new List<Product>();

			store.PurchaseProductWithID(product.id, p => { bought.Add(p); return true; }, errors.Add);
			Assert.Empty(errors);   // the device answers on a later frame
			Engine.Frames(2);
			Assert.Equal(new[] { StoreError.STORE_ERROR }, errors);
			Assert.Empty(bought);
			Assert.Contains(Device.Asked, a => a.StartsWith("PurchaseItem(") && a.Contains(product.id));

			Billing.Paid = true;
			try
			{
				store.PurchaseProductWithID(product.id, p => { bought.Add(p); return true; }, errors.Add);
				Engine.Frames(2);
			}
			finally
			{
				Billing.Paid = false;
			}
			Assert.Equal(product.id, Assert.Single(bought).id);
			Assert.Single(errors);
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
				Engine.Log -= log;
			}
		}
	}
}
