// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept as JSON in Engine.PrefsFolder/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JValue> _values;
		static string _file;

		static Dictionary<string, JValue> Values()
		{
			string file = Path.Combine(Engine.PrefsFolder, "playerprefs.json");
			if (_values != null && file == _file)
				return _values;
			_file = file;
			_values = new Dictionary<string, JValue>();
			if (File.Exists(file))
				foreach (JProperty p in JObject.Parse(File.ReadAllText(file)).Properties())
					if (p.Value is JValue v)
						_values[p.Name] = v;
			return _values;
		}

		internal static void ClearCache() { _values = null; }

		public static void Save()
		{
			Dictionary<string, JValue> values = Values();
			JObject o = new JObject();
			foreach (KeyValuePair<string, JValue> kv in values)
				o[kv.Key] = kv.Value;
			Directory.CreateDirectory(Engine.PrefsFolder);
			string tmp = _file + ".tmp";
			File.WriteAllText(tmp, o.ToString());
			File.Move(tmp, _file, true);
		}

		static void Set(string key, JValue value)
		{
			Values()[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
		public static void SetFloat(string key, float value) { Set(key, new JValue(value)); }
		public static void SetString(string key, string value) { Set(key, new JValue(value ?? "")); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JValue v;
			return Values().TryGetValue(key, out v) && v.Type == JTokenType.Integer ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JValue v;
			return Values().TryGetValue(key, out v) && v.Type == JTokenType.Float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JValue v;
			return Values().TryGetValue(key, out v) && v.Type == JTokenType.String ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values().Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}
}
