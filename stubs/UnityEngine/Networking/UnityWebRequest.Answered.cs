// Stand-in for the Unity engine (UnityEngine.Networking): the two kinds of failed request (isHttpError: the server
// answered with an error status; isNetworkError: no answer came), and a request already answered, which a
// server-side stand-in hands back.
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
	public partial class UnityWebRequest
	{
		public bool isHttpError => error != null && error.StartsWith("HTTP/");
		public bool isNetworkError => error != null && !isHttpError;

		internal static UnityWebRequest Answered(string url, string error, string text)
		{
			UnityWebRequest r = new UnityWebRequest(url, HttpMethod.Post, null) { error = error, m_done = true };
			r.downloadHandler.data = Encoding.UTF8.GetBytes(text);
			return r;
		}
	}
}
