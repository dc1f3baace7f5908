/*
 * Sends GET and POST requests with Unity's WWW class inside coroutines started on the injected
 * ICoroutineController, and reports the result to a callback once the download ends. A null
 * payload picks the GET constructor; any non-null payload picks the POST one.
 */
using System;
using System.Collections;
using BrataRen.Framework.CoroutineController;
using UnityEngine;

namespace BrataRen.Framework.Http
{
	public class HttpAdapterUnityImpl : IHttpAdapter
	{
		public const float DEFAULT_REQUEST_TIMEOUT = 5f;

		private float timeoutValue;

		private ICoroutineController coroutineController;

		public HttpAdapterUnityImpl (ICoroutineController i_coroutineController, float i_timeoutSeconds = DEFAULT_REQUEST_TIMEOUT)
		{
			coroutineController = i_coroutineController;
			timeoutValue = i_timeoutSeconds;
		}

		public void Get(String url, HttpResponseHandler callback) {
			coroutineController.Start(Request(url, null, callback));
		}

		public void Post(String url, byte[] payload, HttpResponseHandler callback){
			coroutineController.Start(Request(url, payload, callback));
		}

		private IEnumerator Request(String url, byte[] payload, HttpResponseHandler callback){
			using (WWW www = (payload == null) ? new WWW(url) : new WWW(url, payload)) {
				float startTime = Time.realtimeSinceStartup;
				while(!www.isDone && Time.realtimeSinceStartup - startTime < timeoutValue) {
					yield return null;
				}
				// On failure the callback receives the error text and HttpError.Client. On success it
				// receives the response body and HttpError.None.
				if(!www.isDone || www.error != null) {
					callback(www.error, HttpError.Client);
					yield break;
				}
				callback(www.text, HttpError.None);
			}
		}


	}
}
