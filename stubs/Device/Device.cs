// Stands in for the Android device's Java side behind AndroidJavaClass/AndroidJavaObject: the activity's ad, billing and analytics SDK, the package manager, the advertising id and the utility library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.StandIn;

namespace StandIns
{
	public static class Device
	{
		// The scene object the SDK sends its answers to (UnitySendMessage's first argument); the host names it so.
		public static string Receiver = "WelneViaSDKManager";

		// What the installed package's manifest says (read through the package manager).
		public static string PackageName = "com.standin.game";
		public static string VersionName = "1.0";
		public static int VersionCode = 1;

		// The failure code the billing SDK sends for a purchase that was not paid (not a cancel code).
		public const string UnpaidCode = "-1";

		// Every SDK call the game made, in order, so a run can show it.
		public static readonly List<string> Asked = new List<string>();

		private static readonly string androidId = Guid.NewGuid().ToString("N").Substring(0, 16);
		private static readonly string advertisingId = Guid.NewGuid().ToString();
		private static readonly string mid = Guid.NewGuid().ToString("N");
		private static readonly JavaObject activity = new JavaObject(ActivityCall, null);

		[ModuleInitializer]
		internal static void AutoInstall()
		{
			Install();
		}

		// Registers the Java classes with the engine's bridge; runs by itself when the stand-ins load.
		public static void Install()
		{
			JavaSide.Register("com.unity3d.player.UnityPlayer", args => new JavaObject(null, field => field == "currentActivity" ? activity : throw NoSuchField(field)));
			JavaSide.Register("com.google.android.gms.ads.identifier.AdvertisingIdClient", args => new JavaObject(AdvertisingIdClientCall, null));
			JavaSide.Register("com.brataren.utilitylibrary.Utilities", args => new JavaObject(UtilitiesCall, null));
			JavaSide.Register("java.util.Properties", args => NewProperties());
			JavaSide.Register("java.lang.String", args =>
			{
				string value = args.Length > 0 ? Text(args[0]) : string.Empty;
				return new JavaObject((m, a) => m == "toString" ? value : throw NoSuchMethod(m), null);
			});
		}

		private static object ActivityCall(string method, object[] args)
		{
			switch (method)
			{
				case "getApplicationContext":
					return activity;
				case "getPackageName":
					return PackageName;
				case "getPackageManager":
					return new JavaObject(PackageManagerCall, null);
				case "isDebug":
					// A debug build when the setting DEVICE_DEBUG is 1; unset, a release build.
					return Environment.GetEnvironmentVariable("DEVICE_DEBUG") == "1";
				case "GetMid":
					return mid;
				case "isAd_videoReady":
					return true;
				case "moveTaskToBack":
					Record(method, args);
					return true;
				case "showInterAd":
				case "trackCustomKVEvent":
					Record(method, args);
					return null;
				case "getVideoView":
					Record(method, args);
					// The rewarded video plays to its end and the SDK reports it watched.
					NextFrame.SendMessage(Receiver, "ShowVideoAdResult", "1");
					return null;
				case "PurchaseItem":
					Record(method, args);
					if (Billing.Paid)
					{
						string price = Text(args[3]);
						var order = new Dictionary<string, string> { { "bd_order_pay_channel", "stand-in" }, { "bd_order_price", price }, { "bd_order_price_original", price } };
						NextFrame.SendMessage(Receiver, "PurchaseSucceed", JsonConvert.SerializeObject(order));
					}
					else
					{
						NextFrame.SendMessage(Receiver, "PurchaseFailed", UnpaidCode);
					}
					return null;
			}
			throw NoSuchMethod(method);
		}

		private static object PackageManagerCall(string method, object[] args)
		{
			if (method != "getPackageInfo")
			{
				throw NoSuchMethod(method);
			}
			if (Text(args[0]) != PackageName)
			{
				throw new Exception("android.content.pm.PackageManager$NameNotFoundException: " + Text(args[0]));
			}
			return new JavaObject(null, field =>
			{
				switch (field)
				{
					case "versionName": return VersionName;
					case "versionCode": return VersionCode;
					case "packageName": return PackageName;
				}
				throw NoSuchField(field);
			});
		}

		private static object AdvertisingIdClientCall(string method, object[] args)
		{
			if (method != "getAdvertisingIdInfo")
			{
				throw NoSuchMethod(method);
			}
			return new JavaObject((m, a) =>
			{
				switch (m)
				{
					case "getId": return advertisingId;
					case "isLimitAdTrackingEnabled": return false;
				}
				throw NoSuchMethod(m);
			}, null);
		}

		private static object UtilitiesCall(string method, object[] args)
		{
			return method == "GetAndroidID" ? androidId : throw NoSuchMethod(method);
		}

		private static JavaObject NewProperties()
		{
			var properties = new Dictionary<string, string>();
			return new JavaObject((m, a) =>
			{
				switch (m)
				{
					case "setProperty":
						properties.TryGetValue(Text(a[0]), out string previous);
						properties[Text(a[0])] = Text(a[1]);
						return previous;
					case "toString":
						return "{" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
				}
				throw NoSuchMethod(m);
			}, null);
		}

		private static void Record(string method, object[] args)
		{
			string line = method + "(" + string.Join(", ", (args ?? new object[0]).Select(Text)) + ")";
			Asked.Add(line);
			Debug.Log("[Device] " + line);
		}

		// A Java value as text: strings as they are, Java objects through their toString.
		private static string Text(object value)
		{
			if (value is IJavaObject javaObject)
			{
				return javaObject.Call("toString", new object[0]) as string;
			}
			if (value is AndroidJavaObject wrapped)
			{
				return wrapped.Call<string>("toString");
			}
			return value?.ToString();
		}

		private static Exception NoSuchMethod(string method)
		{
			return new Exception("java.lang.NoSuchMethodError: " + method);
		}

		private static Exception NoSuchField(string field)
		{
			return new Exception("java.lang.NoSuchFieldError: " + field);
		}

		private sealed class JavaObject : IJavaObject
		{
			private readonly Func<string, object[], object> call;
			private readonly Func<string, object> get;

			public JavaObject(Func<string, object[], object> call, Func<string, object> get)
			{
				this.call = call;
				this.get = get;
			}

			public object Call(string method, object[] args)
			{
				return call != null ? call(method, args ?? new object[0]) : throw NoSuchMethod(method);
			}

			public object Get(string field)
			{
				return get != null ? get(field) : throw NoSuchField(field);
			}
		}
	}
}
