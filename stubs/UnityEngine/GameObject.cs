// Stand-in for UnityEngine.GameObject: components, activation, lookup by name/tag, messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform _transform;
		bool _activeSelf = true;
		// Part of a loaded prefab (a template): never active, gets no messages, is not found by Find*.
		internal bool isAsset;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			bool rect = false;
			if (components != null)
				foreach (Type t in components)
					if (t == typeof(RectTransform))
						rect = true;
			Init(name, rect, false);
			if (components != null)
				foreach (Type t in components)
					if (!typeof(Transform).IsAssignableFrom(t))
						AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform, bool asset)
		{
			Init(name, rectTransform, asset);
		}

		void Init(string name, bool rect, bool asset)
		{
			isAsset = asset;
			this.name = name;
			_transform = rect ? new RectTransform() : new Transform();
			_transform._gameObject = this;
			components.Add(_transform);
			World.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }

		/// <summary>
		/// Any int is kept in this stub; Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return _tag; }
			// Any string is taken as a tag in this stub, and CompareTag just compares strings,
			// whereas Unity reports an error for a tag that is not defined in the project.
			set { _tag = value; }
		}

		public bool CompareTag(string tag) { return _tag == tag; }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed)
					return false;
				return ActiveInTree;
			}
		}

		// activeSelf of this object and all its parents (prefab templates included).
		internal bool ActiveInTree
		{
			get
			{
				for (Transform t = _transform; t != null; t = t._parent)
					if (!t._gameObject._activeSelf)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == _activeSelf)
				return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now)
				World.Activate(this);
			else if (was && !now)
				World.Deactivate(this);
		}

		// Sets activeSelf without messages (prefab building, cloning).
		internal void SetActiveSilently(bool value) { _activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return _transform;
			if (componentType == typeof(RectTransform))
			{
				if (!(_transform is RectTransform))
					ReplaceTransform(new RectTransform());
				return _transform;
			}
			foreach (Type required in RequiredComponents(componentType))
				if (GetComponent(required) == null && !required.IsAbstract)
					AddComponent(required);
			Component c = CreateComponent(componentType);
			c._gameObject = this;
			components.Add(c);
			World.ComponentAdded(c);
			return c;
		}

		// A component added while building or copying a template: no placeholders, no messages yet.
		internal Component AddComponentSilently(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(_transform is RectTransform))
					ReplaceTransform(new RectTransform());
				return _transform;
			}
			if (!(_transform is RectTransform))
				foreach (Type required in RequiredComponents(componentType))
					if (required == typeof(RectTransform))
					{
						ReplaceTransform(new RectTransform());
						break;
					}
			Component c = CreateComponent(componentType);
			c._gameObject = this;
			components.Add(c);
			World.Track(c);
			return c;
		}

		static Component CreateComponent(Type t)
		{
			// An abstract type throws here, whereas Unity logs an error and returns null for it.
			if (t.IsAbstract || !typeof(Component).IsAssignableFrom(t))
				throw new ArgumentException("AddComponent: cannot add " + t.FullName);
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				if (ctor != null)
					return (Component)ctor.Invoke(null);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
			return (Component)RuntimeHelpers.GetUninitializedObject(t);
		}

		// [RequireComponent] through the class chain; UI and text components live on a RectTransform.
		static IEnumerable<Type> RequiredComponents(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				if (t.Namespace == "UnityEngine.UI" || t.Namespace == "TMPro")
					yield return typeof(RectTransform);
				foreach (CustomAttributeData a in CustomAttributeData.GetCustomAttributes(t))
				{
					if (a.AttributeType.Name != "RequireComponent")
						continue;
					foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
						if (arg.Value is Type required)
							yield return required;
				}
			}
		}

		void ReplaceTransform(Transform replacement)
		{
			Transform old = _transform;
			replacement._gameObject = this;
			replacement.CopyFrom(old);
			replacement._parent = old._parent;
			if (old._parent != null)
				old._parent._children[old._parent._children.IndexOf(old)] = replacement;
			foreach (Transform child in old._children)
			{
				child._parent = replacement;
				replacement._children.Add(child);
			}
			old._children.Clear();
			components[components.IndexOf(old)] = replacement;
			_transform = replacement;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			CollectComponents(list, false, true);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		// The object it is called on is always searched (as Unity documents); inactive children only when asked.
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in _transform._children)
			{
				c = !includeInactive && !child._gameObject.ActiveInTree ? null : child._gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component GetComponentInParent(Type type)
		{
			// Inactive objects are searched too in this stub, whereas Unity's GetComponentInParent
			// skips components on inactive objects unless told to include them.
			for (Transform t = _transform; t != null; t = t._parent)
			{
				Component c = t._gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectComponents(list, true, includeInactive);
			return list.ToArray();
		}

		void CollectComponents<T>(List<T> list, bool children, bool includeInactive, Type type = null)
		{
			if (children && !includeInactive && !ActiveInTree)
				return;
			type = type ?? typeof(T);
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					list.Add((T)(object)c);
			if (children)
				foreach (Transform child in _transform._children.ToArray())
					child._gameObject.CollectComponents(list, true, includeInactive, type);
		}

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in World.LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Transform t = go._transform;
				bool match = true;
				for (int i = path.Length - 1; i >= 0; i--)
				{
					if (t == null || t._gameObject.name != path[i])
					{
						match = false;
						break;
					}
					t = t._parent;
				}
				if (match && (!name.StartsWith("/") || t == null))
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in World.LiveObjects())
				if (go.activeInHierarchy && go._tag == tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in World.LiveObjects())
				if (go.activeInHierarchy && go._tag == tag)
					list.Add(go);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, true); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		internal void SendMessage(string methodName, object value, bool requireReceiver)
		{
			if (!Messages.SendToObject(this, methodName, value) && requireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }

		public void BroadcastMessage(string methodName, object parameter)
		{
			if (!Broadcast(this, methodName, parameter))
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string methodName, object parameter)
		{
			bool any = Messages.SendToObject(go, methodName, parameter);
			foreach (Transform child in go._transform._children.ToArray())
				any |= Broadcast(child._gameObject, methodName, parameter);
			return any;
		}
	}
}
