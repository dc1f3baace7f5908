// Stand-in for UnityEngine.Object: the base of engine objects (destroy, instantiate, find, "fake null").
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return NameGet(); }
			set { NameSet(value); }
		}

		internal virtual string NameGet() { return _name; }
		internal virtual void NameSet(string value) { _name = value ?? ""; }


		public int GetInstanceID() { return _id; }

		internal virtual bool IsAlive { get { return !destroyed; } }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && !IsAlive); }
		public override int GetHashCode() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		// Carried out at the end of the frame (OnDisable, OnDestroy), as in the engine.
		public static void Destroy(Object obj) { World.ScheduleDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { World.ScheduleDestroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { World.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { World.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// One scene only: nothing is unloaded, so every object already survives.
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, false, new InstantiatePose(position, rotation)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, false, new InstantiatePose(position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Instantiate(original, parent, worldPositionStays, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, null, false, new InstantiatePose(position, rotation)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, new InstantiatePose(position, rotation)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in World.FindObjects(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return World.FindObjects(type).ToArray(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = World.FindObjects(typeof(T));
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = (T)found[i];
			return result;
		}
	}

	internal sealed class InstantiatePose
	{
		public readonly Vector3 position;
		public readonly Quaternion rotation;
		public InstantiatePose(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }
	}
}
