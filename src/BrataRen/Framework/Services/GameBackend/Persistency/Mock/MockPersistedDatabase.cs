/*
 * Implements IPersistedDatabase in memory, keyed by namespace and key. The overloads without a
 * namespace use the Namespace property. A key never set reads as an empty string, not null.
 * Every call succeeds at once; onError is never called.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Persistency.Mock
{
	public class MockPersistedDatabase : IPersistedDatabase
	{
		/// <summary>
		/// The outer key is the namespace and the inner key the data key. GetSpace makes an inner
		/// map the first time a namespace is touched, and no inner map is ever removed.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, string>> _data = new Dictionary<string, Dictionary<string, string>>();

		public MockPersistedDatabase() { }

		public string Namespace { get; set; }

		/// <summary>
		/// Reads Namespace at call time, so changing Namespace sends later reads and writes to
		/// another space.
		/// </summary>
		public void GetData(string dataKey, Action<string, string> onSuccess, Action<GameBackendServiceException> onError)
		{
			onSuccess(dataKey, Read(dataKey, Namespace));
		}

		public void GetData(string dataKey, string dataNamespace, Action<string, string, string> onSuccess, Action<GameBackendServiceException> onError)
		{
			onSuccess(dataKey, dataNamespace, Read(dataKey, dataNamespace));
		}

		public void SetData(string dataKey, string dataValue, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			SetData(dataKey, dataValue, Namespace, onSuccess, onError);
		}

		public void SetData(string dataKey, string dataValue, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			// Overwrites any earlier value. Storing null is accepted and later reads back as the
			// empty string through Read.
			GetSpace(dataNamespace)[dataKey] = dataValue;
			onSuccess();
		}

		public void ClearData(string dataKey, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			ClearData(dataKey, Namespace, onSuccess, onError);
		}

		public void ClearData(string dataKey, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			// Removing a key that is absent changes nothing, and the call still reports success.
			GetSpace(dataNamespace).Remove(dataKey);
			onSuccess();
		}

		public void SyncDataWithFacebookAuth(string accessToken, Action<Dictionary<string, string>> onSuccess, Action<GameBackendServiceException> onError)
		{
			// Hands back a new dictionary filled from the current namespace, so the caller can
			// change it without touching the stored data.
			onSuccess(new Dictionary<string, string>(GetSpace(Namespace)));
		}

		private string Read(string dataKey, string dataNamespace)
		{
			string value;
			// A missing key and a stored null both give the empty string. For example, SetData
			// with a null value followed by GetData on that key yields the empty string.
			return GetSpace(dataNamespace).TryGetValue(dataKey, out value) && value != null ? value : string.Empty;
		}

		private Dictionary<string, string> GetSpace(string dataNamespace)
		{
			// A null name and the empty string map to the same space, so a null Namespace and an
			// empty one share data.
			string name = dataNamespace ?? string.Empty;
			Dictionary<string, string> space;
			// A read creates the space too, so _data gains one entry for each distinct namespace
			// ever passed.
			if (!_data.TryGetValue(name, out space))
			{
				space = new Dictionary<string, string>();
				_data.Add(name, space);
			}
			return space;
		}
	}
}
