// Stand-in for the engine's Android bridge (AndroidJavaObject/Class, AndroidJNI, AndroidJNIHelper, jvalue): calls go to
// the Java side registered with UnityEngine.StandIn.JavaSide.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal IJavaObject _java;
		internal readonly string _className;

		public AndroidJavaObject(string className, params object[] args)
		{
			_className = className;
			_java = JavaSide.Create(className, Unwrap(args));
		}

		internal AndroidJavaObject(IJavaObject java, string className)
		{
			_java = java;
			_className = className;
		}

		// Arguments reach the Java side as they are, AndroidJavaObjects as their IJavaObject.
		internal static object[] Unwrap(object[] args)
		{
			if (args == null)
				return new object[0];
			object[] copy = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
				copy[i] = args[i] is AndroidJavaObject o ? o._java : args[i];
			return copy;
		}

		internal static T Convert<T>(object value)
		{
			if (value == null)
				return default(T);
			if (value is T t)
				return t;
			if (value is IJavaObject java && typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
				return (T)(object)new AndroidJavaObject(java, null);
			if (value is AndroidJavaObject wrapped && typeof(T) == typeof(IJavaObject))
				return (T)wrapped._java;
			if (typeof(T) == typeof(string))
				return (T)(object)value.ToString();
			return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}

		public void Call(string methodName, params object[] args) { _java.Call(methodName, Unwrap(args)); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(_java.Call(methodName, Unwrap(args))); }
		/// <summary>
		/// CallStatic and GetStatic reach the same object as Call and Get in this stub, whereas
		/// Unity sends them to the static members of the Java class.
		/// </summary>
		public void CallStatic(string methodName, params object[] args) { _java.Call(methodName, Unwrap(args)); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(_java.Call(methodName, Unwrap(args))); }
		public T Get<T>(string fieldName) { return Convert<T>(_java.Get(fieldName)); }
		public T GetStatic<T>(string fieldName) { return Convert<T>(_java.Get(fieldName)); }

		public IntPtr GetRawObject() { return JniHandles.Of(_java); }
		/// <summary>
		/// The class handle is the same as the object handle in this stub, unlike Unity, which
		/// returns a reference to the Java class.
		/// </summary>
		public IntPtr GetRawClass() { return JniHandles.Of(_java); }

		/// <summary>
		/// Releases nothing in this stub; Unity frees the Java reference here, and the object must
		/// not be used afterwards.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

#pragma warning disable CS8981 // the engine's own lower-case name
	public struct jvalue
	{
		public bool z;
		public sbyte b;
		public char c;
		public short s;
		public int i;
		public long j;
		public float f;
		public double d;
		public IntPtr l;
	}
#pragma warning restore CS8981

	public static class AndroidJNIHelper
	{
		/// <summary>
		/// The class and the signature are ignored, so the handle stands for the method name alone,
		/// unlike Unity, which resolves the method on the given class.
		/// </summary>
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return JniHandles.Of(methodName); }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName) { return JniHandles.Of(methodName); }

		// Every argument travels as a handle in jvalue.l (the handle table keeps the value itself).
		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			jvalue[] result = new jvalue[args == null ? 0 : args.Length];
			for (int k = 0; k < result.Length; k++)
				result[k].l = JniHandles.Of(args[k] is AndroidJavaObject o ? o._java : args[k]);
			return result;
		}
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			IJavaObject target = JniHandles.Get(obj) as IJavaObject;
			string method = JniHandles.Get(methodID) as string;
			if (target == null || method == null)
				throw new AndroidJavaException("java.lang.NullPointerException");
			object[] values = new object[args == null ? 0 : args.Length];
			for (int k = 0; k < values.Length; k++)
				values[k] = JniHandles.Get(args[k].l);
			return JniHandles.Of(target.Call(method, values));
		}
	}
}

namespace UnityEngine.StandIn
{
	// JNI references: a handle per value, as the VM hands out references.
	internal static class JniHandles
	{
		static readonly List<object> _values = new List<object> { null };
		static readonly Dictionary<object, int> _index = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

		public static IntPtr Of(object value)
		{
			if (value == null)
				return IntPtr.Zero;
			lock (_values)
			{
				int i;
				if (!_index.TryGetValue(value, out i))
				{
					i = _values.Count;
					_values.Add(value);
					_index[value] = i;
				}
				return new IntPtr(i);
			}
		}

		public static object Get(IntPtr handle)
		{
			lock (_values)
			{
				long i = handle.ToInt64();
				return i > 0 && i < _values.Count ? _values[(int)i] : null;
			}
		}
	}
}
