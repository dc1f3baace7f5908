/*
 * Reads the installed app's version name, version code and package name from Android's package
 * manager through Unity's Java bridge. Each getter calls GetPackageInfo again, which goes from
 * Unity's current activity to its application context and asks the package manager for this
 * package's PackageInfo. Nothing is cached, so every read repeats the Java calls.
 */
using UnityEngine;

public static class AppSettings
{
	public static string version
	{
		get
		{
			string version = null;

			AndroidJavaObject pInfo = GetPackageInfo();
			version = pInfo.Get<string>("versionName");
			pInfo.Dispose();

			return version;
		}
	}

	public static int buildNumber
	{
		get
		{
			int buildNumber = 0;

			AndroidJavaObject pInfo = GetPackageInfo();
			buildNumber = pInfo.Get<int>("versionCode");
			pInfo.Dispose();

			return buildNumber;
		}
	}

	public static int applicationIconBadgeNumber
	{
		get
		{
			int result = 0;

			return result;
		}
		set
		{
		}
	}

	public static string bundleIdentifier
	{
		get
		{
			string bundleIdentifier = string.Empty;

			using (AndroidJavaObject pInfo = GetPackageInfo())
				bundleIdentifier = pInfo.Get<string>("packageName");

            return bundleIdentifier;
		}
	}

	private static AndroidJavaObject GetPackageInfo()
	{
		AndroidJavaClass cUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject cCurrentActivity = cUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject cContext = cCurrentActivity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaObject cPackageManager = cContext.Call<AndroidJavaObject>("getPackageManager");

		string sPackageName = cContext.Call<string>("getPackageName");
		// Flags value 0 asks for the plain PackageInfo with no optional sections. That already
		// holds versionName, versionCode and packageName.
		AndroidJavaObject cPackageInfo = cPackageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] { sPackageName, 0 });

		cPackageManager.Dispose();
		cContext.Dispose();
		cCurrentActivity.Dispose();
		cUnityPlayer.Dispose();

		return cPackageInfo;
	}
}
