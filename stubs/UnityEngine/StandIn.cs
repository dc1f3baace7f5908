// Stand-in for the Unity player itself: the host-facing Engine API, the player loop, the object registry and messages.
//
// Host-facing API (namespace UnityEngine.StandIn):
//   Engine.ResourcesPath        folder holding the Resources files (default <AppContext.BaseDirectory>/Resources)
//   Engine.PrefsFolder          PlayerPrefs folder (default env UNITY_PREFS_DIR, else <temp>/unity-standin-prefs);
//                               Application.persistentDataPath is <PrefsFolder>/persistent
//   Engine.Frame() / Frames(n)  run frames; Engine.Wait(seconds) runs ceil(seconds * 30) frames of 1/30 s
//   Engine.ResetWorld()         destroys every object, drops caches, coroutines, input, PlayerPrefs cache; time -> 0
//   Engine.Log                  event (message, LogType) for every Debug.Log* line; with no handler lines go to stdout
//   Engine.Pause(bool)          sends OnApplicationPause(bool) to every active MonoBehaviour
//   Engine.Focus(bool)          sends OnApplicationFocus(bool)
//   Engine.Quit()               sends OnApplicationQuit; sets Engine.QuitRequested (Application.Quit does the same)
//   Engine.Reachability         what Application.internetReachability answers (default ReachableViaLocalAreaNetwork)
//   Engine.Language             what Application.systemLanguage answers (default English)
//   Engine.FrameLength          the unscaled frame time, 1/30 s
// Input is fed with:
//   Input.StandInPressKey(KeyCode)            GetKeyDown/GetKey true during the next frame, GetKeyUp the frame after
//   Input.StandInSetMouse(bool down, Vector2) button 0 held or released at a screen position; GetMouseButtonDown /
//                                             GetMouseButtonUp are true during the next frame; touchCount follows it
//   GUI.StandInInput(kind, text, after)       a button pressed, text typed or a grid entry picked on the next OnGUI pass
// Android: JavaSide.Register(className, factory) supplies the Java side of AndroidJavaObject/AndroidJavaClass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PrefsFolder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? Path.Combine(Path.GetTempPath(), "unity-standin-prefs");
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage Language = SystemLanguage.English;
		public const float FrameLength = 1f / 30f;
		public static bool QuitRequested { get; internal set; }

		public static event Action<string, LogType> Log;

		public static void Frame() { World.Frame(); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				World.Frame();
		}

		public static void Wait(float seconds)
		{
			int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameLength - 0.0001));
			Frames(n);
		}

		public static void ResetWorld() { World.Reset(); }

		public static void Pause(bool paused) { World.Broadcast("OnApplicationPause", paused); }
		public static void Focus(bool focused) { World.Broadcast("OnApplicationFocus", focused); }

		public static void Quit()
		{
			if (QuitRequested)
				return;
			QuitRequested = true;
			World.Broadcast("OnApplicationQuit", null);
		}

		[ThreadStatic] static int _logDepth;

		internal static void Emit(string message, string stackTrace, LogType type)
		{
			if (_logDepth > 2)
				return;
			_logDepth++;
			try
			{
				Action<string, LogType> log = Log;
				if (log != null)
					log(message, type);
				else
					Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
				Application.RaiseLog(message, stackTrace ?? "", type);
			}
			finally
			{
				_logDepth--;
			}
		}
	}

	// The Java side of the Android bridge (stubs/Device registers it).
	public interface IJavaObject
	{
		object Call(string method, object[] args);
		object Get(string field);
	}

	public static class JavaSide
	{
		static readonly Dictionary<string, Func<object[], IJavaObject>> _factories = new Dictionary<string, Func<object[], IJavaObject>>();

		public static void Register(string className, Func<object[], IJavaObject> factory)
		{
			lock (_factories)
				_factories[className] = factory;
		}

		internal static IJavaObject Create(string className, object[] args)
		{
			Func<object[], IJavaObject> f;
			lock (_factories)
				_factories.TryGetValue(className, out f);
			if (f == null)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return f(args ?? new object[0]);
		}
	}

	// Finds types by full name in every loaded assembly.
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> _cache = new Dictionary<string, Type>();

		public static Type Find(string name)
		{
			Type t;
			if (_cache.TryGetValue(name, out t))
				return t;
			t = Type.GetType(name);
			if (t == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = a.GetType(name);
					if (t != null)
						break;
				}
			if (t == null && !name.Contains("."))
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type c in types)
						if (c != null && c.Name == name && !c.IsNested)
						{
							t = c;
							break;
						}
					if (t != null)
						break;
				}
			if (t != null)
				_cache[name] = t;
			return t;
		}
	}

	// Engine messages (Awake, Update, OnEnable, SendMessage targets...), found by name through the class chain,
	// private ones included. The game's own methods named Reset are never looked up.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

		public static MethodInfo Find(Type type, string name, int paramCount)
		{
			(Type, string, int) key = (type, name, paramCount);
			MethodInfo found;
			if (_cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				if (found != null)
					break;
			}
			_cache[key] = found;
			return found;
		}

		// Calls a message; exceptions are logged as the engine does. Returns whether the method exists.
		public static bool Call(object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null)
				return false;
			Invoke(target, m, args);
			return true;
		}

		public static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args == null || args.Length == 0 ? null : args);
				if (result is IEnumerator routine && target is MonoBehaviour mb && (m.Name == "Start" || m.Name == "OnApplicationPause" || m.Name == "OnApplicationFocus"))
					mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// SendMessage: every MonoBehaviour on an active object that has the method (one argument, or none).
		public static bool SendToObject(GameObject go, string name, object value)
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || !c)
					continue;
				MethodInfo m = Find(c.GetType(), name, 1);
				object[] args = new object[] { value };
				if (m == null || (value == null && Find(c.GetType(), name, 0) != null))
				{
					MethodInfo m0 = Find(c.GetType(), name, 0);
					if (m0 != null)
					{
						m = m0;
						args = null;
					}
				}
				if (m == null)
					continue;
				any = true;
				Invoke(c, m, args);
			}
			return any;
		}
	}

	internal static class World
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();

		public static void Register(GameObject go) { _objects.Add(go); }

		public static GameObject[] LiveObjects()
		{
			List<GameObject> list = new List<GameObject>(_objects.Count);
			foreach (GameObject go in _objects)
				if (!go.destroyed && !go.isAsset)
					list.Add(go);
			return list.ToArray();
		}

		public static int RootIndex(GameObject go)
		{
			int i = 0;
			foreach (GameObject o in _objects)
			{
				if (o == go)
					return i;
				if (!o.destroyed && !o.isAsset && o._transform._parent == null)
					i++;
			}
			return 0;
		}

		// FindObjectOfType(s): components (or GameObjects) on active scene objects.
		public static List<Object> FindObjects(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed)
						list.Add(c);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				foreach (Object o in ResourceCache.Loaded())
					if (type.IsInstanceOfType(o) && o)
						list.Add(o);
			return list;
		}

		public static void Track(Component c)
		{
			if (c is MonoBehaviour mb)
				_behaviours.Add(mb);
		}

		public static void ComponentAdded(Component c)
		{
			Track(c);
			if (c._gameObject.activeInHierarchy)
				Wake(c);
			else
				Placeholders.Fill(c);  // an inactive object's serialized fields are there before its Awake, as in a loaded scene
		}

		static void Wake(Component c)
		{
			if (!c || !c._gameObject.activeInHierarchy)
				return;
			if (!c.awoken)
			{
				// What the scene left null is filled just before Awake, as a loaded scene holds it.
				c.awoken = true;
				Placeholders.Fill(c);
				Messages.Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.enabledActive && c && c._gameObject.activeInHierarchy)
			{
				c.enabledActive = true;
				Messages.Call(c, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			if (!c.enabledActive)
				return;
			c.enabledActive = false;
			Messages.Call(c, "OnDisable");
		}

		// The object became active in the hierarchy: Awake (first time) and OnEnable down its active subtree.
		public static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Wake(c);
			foreach (Transform child in go._transform._children.ToArray())
				if (child._gameObject.activeSelf)
					Activate(child._gameObject);
		}

		// The object became inactive in the hierarchy: OnDisable down its subtree; its coroutines stop.
		public static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Disable(c);
				if (c is MonoBehaviour mb)
					Coroutines.StopAll(mb);
			}
			foreach (Transform child in go._transform._children.ToArray())
				if (child._gameObject.activeSelf)
					Deactivate(child._gameObject);
		}

		public static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b._gameObject == null || !b._gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Wake(b);
			else
				Disable(b);
		}

		public static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null))
				return;
			_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
		}

		public static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.isAsset && go._transform._parent == null && ResourceCache.IsTemplate(go))
				{
					Debug.LogError("Destroying assets is not permitted to avoid data loss.");
					return;
				}
				if (go.activeInHierarchy)
					Deactivate(go);
				SendDestroy(go);
				if (go._transform._parent != null)
					go._transform._parent._children.Remove(go._transform);
				go._transform._parent = null;
				MarkDestroyed(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					DestroyNow(c._gameObject);
					return;
				}
				Disable(c);
				if (c.awoken)
					Messages.Call(c, "OnDestroy");
				if (c is MonoBehaviour mb)
					Coroutines.StopAll(mb);
				if (c._gameObject != null)
					c._gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (obj is ScriptableObject)
			{
				Messages.Call(obj, "OnDisable");
				Messages.Call(obj, "OnDestroy");
			}
			obj.destroyed = true;
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken && !c.destroyed)
					Messages.Call(c, "OnDestroy");
			foreach (Transform child in go._transform._children.ToArray())
				SendDestroy(child._gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			_objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb)
					Coroutines.StopAll(mb);
			}
			foreach (Transform child in go._transform._children.ToArray())
				MarkDestroyed(child._gameObject);
		}

		public static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
			{
				if (!mb || !mb._gameObject.activeInHierarchy)
					continue;
				if (arg == null)
					Messages.Call(mb, message);
				else
					Messages.Call(mb, message, arg);
			}
		}

		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			Net.CompletePending();
			RunStarts();
			RunMessage("Update");
			Coroutines.RunFrame();
			RunMessage("LateUpdate");
			GUI.BeginPass();
			RunMessage("OnGUI");
			GUI.EndPass();
			Coroutines.RunEndOfFrame();
			RunDestroys();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				_behaviours.RemoveAll(b => b.destroyed);
				foreach (MonoBehaviour mb in _behaviours.ToArray())
				{
					if (mb.started || !mb.enabledActive || !mb || !mb._gameObject.activeInHierarchy)
						continue;
					mb.started = true;
					any = true;
					Messages.Call(mb, "Start");
				}
				if (!any)
					break;
			}
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
			{
				if (!mb.started || !mb.enabledActive || !mb || !mb._gameObject.activeInHierarchy)
					continue;
				MethodInfo m = Messages.Find(mb.GetType(), message, 0);
				if (m != null)
					Messages.Invoke(mb, m, null);
			}
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 8 && _destroys.Count > 0; pass++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < _destroys.Count; i++)
					if (_destroys[i].Value <= Time.time + 0.00001f)
					{
						due.Add(_destroys[i].Key);
						_destroys.RemoveAt(i);
						i--;
					}
				if (due.Count == 0)
					break;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in LiveObjects())
			{
				if (go.destroyed || go._transform._parent != null)
					continue;
				try { DestroyNow(go); }
				catch (Exception e) { Console.WriteLine("ResetWorld: " + e.Message); }
			}
			foreach (GameObject go in _objects.ToArray())
				MarkDestroyed(go);
			_objects.Clear();
			_behaviours.Clear();
			_destroys.Clear();
			Coroutines.Reset();
			ResourceCache.Clear();
			PlayerPrefs.ClearCache();
			Net.Reset();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Engine.QuitRequested = false;
		}
	}
}
