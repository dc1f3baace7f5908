/*
 * Keeps ready-made copies of prefabs under one parent, keyed by name. RegisterObject loads a
 * prefab from Resources and makes count inactive copies; GetObject hands out an inactive copy,
 * which the caller activates, and makes a new one when all are out and the key may grow.
 * ReturnObject deactivates a copy and puts it back under the parent. A copy that was deactivated
 * without being returned (the game switches off the parent's children when it ends) is taken back
 * when no returned copy is left and the key may not grow (a handed-out copy may wait inactive).
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
	private class PoolEntry
	{
		public GameObject prefab;
		public bool canGrow;
		public List<GameObject> objects = new List<GameObject>();
	}

	private static ObjectPool instance;

	private Transform parent;
	private Dictionary<string, PoolEntry> entries = new Dictionary<string, PoolEntry>();
	private HashSet<GameObject> inUse = new HashSet<GameObject>();

	public static ObjectPool GetInstance()
	{
		if (instance == null)
		{
			instance = new ObjectPool();
		}
		return instance;
	}

	public void Init(Transform parent)
	{
		this.parent = parent;
		entries.Clear();
		inUse.Clear();
	}

	public void RegisterObject(string resourcePath, string key, int count, bool canGrow)
	{
		PoolEntry entry = new PoolEntry();
		entry.prefab = Resources.Load<GameObject>(resourcePath);
		entry.canGrow = canGrow;
		entries[key] = entry;
		for (int i = 0; i < count; i++)
		{
			entry.objects.Add(CreateObject(entry));
		}
	}

	public GameObject GetObject(string key)
	{
		PoolEntry entry;
		if (!entries.TryGetValue(key, out entry))
		{
			Debug.LogError("[ObjectPool] No object registered under " + key);
			return null;
		}
		entry.objects.RemoveAll(o => o == null);

		GameObject result = entry.objects.Find(o => !inUse.Contains(o));
		if (result == null && entry.canGrow)
		{
			result = CreateObject(entry);
			entry.objects.Add(result);
		}
		if (result == null)
		{
			result = entry.objects.Find(o => !o.activeSelf);
		}
		if (result != null)
		{
			inUse.Add(result);
		}
		return result;
	}

	public void ReturnObject(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		inUse.Remove(go);
		go.SetActive(false);
		go.transform.SetParent(parent);
	}

	private GameObject CreateObject(PoolEntry entry)
	{
		GameObject go = Object.Instantiate(entry.prefab, parent);
		go.SetActive(false);
		return go;
	}
}
