// Stand-in for the Unity engine (UnityEngine.Networking): UnityWebRequest hands the request on to .NET's
// HttpClient (file:// URLs read the file); its operation is done once the task has ended.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public partial class UnityWebRequest : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string m_url;
		readonly HttpMethod m_method;
		readonly HttpContent m_content;
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		Task<(byte[] data, string error)> m_task;
		UnityWebRequestAsyncOperation m_operation;
		bool m_done;

		/// <summary>
		/// Never read by this stub, so the request goes out the same whatever this holds; in Unity
		/// it chooses HTTP/1.1 chunked transfer encoding for the upload.
		/// </summary>
		public bool chunkedTransfer;
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url, HttpMethod method, HttpContent content)
		{
			m_url = url;
			m_method = method;
			m_content = content;
		}

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null);

		public static UnityWebRequest Post(string uri, WWWForm formData) =>
			new UnityWebRequest(uri, HttpMethod.Post, formData.ToContent());

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call hands back the operation of the first and starts nothing new, whereas
			// Unity throws an InvalidOperationException when a request that was already sent is
			// sent again.
			if (m_operation == null)
			{
				CancellationToken token = m_cancel.Token;
				m_task = Task.Run(() => Run(token));
				m_operation = new UnityWebRequestAsyncOperation(this);
			}
			return m_operation;
		}

		async Task<(byte[], string)> Run(CancellationToken token)
		{
			try
			{
				if (m_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					return (await File.ReadAllBytesAsync(FilePath(m_url), token), null);
				}
				using HttpRequestMessage message = new HttpRequestMessage(m_method, m_url) { Content = m_content };
				using HttpResponseMessage response = await s_client.SendAsync(message, token);
				byte[] body = await response.Content.ReadAsByteArrayAsync(token);
				int code = (int)response.StatusCode;
				return (body, code >= 400 ? "HTTP/1.1 " + code + " " + response.ReasonPhrase : null);
			}
			catch (OperationCanceledException) when (token.IsCancellationRequested)
			{
				return (null, "Request aborted");
			}
			catch (HttpRequestException)
			{
				return (null, "Cannot connect to destination host");
			}
			catch (Exception e)
			{
				return (null, e.Message);
			}
		}

		// "file:///tmp/a b.png" or "file:////tmp/a%20b.png" -> "/tmp/a b.png"; "file:///C:/x" -> "C:/x"
		static string FilePath(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			while (path.StartsWith("//")) path = path.Substring(1);
			return path.Length > 2 && path[0] == '/' && path[2] == ':' ? path.Substring(1) : path;
		}

		// Called on the main thread by the operation: the results appear when the task has ended.
		internal bool Poll()
		{
			if (!m_done && m_task != null && m_task.IsCompleted)
			{
				(downloadHandler.data, error) = m_task.Result;
				m_done = true;
			}
			return m_done;
		}

		public void Dispose()
		{
			if (m_task != null && !m_task.IsCompleted) m_cancel.Cancel();
		}
	}

	public partial class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest m_request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { m_request = request; }

		public override bool isDone
		{
			get
			{
				if (!base.isDone && m_request.Poll()) Complete();
				return base.isDone;
			}
		}
	}

	public partial class DownloadHandler
	{
		public byte[] data { get; internal set; }
		public string text => data == null ? "" : Encoding.UTF8.GetString(data);
	}
}
