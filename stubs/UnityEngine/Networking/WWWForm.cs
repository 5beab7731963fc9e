// Stand-in for the Unity engine (UnityEngine): WWWForm, the fields of a form posted as
// application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));

		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		internal HttpContent ToContent() => new FormUrlEncodedContent(m_fields);
	}
}
