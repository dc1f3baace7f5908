/*
 * Remote key-value storage for string data. Get, set and clear each come as a pair: one overload
 * has no namespace argument and the other takes an explicit dataNamespace. The namespaced GetData
 * success callback receives three strings instead of two. SyncDataWithFacebookAuth sends an access
 * token and returns a dictionary of string data.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Persistency
{
    public interface IPersistedDatabase
    {
        string Namespace { get; set; }

        void GetData(string dataKey, Action<string, string> onSuccess, Action<GameBackendServiceException> onError);

        void GetData(string dataKey, string dataNamespace, Action<string, string, string> onSuccess, Action<GameBackendServiceException> onError);

        void SetData(string dataKey, string dataValue, Action onSuccess, Action<GameBackendServiceException> onError);

        void SetData(string dataKey, string dataValue, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError);

        void ClearData(string dataKey, Action onSuccess, Action<GameBackendServiceException> onError);

        void ClearData(string dataKey, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError);

        void SyncDataWithFacebookAuth(string accessToken, 
            Action<Dictionary<string, string>> onSuccess, 
            Action<GameBackendServiceException> onError);
    }
}
