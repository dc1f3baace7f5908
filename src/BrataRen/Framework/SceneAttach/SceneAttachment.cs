/*
 * Lets static and service code run coroutines and hear application pause changes without a
 * MonoBehaviour of its own. On first use it creates one hidden object that survives scene loads
 * and runs the coroutines and relays OnApplicationPause to the registered listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Framework.SceneAttach
{
	public static class SceneAttachment
	{
		private static SceneAttachmentBehaviour behaviour;

		private static List<Action<bool>> pauseListeners = new List<Action<bool>>();

		private static SceneAttachmentBehaviour GetBehaviour()
		{
			if (behaviour == null)
			{
				GameObject go = new GameObject("SceneAttachment");
				UnityEngine.Object.DontDestroyOnLoad(go);
				behaviour = go.AddComponent<SceneAttachmentBehaviour>();
			}
			return behaviour;
		}

		public static Coroutine AttachCoroutine(IEnumerator routine)
		{
			return GetBehaviour().StartCoroutine(routine);
		}

		public static void KillCoroutine(Coroutine coroutine)
		{
			if (coroutine != null && behaviour != null)
			{
				behaviour.StopCoroutine(coroutine);
			}
		}

		public static void AddPauseListener(Action<bool> listener)
		{
			GetBehaviour();
			pauseListeners.Add(listener);
		}

		public static void RemovePauseListener(Action<bool> listener)
		{
			pauseListeners.Remove(listener);
		}

		internal static void FirePause(bool paused)
		{
			// A copy, so a listener may remove itself while being called.
			List<Action<bool>> listeners = new List<Action<bool>>(pauseListeners);
			for (int i = 0; i < listeners.Count; i++)
			{
				listeners[i](paused);
			}
		}
	}

	public class SceneAttachmentBehaviour : MonoBehaviour
	{
		private void OnApplicationPause(bool paused)
		{
			SceneAttachment.FirePause(paused);
		}
	}
}
