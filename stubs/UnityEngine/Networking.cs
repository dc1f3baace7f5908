// Stand-in for the engine's HTTP (WWW, UnityEngine.Networking.UnityWebRequest): real requests, to loopback hosts only;
// any other host fails as a phone without network would. A request completes at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;
using UnityEngine.StandIn;

namespace UnityEngine.StandIn
{
	internal sealed class HttpJob
	{
		static readonly HttpClient _client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

		public string url;
		public string method = "GET";
		public byte[] body;
		public readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		public int timeoutSeconds;

		public bool done;
		public bool networkError;
		public string error;
		public long status;
		public byte[] response;
		public Action onDone;
		Task<HttpResponseMessage> _task;
		int _frame;

		public static bool IsLoopback(Uri uri)
		{
			if (uri.IsLoopback || string.Equals(uri.Host, "localhost", StringComparison.OrdinalIgnoreCase))
				return true;
			IPAddress ip;
			return IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip);
		}

		public void Start()
		{
			_frame = Time.frameCount;
			Net.Add(this);
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				return;
			if (!IsLoopback(uri))
				return;
			HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), uri);
			if (body != null)
				req.Content = new ByteArrayContent(body);
			foreach (KeyValuePair<string, string> h in headers)
			{
				if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
				{
					if (req.Content == null)
						req.Content = new ByteArrayContent(new byte[0]);
					req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
				}
				else if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
					req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60));
			_task = _client.SendAsync(req, cts.Token);
		}

		public bool Due { get { return !done && Time.frameCount > _frame; } }

		// Called at the start of a later frame: waits for the answer so that runs are repeatable.
		public void Complete()
		{
			if (done)
				return;
			if (_task == null)
			{
				networkError = true;
				error = Uri.IsWellFormedUriString(url, UriKind.Absolute) ? "Cannot resolve destination host (no network)" : "Malformed URL";
			}
			else
			{
				try
				{
					HttpResponseMessage res = _task.GetAwaiter().GetResult();
					status = (long)res.StatusCode;
					response = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
				catch (OperationCanceledException)
				{
					networkError = true;
					error = "Request timeout";
				}
				catch (Exception)
				{
					networkError = true;
					error = "Cannot connect to destination host";
				}
			}
			done = true;
			if (onDone != null)
				onDone();
		}

		public void Abort()
		{
			if (done)
				return;
			networkError = true;
			error = "Request aborted";
			done = true;
		}
	}

	internal static class Net
	{
		static readonly List<HttpJob> _pending = new List<HttpJob>();

		public static void Add(HttpJob job) { _pending.Add(job); }

		public static void CompletePending()
		{
			foreach (HttpJob job in _pending.ToArray())
				if (job.Due)
					job.Complete();
			_pending.RemoveAll(j => j.done);
		}

		public static void Reset() { _pending.Clear(); }
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly HttpJob _job;
		Texture2D _texture;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			_job = new HttpJob { url = url, method = postData == null ? "GET" : "POST", body = postData };
			if (postData != null)
				_job.headers["Content-Type"] = "application/x-www-form-urlencoded";
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					_job.headers[h.Key] = h.Value;
			_job.Start();
		}

		public string url { get { return _job.url; } }
		public bool isDone { get { return _job.done; } }
		public override bool keepWaiting { get { return !_job.done; } }

		public string error
		{
			get
			{
				if (!_job.done)
					return null;
				if (_job.networkError)
					return _job.error;
				if (_job.status >= 400)
					return _job.status + " " + ((HttpStatusCode)_job.status).ToString();
				return null;
			}
		}

		public byte[] bytes { get { return _job.done && _job.response != null ? _job.response : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				// A blank texture is returned whatever was downloaded; Unity decodes the response
				// bytes into the texture.
				if (_texture == null)
					_texture = (Texture2D)ResourceCache.Blank(typeof(Texture2D), "");
				return _texture;
			}
		}

		public void Dispose() { _job.Abort(); }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] _data;
		public byte[] data { get { return _data; } }
		public string text { get { return _data == null ? null : Encoding.UTF8.GetString(_data); } }
		public bool isDone { get; internal set; }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] _data;
		public byte[] data { get { return _data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { _data = data; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest _request;
		public UnityWebRequest webRequest { get { return _request; } }
		public override bool isDone { get { return _request._job != null && _request._job.done; } }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";

		internal HttpJob _job;
		readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

		public UnityWebRequest() { }
		public UnityWebRequest(string url) { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; } = "GET";
		/// <summary>
		/// A timeout of 0 still ends the request after 60 seconds in this stub, whereas Unity
		/// treats 0 as no timeout.
		/// </summary>
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		}

		public static UnityWebRequest Post(string uri, string postData)
		{
			// The body is sent as plain UTF-8 bytes in this stub, whereas Unity URL-escapes
			// postData before encoding it.
			UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")));
			r.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
			return r;
		}

		public static UnityWebRequest Put(string uri, byte[] bodyData)
		{
			return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
		}

		public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? "")); }

		public void SetRequestHeader(string name, string value) { _headers[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (_job != null)
				throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
			_job = new HttpJob { url = url, method = method, timeoutSeconds = timeout, body = uploadHandler != null ? uploadHandler.data : null };
			if (uploadHandler != null && !string.IsNullOrEmpty(uploadHandler.contentType))
				_job.headers["Content-Type"] = uploadHandler.contentType;
			foreach (KeyValuePair<string, string> h in _headers)
				_job.headers[h.Key] = h.Value;
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { _request = this };
			_job.onDone = delegate
			{
				if (downloadHandler != null)
				{
					downloadHandler._data = _job.response;
					downloadHandler.isDone = true;
				}
			};
			_job.Start();
			return op;
		}

		public bool isDone { get { return _job != null && _job.done; } }
		public bool isNetworkError { get { return _job != null && _job.done && _job.networkError; } }
		public bool isHttpError { get { return _job != null && _job.done && !_job.networkError && _job.status >= 400; } }
		/// <summary>
		/// Only network failures set error in this stub; Unity also sets it for an HTTP error
		/// status such as 404.
		/// </summary>
		public string error { get { return _job != null && _job.done && _job.networkError ? _job.error : null; } }
		public long responseCode { get { return _job != null && _job.done ? _job.status : -1; } }

		/// <summary>
		/// Releases nothing and leaves both handlers alive in this stub; Unity frees the request
		/// here and by default disposes its handlers.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
