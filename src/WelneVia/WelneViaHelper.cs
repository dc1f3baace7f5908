/*
 * Adds the SDK manager when the object wakes, and adds the debug overlay only when the game runs
 * in debug mode. It also forwards named SDK calls to native code on iOS only.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using BrataRen.Framework.Services.Advertising;
using UnityEngine.SceneManagement;
using WelneVia;

namespace WelneVia
{
	public class WelneViaHelper : MonoBehaviour 
	{
		private AdEventData tempData;
		/// <summary>
		/// "__Internal" binds to a native function linked into the iOS player.
		/// </summary>
		[DllImport ("__Internal")]
		public static extern void CallSDKFunc(string funName, string jsonpar);

		void Awake()
		{
			gameObject.AddComponent<WelneViaSDKManager> ();

		}

		void Start()
		{
			if(GameManager.Instance.DebugModel)
			{
				gameObject.AddComponent<OutLog> ().Init ();
			}
		}
		
		/// <summary>
		/// On any platform other than iPhone this call does nothing.
		/// </summary>
		public static void callPlatformFunc(string fun, string param)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				CallSDKFunc (fun, param);
			}
		}
			
		public void setRewardVideoSuccess()
		{
			// Grants the pending video-ad reward through the ads service.
			GameServices.GetAds().sendReward();
		}

	}
}
