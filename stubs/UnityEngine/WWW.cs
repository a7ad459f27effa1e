// Stands in for Unity's engine (part: WWW and WWWForm; requests go to stand-in servers registered in EngineHost).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Form fields for a request; a stand-in server reads them from fields.</summary>
	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}

		public void AddField(string fieldName, int i)
		{
			fields[fieldName] = i.ToString();
		}
	}

	/// <summary>
	/// A request, done when created: file:// reads the file; a URL with a registered stand-in server gets its
	/// answer; anything else fails as an offline request does.
	/// </summary>
	public class WWW : IDisposable
	{
		byte[] data = new byte[0];

		public string url { get; private set; }
		public string error { get; private set; }

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public WWW(string url) : this(url, (WWWForm)null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path))
					data = File.ReadAllBytes(path);
				else
					error = "Couldn't open file " + path;
				return;
			}
			Func<string, WWWForm, string> server = EngineHost.FindServer(url);
			if (server == null)
			{
				Uri uri;
				error = "Could not resolve host: " + (Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : url);
				return;
			}
			string response = server(url, form);
			if (response == null)
				error = "500 Internal Server Error";
			else
				data = Encoding.UTF8.GetBytes(response);
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		public byte[] bytes
		{
			get { return data; }
		}

		/// <summary>A texture of the PNG's size (pixels not decoded); a small blank one if it is no PNG.</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(8, 8);
				t.LoadImage(data);
				return t;
			}
		}

		public void Dispose()
		{
		}
	}
}
