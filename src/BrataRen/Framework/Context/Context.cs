/*
 * Holds one process-wide registry that maps context names to KeyValueContainer stores of
 * string-keyed objects. GetInstance creates and initialises the registry on first use; Destroy
 * drops it, so the next GetInstance starts empty. A context must exist through CreateContext
 * before PutData, RemoveData or ContainsData can act on it. Calls that name an unknown context, or
 * pass a null or empty context or data key, do nothing or return null or false.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Common;

namespace BrataRen.Framework.Context
{
	public class Context
	{
		private static Context s_instance = null;
		private Dictionary<String, KeyValueContainer<String, object>> contextMap;

		private bool initialized = false;

		private Context()
		{
			contextMap = new Dictionary<String, KeyValueContainer<String, object>> ();
		}

		public static Context GetInstance()
		{
			if(s_instance == null)
			{
				s_instance = new Context ();
				// The constructor is private, so every registry handed out comes through here
				// already initialised.
				s_instance.Init ();
			}
			return s_instance;
		}

		public static void Destroy(){
			if(s_instance != null) {
				s_instance = null;
			}
		}

		public void Init()
		{
			if (contextMap == null) {
				contextMap = new Dictionary<String, KeyValueContainer<String, object>> ();
			}
			if (!initialized) {
				initialized = true;
			} 
		}

		public bool IsInitialized(){
			return initialized;
		}

		public bool CreateContext(String i_contextKey)
		{
			return CreateContext (i_contextKey, false);
		}

		/// <summary>
		/// An existing context keeps its data unless i_forceOverrideFlag is set, which replaces it
		/// with an empty store. Null or empty names are ignored.
		/// </summary>
		public bool CreateContext(String i_contextKey, bool i_forceOverrideFlag)
		{
			bool flag = false;
			if(contextMap == null) {
				contextMap = new Dictionary<String, KeyValueContainer<String, object>> ();
			}
			if(!String.IsNullOrEmpty(i_contextKey))
			{
				if(!contextMap.ContainsKey(i_contextKey))
				{
					contextMap.Add (i_contextKey, new KeyValueContainer<String, object> (i_contextKey));
				} else {
					if(i_forceOverrideFlag) {
						contextMap.Remove(i_contextKey);
						contextMap.Add (i_contextKey, new KeyValueContainer<String, object> (i_contextKey));
					}
				}
			}
			flag = true;
			return flag;
		}

		public bool HasContext(String i_contextKey)
		{
			// Dictionary.ContainsKey throws on null, so a null key is answered with false here.
			return initialized && contextMap != null && i_contextKey != null && contextMap.ContainsKey(i_contextKey);
		}

		public object GetData(String i_contextKey, String i_dataKey)
		{
			object dataObject = null;
			if(!String.IsNullOrEmpty(i_contextKey) && !String.IsNullOrEmpty(i_dataKey) && contextMap.ContainsKey(i_contextKey))
			{
				// Returns null both when nothing is found and when null was stored.
				dataObject = contextMap [i_contextKey].Get (i_dataKey);
			}
			return dataObject;
		}

		public bool PutData(String i_contextKey, String i_dataKey, object i_dataValue, bool i_updateIfExists=false)
		{
			bool flag = false;
			if(initialized) {
				if(!String.IsNullOrEmpty(i_contextKey) && !String.IsNullOrEmpty(i_dataKey) && contextMap.ContainsKey(i_contextKey))
				{
					// Goes through KeyValueContainer.Put, so an existing value stays unless
					// i_updateIfExists is true.
					contextMap [i_contextKey].Put (i_dataKey, i_dataValue, i_updateIfExists);
					flag = true;
				} else {
					flag = false;
				}
			}
			return flag;
		}

		public void RemoveData(String i_contextKey, String i_dataKey)
		{
			if(initialized) {
				if(!String.IsNullOrEmpty(i_contextKey) && !String.IsNullOrEmpty(i_dataKey) && contextMap.ContainsKey(i_contextKey))
				{
					contextMap [i_contextKey].Remove (i_dataKey);
				}
			}
		}

		public bool ContainsData(String i_contextKey, String i_dataKey)
		{
			bool flag = false;
			if(initialized && !String.IsNullOrEmpty(i_contextKey) && !String.IsNullOrEmpty(i_dataKey) && contextMap.ContainsKey(i_contextKey) && contextMap[i_contextKey].Contains(i_dataKey))
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

	}
}
