// A parsed request for the game server stand-in: route name, decoded query, url-encoded or multipart form fields, and file parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GameServer {
	class Part {
		public string Name;
		public string FileName;   // null for plain fields
		public byte[] Data;
	}

	class Request {
		public readonly string Method;
		public readonly string Path;
		public readonly string Name;   // last path segment, used for routing
		public readonly byte[] Body;
		public readonly bool IsMultipart;
		public readonly List<KeyValuePair<string, string>> Query;
		public readonly List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();
		public readonly List<Part> Parts = new List<Part>();

		public Request(HttpListenerRequest http) {
			Method = http.HttpMethod;
			string raw = http.RawUrl ?? "/";
			int q = raw.IndexOf('?');
			Path = q < 0 ? raw : raw.Substring(0, q);
			Name = Path.Substring(Path.LastIndexOf('/') + 1);
			Query = ParseUrlEncoded(q < 0 ? "" : raw.Substring(q + 1));
			MemoryStream ms = new MemoryStream();
			http.InputStream.CopyTo(ms);
			Body = ms.ToArray();
			string type = http.ContentType ?? "";
			if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)) {
				IsMultipart = true;
				ParseMultipart(Boundary(type));
			} else if (Body.Length > 0 && (type == "" || type.Contains("x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))) {
				Form = ParseUrlEncoded(Encoding.UTF8.GetString(Body));
			}
		}

		public string Field(string name) {
			return Get(Form, name);
		}

		public Part FindPart(string name, bool needFileName) {
			foreach (Part p in Parts)
				if (p.Name == name && (!needFileName || !string.IsNullOrEmpty(p.FileName))) return p;
			return null;
		}

		public static string Get(List<KeyValuePair<string, string>> fields, string name) {
			foreach (KeyValuePair<string, string> kv in fields)
				if (kv.Key == name) return kv.Value;
			return null;
		}

		static List<KeyValuePair<string, string>> ParseUrlEncoded(string text) {
			List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
			foreach (string pair in text.Split('&')) {
				if (pair == "") continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				result.Add(new KeyValuePair<string, string>(key, value));
			}
			return result;
		}

		static string Boundary(string contentType) {
			foreach (string param in contentType.Split(';')) {
				string p = param.Trim();
				if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase)) return p.Substring(9).Trim('"');
			}
			throw new InvalidDataException("multipart boundary missing");
		}

		// Latin1 maps bytes 1:1 to chars, so string offsets are byte offsets.
		void ParseMultipart(string boundary) {
			string s = Encoding.Latin1.GetString(Body);
			string delim = "--" + boundary;
			int pos = s.IndexOf(delim, StringComparison.Ordinal);
			while (pos >= 0) {
				pos += delim.Length;
				if (string.CompareOrdinal(s, pos, "--", 0, 2) == 0) break;
				int headEnd = s.IndexOf("\r\n\r\n", pos, StringComparison.Ordinal);
				if (headEnd < 0) break;
				int next = s.IndexOf("\r\n" + delim, headEnd + 4, StringComparison.Ordinal);
				if (next < 0) break;
				Part part = new Part { Data = Body[(headEnd + 4)..next] };
				foreach (string line in s.Substring(pos, headEnd - pos).Split("\r\n")) {
					if (!line.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase)) continue;
					foreach (string param in line.Split(';')) {
						string p = param.Trim();
						int eq = p.IndexOf('=');
						if (eq < 0) continue;
						string value = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(p.Substring(eq + 1).Trim().Trim('"')));
						string key = p.Substring(0, eq).Trim().ToLowerInvariant();
						if (key == "name") part.Name = value;
						else if (key == "filename") part.FileName = value;
					}
				}
				Parts.Add(part);
				if (part.FileName == null && part.Name != null)
					Form.Add(new KeyValuePair<string, string>(part.Name, Encoding.UTF8.GetString(part.Data)));
				pos = next + 2;
			}
		}
	}
}
