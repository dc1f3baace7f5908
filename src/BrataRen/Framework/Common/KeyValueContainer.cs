/*
 * Wraps a dictionary that keeps each value in a private key/value holder, plus an optional
 * ContainerKey label the map itself never uses. Writes insert only, unless asked to update. Null
 * keys are ignored on write, and reading a missing key yields default(V).
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Common
{
	public class KeyValueContainer<K, V>
	{
		private class DataObject<KDO, VDO>
		{
			private KDO key;
			private VDO value;

			public DataObject(KDO i_key, VDO i_value){
				key = i_key;
				value = i_value;
			}

			public KDO Key
			{
				get
				{
					return key;
				}

				set
				{
					key = value;
				}
			}

			public VDO Value
			{
				get
				{
					return value;
				}

				set
				{
					this.value = value;
				}
			}
		}

		private K containerKey;
		private Dictionary<K, DataObject<K, V>> dataMap = new Dictionary<K, DataObject<K, V>>();

		public KeyValueContainer()
		{
		}

		public KeyValueContainer(K i_containerKey)
		{
			containerKey = i_containerKey;
		}

		public K ContainerKey
		{
			get
			{
				return containerKey;
			}

			set
			{
				containerKey = value;
			}
		}

		/// <summary>
		/// Returns default(V) both for a missing key and for a stored default value, so use
		/// Contains to tell them apart. A null key makes Dictionary.ContainsKey throw.
		/// </summary>
		public  V Get(K i_key)
		{
			if(dataMap != null)
			{
				if(dataMap.ContainsKey (i_key))
				{
					return dataMap [i_key].Value;
				}
			}
			return default(V);
		}

		/// <summary>
		/// Without i_updateIfExists an existing entry is kept: Put("a", 1) then Put("a", 2) leaves
		/// 1, while passing true changes it to 2.
		/// </summary>
		public void Put(K i_key, V i_value, bool i_updateIfExists=false)
		{
			if (dataMap == null)
			{
				dataMap = new Dictionary<K, DataObject<K, V>> ();
			}
			if(i_key != null)
			{
				if (!dataMap.ContainsKey (i_key)) {
					dataMap [i_key] = new DataObject<K, V> (i_key, i_value);
				} else {
					if (i_updateIfExists) {
						dataMap [i_key].Value = i_value;
					}
				}
			}
		}

		public void Remove(K i_key)
		{
			if(dataMap != null && i_key != null)
			{
				if (dataMap.ContainsKey (i_key)) {
					dataMap.Remove (i_key);
				}
			}
		}

		public bool Contains(K i_key)
		{
			bool flag = false;
			if(dataMap != null && i_key != null && dataMap.ContainsKey(i_key))
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		public void Clear(){
			dataMap.Clear ();
		}

		public int Count(){
			return dataMap.Count;
		}
	}
}
