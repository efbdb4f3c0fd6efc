// Stand-in for Unity's WWW and WWWForm: real HTTP. Every http(s) address has its scheme and host
// replaced by the setting GAME_SERVER (default http://127.0.0.1:8085), so the hosts the scripts
// name all reach the game server stand-in on this machine. A request runs to its end when made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// WWWForm's field and file lists below are read by Content(), which picks form-urlencoded for
	/// plain fields and multipart as soon as any file is added.
	/// </summary>
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();

		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public void AddBinaryData(string name, byte[] data) { AddBinaryData(name, data, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string name, byte[] data, string fileName) { AddBinaryData(name, data, fileName, "application/octet-stream"); }
		public void AddBinaryData(string name, byte[] data, string fileName, string mimeType)
		{
			files.Add(Tuple.Create(name, data ?? new byte[0], fileName, mimeType ?? "application/octet-stream"));
		}

		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
			foreach (var f in files) {
				ByteArrayContent b = new ByteArrayContent(f.Item2);
				b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
				m.Add(b, f.Item1, f.Item3);
			}
			return m;
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		public string url;
		public byte[] bytes = new byte[0];
		public string error;
		public bool isDone = true;
		public float progress = 1f;
		/// <summary>
		/// Unity fills responseHeaders from the reply; this stub never writes to it, so it stays
		/// empty.
		/// </summary>
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form.Content()) { }
		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }

		WWW(string url, HttpContent content)
		{
			this.url = url;
			if (url.StartsWith("file://")) {
				string path = url.Substring(7);
				if (File.Exists(path)) bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
				return;
			}
			error = Send(MapToServer(url), content, out bytes);
		}

		/// <summary>The address as sent: the scheme and host of GAME_SERVER, the path and query kept, '#' escaped.</summary>
		public static string MapToServer(string url)
		{
			string server = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8085").TrimEnd('/');
			int start = url.IndexOf("://", StringComparison.Ordinal);
			string rest = start < 0 ? url : url.Substring(start + 3);
			int slash = rest.IndexOf('/');
			string path = slash < 0 ? "/" : rest.Substring(slash);
			return server + path.Replace("#", "%23").Replace(" ", "%20");
		}

		internal static string Send(string address, HttpContent content, out byte[] body)
		{
			body = new byte[0];
			try {
				HttpResponseMessage r = content == null ? client.GetAsync(address).Result : client.PostAsync(address, content).Result;
				body = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) return (int)r.StatusCode + " " + r.ReasonPhrase;
				return null;
			} catch (Exception) {
				return "Cannot connect to destination host";
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
		public override bool keepWaiting { get { return false; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		/// <summary>
		/// Dispose does nothing here, unlike Unity's WWW, where it aborts a request still in
		/// progress and frees its resources.
		/// </summary>
		public void Dispose() { }
	}
}
