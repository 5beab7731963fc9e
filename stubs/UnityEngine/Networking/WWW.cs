// Stand-in for the Unity engine (UnityEngine): WWW, a GET through the UnityWebRequest stand-in that a
// coroutine waits on; text, error and texture are read once it is done.
using UnityEngine.Networking;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction
	{
		readonly UnityWebRequest m_request;
		readonly UnityWebRequestAsyncOperation m_operation;

		public WWW(string url)
		{
			m_request = UnityWebRequest.Get(url);
			m_operation = m_request.SendWebRequest();
		}

		public override bool keepWaiting => !m_operation.isDone;

		public string text => m_operation.isDone ? m_request.downloadHandler.text : "";

		// null when the request succeeded or is still running
		public string error => m_operation.isDone ? m_request.error : null;

		// Releases the request; text, error and texture are read before.
		public void Dispose() => m_request.Dispose();

		// A new texture on each read; bytes that are not a PNG leave it blank at 2x2.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				if (m_operation.isDone && m_request.downloadHandler.data != null) t.LoadImage(m_request.downloadHandler.data);
				return t;
			}
		}
	}
}
