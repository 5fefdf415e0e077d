// Stand-in for the Unity engine: WWW and WWWForm, answered by the host-set WWW.Server at once.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		// Stand-in: a read-only view of the fields, for the server.
		public IReadOnlyDictionary<string, string> Fields { get { return fields; } }

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	public class WWW
	{
		// Set by the host: answers a url and a form (null when there is none), or null for no answer.
		public static System.Func<string, WWWForm, string> Server;

		public readonly string text = string.Empty;
		public readonly string error;
		public readonly Texture2D texture;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			string answer = Server == null ? null : Server(url, form);
			if (answer == null)
			{
				error = "Couldn't resolve host: " + url;
				return;
			}
			text = answer;
			// Unity decodes the downloaded image; this texture only carries the url as its name.
			texture = new Texture2D { name = url };
		}
	}
}
