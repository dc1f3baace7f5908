// Stand-in for the engine's serialization: which fields it keeps, Instantiate's copy, and blank serialized-field placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
	internal static class SerializedFields
	{
		static readonly Assembly _engine = typeof(Object).Assembly;

		public static bool IsEngineType(Type t) { return t.Assembly == _engine; }

		static bool IsBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
		}

		// Instance fields through the class chain, most derived first, below the object-model base classes.
		public static List<FieldInfo> All(Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; !IsBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					list.Add(f);
			return list;
		}

		static bool HasAttribute(MemberInfo m, string name)
		{
			foreach (CustomAttributeData a in m.CustomAttributes)
				if (a.AttributeType.Name == name || a.AttributeType.Name == name + "Attribute")
					return true;
			return false;
		}

		// A field the engine serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a kept type.
		public static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("<"))
				return false;
			if (!f.IsPublic && !HasAttribute(f, "SerializeField"))
				return false;
			return IsSerializableType(f.FieldType);
		}

		public static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType && !IsEngineType(t))
				return false;
			return IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		public static object NewInstance(Type t)
		{
			if (t.IsValueType)
				return Activator.CreateInstance(t);
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				try
				{
					return ctor.Invoke(null);
				}
				catch (TargetInvocationException)
				{
				}
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}

	// Object.Instantiate: copies a GameObject hierarchy with its components; references inside the copy are remapped.
	internal static class Cloner
	{
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, InstantiatePose pose)
		{
			if (ReferenceEquals(original, null) || !original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?._gameObject;
			if (srcGo == null)
				return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CloneTree(srcGo, null, map, pairs, made);
			copy.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);

			Transform t = copy._transform;
			if (parent != null)
			{
				t._parent = parent;
				parent._children.Add(t);
				if (worldPositionStays)
				{
					t.position = srcGo._transform.position;
					t.rotation = srcGo._transform.rotation;
				}
			}
			if (pose != null)
			{
				t.position = pose.position;
				t.rotation = pose.rotation;
			}
			foreach (GameObject go in made)
				go.isAsset = parent != null && parent._gameObject.isAsset;
			if (copy.activeInHierarchy)
				World.Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.name, src._transform is RectTransform, true);
			made.Add(dst);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.SetActiveSilently(src.activeSelf);
			dst._transform.CopyFrom(src._transform);
			map[src] = dst;
			map[src._transform] = dst._transform;
			if (parent != null)
			{
				dst._transform._parent = parent;
				parent._children.Add(dst._transform);
			}
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.destroyed)
					continue;
				Component d = dst.AddComponentSilently(c.GetType());
				if (c is Behaviour b)
					((Behaviour)d).SetEnabledSilently(b.enabled);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in src._transform._children.ToArray())
				if (!child._gameObject.destroyed)
					CloneTree(child._gameObject, dst._transform, map, pairs, made);
			return dst;
		}

		// Engine components keep all their state; the project's scripts keep their serialized fields.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields.All(src.GetType()))
			{
				bool engine = SerializedFields.IsEngineType(f.DeclaringType);
				if (f.IsStatic || f.IsLiteral)
					continue;
				if (!engine && !SerializedFields.IsSerialized(f))
					continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map, engine));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null)
				return null;
			object mapped;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			Type t = v.GetType();
			// Listeners added from code are not serialized: a copy starts without them.
			if (v is Delegate)
				return null;
			if (v is Object || t.IsPrimitive || t.IsEnum || v is string || v is decimal || v is Type)
				return v;
			if (t.IsValueType)
				return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1)
					return a.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return copy;
			}
			if (v is IDictionary dict)
			{
				IDictionary copy = (IDictionary)SerializedFields.NewInstance(t);
				map[v] = copy;
				foreach (DictionaryEntry e in dict)
					copy[e.Key] = CopyValue(e.Value, map, engine);
				return copy;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList copy = (IList)SerializedFields.NewInstance(t);
				map[v] = copy;
				foreach (object e in list)
					if (!(e is Delegate))
						copy.Add(CopyValue(e, map, engine));
				return copy;
			}
			if (!engine && !SerializedFields.IsSerializableType(t))
				return null;
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
				return v;
			object obj = SerializedFields.NewInstance(t);
			map[v] = obj;
			CopyFields(v, obj, map);
			return obj;
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)SerializedFields.NewInstance(original.GetType());
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			CopyFields(original, copy, map);
			copy.name = original.name + "(Clone)";
			if (copy is ScriptableObject)
			{
				Messages.Call(copy, "Awake");
				Messages.Call(copy, "OnEnable");
			}
			return copy;
		}
	}

	// A component's null engine-typed serialized fields get what a scene would hold: a child object named after the
	// field with the component the field wants, a blank asset, an empty array or list. Project types are never guessed.
	internal static class Placeholders
	{
		const int MaxDepth = 3;
		[ThreadStatic] static int _depth;

		public static void Fill(Component c)
		{
			if (_depth >= MaxDepth)
				return;
			_depth++;
			try
			{
				foreach (FieldInfo f in SerializedFields.All(c.GetType()))
				{
					if (!SerializedFields.IsSerialized(f) || f.GetValue(c) != null)
						continue;
					object value = Make(c, f);
					if (value != null)
						f.SetValue(c, value);
				}
			}
			finally
			{
				_depth--;
			}
		}

		static object Make(Component owner, FieldInfo f)
		{
			Type t = f.FieldType;
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SerializedFields.NewInstance(t);
			if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(t);  // a serializable plain class is never null in a loaded scene
			if (!typeof(Object).IsAssignableFrom(t) || !SerializedFields.IsEngineType(t) || t.IsAbstract || t == typeof(Object))
				return null;
			// Unity leaves an unassigned GameObject, Transform or component field null, but this
			// stub creates a child GameObject named after the field, parented under the owner, and
			// fills the field with it or with a component added to it.
			if (t == typeof(GameObject))
				return Child(owner, f.Name, false);
			if (typeof(Transform).IsAssignableFrom(t))
				return Child(owner, f.Name, t == typeof(RectTransform) || owner.transform is RectTransform)._transform;
			if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject child = Child(owner, f.Name, owner.transform is RectTransform);
				if (child.isAsset)
				{
					Component added = child.AddComponentSilently(t);
					Fill(added);
					return added;
				}
				return child.AddComponent(t);
			}
			// Unity leaves an unassigned asset field null, but this stub fills it with whatever
			// ResourceCache.Blank returns for the field's type and name.
			return ResourceCache.Blank(t, f.Name);
		}

		static GameObject Child(Component owner, string name, bool rect)
		{
			GameObject parent = owner._gameObject;
			GameObject child = new GameObject(name, rect, parent.isAsset);
			child._transform._parent = parent._transform;
			parent._transform._children.Add(child._transform);
			return child;
		}
	}
}
