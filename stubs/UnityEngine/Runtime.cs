// Stand-in for the engine's runtime services: Time, Debug, Application, Screen, SystemInfo, Input, UnityException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}

	// Game time: every frame lasts Engine.FrameLength (1/30 s) of unscaled time; scaled time follows timeScale.
	public static class Time
	{
		static float _timeScale = 1f;
		static float _time, _unscaledTime;
		static int _frameCount;

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = Math.Max(0f, value); }
		}

		/// <summary>
		/// Every frame adds the fixed Engine.FrameLength here, while Unity measures the real time
		/// between frames.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameLength * _timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameLength; } }
		public static float time { get { return _time; } }
		public static float unscaledTime { get { return _unscaledTime; } }
		/// <summary>
		/// Counts frame time rather than wall-clock time as in Unity, so it advances only when
		/// frames run.
		/// </summary>
		public static float realtimeSinceStartup { get { return _unscaledTime; } }
		public static int frameCount { get { return _frameCount; } }

		internal static void BeginFrame()
		{
			_frameCount++;
			_time += deltaTime;
			_unscaledTime += Engine.FrameLength;
		}

		internal static void Reset()
		{
			_frameCount = 0;
			_time = 0f;
			_unscaledTime = 0f;
			_timeScale = 1f;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Always false here; Unity answers true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Engine.Emit(Text(message), null, LogType.Log); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Emit(Text(message), null, LogType.Warning); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Emit(Text(message), null, LogType.Error); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }

		public static void LogException(Exception exception)
		{
			Engine.Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void Assert(bool condition)
		{
			if (!condition)
				Engine.Emit("Assertion failed", null, LogType.Assert);
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
				Engine.Emit(Text(message), null, LogType.Assert);
		}

		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		// Pauses the editor; a player ignores it.
		public static void Break() { }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback _registered;
		public static event LogCallback logMessageReceived;

		public static void RegisterLogCallback(LogCallback handler) { _registered = handler; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback r = _registered;
			if (r != null)
				r(condition, stackTrace, type);
			LogCallback e = logMessageReceived;
			if (e != null)
				e(condition, stackTrace, type);
		}

		internal static void Reset()
		{
			_registered = null;
			logMessageReceived = null;
		}

		/// <summary>
		/// Fixed answers; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }

		public static string version { get { return Setting("version", "1.0"); } }
		public static string productName { get { return Setting("productName", "Game"); } }
		public static string identifier { get { return StandIns.Device.PackageName; } }

		// Optional player settings in Resources/ProjectSettings.json (the same file that holds the layers).
		static string Setting(string key, string fallback)
		{
			string path = Path.Combine(Engine.ResourcesPath ?? "", "ProjectSettings.json");
			try
			{
				if (File.Exists(path))
				{
					JToken v = JObject.Parse(File.ReadAllText(path))[key];
					if (v != null && v.Type == JTokenType.String)
						return (string)v;
				}
			}
			catch (Exception)
			{
			}
			return fallback;
		}

		public static string persistentDataPath
		{
			get
			{
				string p = Path.Combine(Engine.PrefsFolder, "persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static string dataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void Quit() { Engine.Quit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed portrait phone size; Unity reports the actual screen.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 420f; } }
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				return r;
			}
		}
	}

	public static class SystemInfo
	{
		static string _id, _idFile;

		// A device id made once and kept beside the PlayerPrefs, as a phone keeps its own.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Engine.PrefsFolder, "device-id.txt");
				if (_id != null && file == _idFile && File.Exists(file))
					return _id;
				_id = null;
				_idFile = file;
				Directory.CreateDirectory(Engine.PrefsFolder);
				if (File.Exists(file))
					_id = File.ReadAllText(file).Trim();
				if (string.IsNullOrEmpty(_id))
				{
					// A random id kept in a file, where Unity derives one from the device.
					_id = Guid.NewGuid().ToString("N");
					File.WriteAllText(file, _id);
				}
				return _id;
			}
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _downKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _upKeys = new HashSet<KeyCode>();
		static bool _mouseHeld, _pendingMouseDown, _pendingMouseUp, _mouseDown, _mouseUp;
		static Vector3 _mousePosition;

		public static bool multiTouchEnabled { get; set; } = true;

		// Host: a key press that GetKeyDown/GetKey report during the next frame (GetKeyUp the frame after).
		public static void StandInPressKey(KeyCode key) { _pendingKeys.Add(key); }

		// Host: mouse button 0 (a finger on a phone) held or released at a screen position.
		public static void StandInSetMouse(bool down, Vector2 position)
		{
			_mousePosition = new Vector3(position.x, position.y, 0f);
			if (down && !_mouseHeld)
				_pendingMouseDown = true;
			if (!down && _mouseHeld)
				_pendingMouseUp = true;
			_mouseHeld = down;
		}

		internal static void BeginFrame()
		{
			_upKeys.Clear();
			foreach (KeyCode k in _downKeys)
				_upKeys.Add(k);
			_downKeys.Clear();
			foreach (KeyCode k in _pendingKeys)
				_downKeys.Add(k);
			_pendingKeys.Clear();
			_mouseDown = _pendingMouseDown;
			_mouseUp = _pendingMouseUp;
			_pendingMouseDown = _pendingMouseUp = false;
		}

		internal static void Reset()
		{
			_pendingKeys.Clear();
			_downKeys.Clear();
			_upKeys.Clear();
			_mouseHeld = _pendingMouseDown = _pendingMouseUp = _mouseDown = _mouseUp = false;
			_mousePosition = new Vector3(0f, 0f, 0f);
		}

		public static bool GetKeyDown(KeyCode key) { return _downKeys.Contains(key); }
		/// <summary>
		/// True only in the frame after the press, like GetKeyDown; in Unity GetKey stays true for
		/// as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return _downKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _upKeys.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && (_mouseHeld || _mouseDown); }
		public static Vector3 mousePosition { get { return _mousePosition; } }
		public static int touchCount { get { return _mouseHeld || _mouseDown ? 1 : 0; } }
	}

	// JSON as the engine reads it: the public and [SerializeField] fields of plain serializable classes.
	public static class JsonUtility
	{
		static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, _settings); }

		sealed class FieldsOnly : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> list = new List<JsonProperty>();
				if (SerializedFields.IsEngineType(type))
					return base.CreateProperties(type, memberSerialization);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!SerializedFields.IsSerialized(f))
							continue;
						JsonProperty p = base.CreateProperty(f, memberSerialization);
						p.Readable = true;
						p.Writable = true;
						p.Ignored = false;
						list.Add(p);
					}
				return list;
			}
		}
	}
}
