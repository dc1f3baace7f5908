// Stands in for the device's message pump: answers from the Java side reach the game on a later frame, as UnitySendMessage does.
using System;
using System.Collections;
using UnityEngine;

namespace StandIns
{
	public static class NextFrame
	{
		private static Pump pump;

		// Runs the action on the next frame, from a hidden object's coroutine.
		public static void Run(Action action)
		{
			if (pump == null)
			{
				GameObject go = new GameObject("DeviceMessagePump");
				UnityEngine.Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<Pump>();
			}
			pump.StartCoroutine(Later(action));
		}

		// Sends a message to the named object on the next frame; a missing object is logged, as Unity does.
		public static void SendMessage(string objectName, string method, string arg)
		{
			Run(() =>
			{
				GameObject target = GameObject.Find(objectName);
				if (target == null)
				{
					Debug.LogWarning("SendMessage: object " + objectName + " not found for " + method);
					return;
				}
				target.SendMessage(method, arg);
			});
		}

		private static IEnumerator Later(Action action)
		{
			yield return null;
			action();
		}

		internal class Pump : MonoBehaviour
		{
		}
	}
}
