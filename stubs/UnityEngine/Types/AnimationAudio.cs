// Stand-in for the Unity engine's Animator, StateMachineBehaviour and AudioSource: they keep their values; no animation or sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly HashSet<string> triggers = new HashSet<string>();

		public Animator()
		{
		}

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// The state last asked for with Play.
		public string currentState { get; private set; }

		public void Play(string stateName) { Play(stateName, -1, 0f); }

		/// <summary>
		/// layer and normalizedTime are ignored in this stub; Unity starts the state on that layer
		/// at that normalized time.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }

		/// <summary>
		/// Triggers are only stored in this stub; no transition consumes or resets them as Unity's
		/// animator does.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetInteger(string name, int value) { ints[name] = value; }

		public int GetInteger(string name)
		{
			int value;
			return ints.TryGetValue(name, out value) ? value : 0;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name)
		{
			float value;
			return floats.TryGetValue(name, out value) ? value : 0f;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		private bool playing;
		private bool paused;
		private float startTime;
		private float pauseTime;

		public AudioSource()
		{
		}

		public AudioClip clip { get; set; }

		// Playing from Play until Stop, or until a non-looping clip's length has passed in game time.
		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || Time.time - startTime <= clip.length); }
		}

		public void Play()
		{
			playing = true;
			paused = false;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (playing && !paused)
			{
				paused = true;
				pauseTime = Time.time;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				startTime += Time.time - pauseTime;
			}
		}
	}
}
