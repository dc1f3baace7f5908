// Stand-in for UnityEngine.ScriptableObject: data assets (Awake/OnEnable on creation).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = Construct(type);
			Messages.Call(so, "Awake");
			Messages.Call(so, "OnEnable");
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			Type t = TypeFinder.Find(className);
			// An unknown name gives null with nothing logged; Unity also returns null but logs a
			// message.
			return t == null ? null : CreateInstance(t);
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		// Created without messages: the asset loader fills the fields first.
		internal static ScriptableObject Construct(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				return ctor != null ? (ScriptableObject)ctor.Invoke(null) : (ScriptableObject)RuntimeHelpers.GetUninitializedObject(type);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
		}
	}
}
