/*
 * Stores typed values in Unity PlayerPrefs and keeps its own list of every key it has written,
 * saved as JSON under "__keys__", because PlayerPrefs cannot list its keys. Awake must run first
 * to load that list, since every setter, Remove and GetKeys rely on it. Each setter writes the
 * value, records a new key and saves the list at once, saves everything when flush is true, then
 * notifies listeners with the key and the value. Getters return the given default when the key is
 * absent.
 */
using System;
using System.Collections.Generic;
using BrataRen.Bounzy;
using UnityEngine;

namespace BrataRen.Framework.Services.Database
{
	public class DatabaseService : BrataRen.Framework.Services.IProvider, IDataStore, IWDataStore, IRDataStore, IListenable<object>
	{
		private List<string> keys;

		private EventBroadcaster<object> _broadcaster = new EventBroadcaster<object>();

		public DatabaseService(){}

		public void Awake()
		{
			ReadKeys();
		}

		public void Start()
		{
		}

		public void Destroy()
		{
		}

		private void ReadKeys()
		{
			// If nothing was saved, or the data deserialises to null, the list starts empty.
			keys = Json.Deserialize<List<string>>(PlayerPrefs.GetString("__keys__", string.Empty));
			if (keys == null)
			{
				keys = new List<string>();
			}
		}

		public void SetFloat(string key, float valueToSet, bool flush = false)
		{
			PlayerPrefs.SetFloat(key, valueToSet);
			SetKey(key);
			if (flush)
			{
				PersistData();
			}
			this.FireListeners<object>(key, valueToSet);
		}

		public void SetLong(string key, long valueToSet, bool flush = false)
		{
			// PlayerPrefs has no long type, so the value is kept as its decimal string and parsed
			// back by GetLong.
			PlayerPrefs.SetString(key, valueToSet.ToString());
			SetKey(key);
			if (flush)
			{
				PersistData();
			}
			this.FireListeners<object>(key, valueToSet);
		}

		public void SetInt(string key, int valueToSet, bool flush = false)
		{
			PlayerPrefs.SetInt(key, valueToSet);
			SetKey(key);
			if (flush)
			{
				PersistData();
			}
			this.FireListeners<object>(key, valueToSet);
		}

		public void SetString(string key, string valueToSet, bool flush = false)
		{
			PlayerPrefs.SetString(key, valueToSet);
			SetKey(key);
			if (flush)
			{
				PersistData();
			}
			this.FireListeners<object>(key, valueToSet);
		}

		public void SetBool(string key, bool valueToSet, bool flush = false)
		{
			// Stored as 1 or 0; GetBool treats only 1 as true.
			PlayerPrefs.SetInt(key, (valueToSet ? 1 : 0));
			SetKey(key);
			if (flush)
			{
				PersistData();
			}
			this.FireListeners<object>(key, valueToSet);
		}

		public void Remove(string key)
		{
			PlayerPrefs.DeleteKey(key);
			UnsetKey(key);
		}

		public void DeleteAll()
		{
			// Clears every PlayerPrefs entry, including ones this class never recorded, then
			// writes an empty index and saves.
			PlayerPrefs.DeleteAll();
			keys = new List<string>();
			PlayerPrefs.SetString("__keys__", string.Empty);
			PersistData();
		}

		public void PersistData()
		{
			PlayerPrefs.Save();
		}

		public string[] GetKeys()
		{
			return keys.ToArray();
		}

		private void SetKey(string key)
		{
			if (keys.IndexOf(key) == -1)
			{
				keys.Add(key);
				PlayerPrefs.SetString("__keys__", Json.Serialize(keys));
				PersistData();
			}
		}

		private void UnsetKey(string key)
		{
			if (keys.IndexOf(key) != -1)
			{
				keys.Remove(key);
				PlayerPrefs.SetString("__keys__", Json.Serialize(keys));
				PersistData();
			}
		}

		public bool HasKey(string key)
		{
			// Asks PlayerPrefs directly, so keys written elsewhere count too.
			return PlayerPrefs.HasKey(key);
		}

		public float GetFloat(string key, float def)
		{
			if (!HasKey(key))
			{
				return def;
			}
			return PlayerPrefs.GetFloat(key);
		}

		public long GetLong(string key, long def)
		{
			if (!HasKey(key))
			{
				return def;
			}
			// The stored string must parse as a long; a key written with SetString("x", "abc")
			// makes long.Parse throw FormatException.
			return long.Parse(PlayerPrefs.GetString(key));
		}

		public int GetInt(string key, int def)
		{
			if (!HasKey(key))
			{
				return def;
			}
			return PlayerPrefs.GetInt(key);
		}

		public string GetString(string key, string def)
		{
			if (!HasKey(key))
			{
				return def;
			}
			return PlayerPrefs.GetString(key);
		}

		public bool GetBool(string key, bool def)
		{
			if (!HasKey(key))
			{
				return def;
			}
			return PlayerPrefs.GetInt(key) == 1;
		}

		public EventBroadcaster<object> Broadcaster {
			get { return _broadcaster; }
		}
	}
}
