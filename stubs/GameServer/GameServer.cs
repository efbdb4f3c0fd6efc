// Stand-in for the game's web server: nickname/poll tables, info files, the ES2 file store, game data uploads and a generic table.php row store, over plain HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Row = System.Collections.Generic.OrderedDictionary<string, string>;

namespace GameServer {
	public class Server {
		readonly int port;
		readonly string dataDir;
		readonly TableStore store;
		HttpListener listener;

		public Server(int port, string dataDir) {
			this.port = port;
			this.dataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(this.dataDir);
			store = new TableStore(Path.Combine(this.dataDir, "tables"));
		}

		public void Start() {
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			thread.Start(listener);
		}

		public void Stop() {
			if (listener == null) return;
			listener.Close();
			listener = null;
		}

		public static void Main(string[] args) {
			string portText = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			int port = string.IsNullOrEmpty(portText) ? 8085 : int.Parse(portText);
			string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
			if (string.IsNullOrEmpty(dir)) dir = "./serverdata";
			Server server = new Server(port, dir);
			server.Start();
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ data " + server.dataDir);
			Thread.Sleep(Timeout.Infinite);
		}

		void Loop(object state) {
			HttpListener l = (HttpListener)state;
			while (true) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext();
				} catch (Exception) {
					if (!l.IsListening) return;
					continue;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx) {
			Reply reply;
			Request req = null;
			try {
				req = new Request(ctx.Request);
				lock (store) reply = Route(req);
			} catch (Exception e) {
				reply = Text(500, "ERROR: " + e.Message);
			}
			try {
				ctx.Response.StatusCode = reply.Status;
				ctx.Response.ContentType = reply.ContentType;
				ctx.Response.ContentLength64 = reply.Body.Length;
				ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				ctx.Response.Close();
			} catch (Exception) {
				ctx.Response.Abort();
			}
			string path = req != null ? req.Path : ctx.Request.RawUrl;
			Console.WriteLine(ctx.Request.HttpMethod + " " + path + " -> " + reply.Status);
		}

		Reply Route(Request req) {
			switch (req.Name) {
				case "chech_for_nick.php":
					return Text(200, store.Select("nicknames", Where("name", req.Field("nickname"))).Count > 0 ? "1" : "0");
				case "insert_nick.php":
					store.Insert("nicknames", NewRow("name", req.Field("name"), "country", req.Field("country")));
					return Text(200, "OK");
				case "insert_poll.php":
					store.Insert("polls", NewRow("gamename", req.Field("gamename"), "country", req.Field("country")));
					return Text(200, "OK");
				case "check_connection.php":
					return Text(200, "OK");
				case "get_country.php":
					string country = Environment.GetEnvironmentVariable("GAME_SERVER_COUNTRY");
					return Text(200, string.IsNullOrEmpty(country) ? "US" : country);
				case "get_general_info.php":
					return InfoFile("generalinfo", req.Field("message"));
				case "get_game_detail.php":
					return InfoFile("gamedetail", req.Field("detail"));
				case "ES2.php":
					return Es2(req);
				case "uploadGameData.php":
					return UploadGameData(req);
				case "table.php":
					return Table(req);
				default:
					return Text(404, "NOT FOUND");
			}
		}

		Reply InfoFile(string folder, string name) {
			if (!TableStore.IsPlainName(name)) return Text(400, "ERROR");
			string file = Path.Combine(dataDir, folder, name + ".txt");
			return new Reply(200, Reply.TextType, File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
		}

		Reply Es2(Request req) {
			string name = Request.Get(req.Query, "webfilename");
			if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.Contains('/') || name.Contains('\\'))
				return Text(400, "ERROR");
			string dir = Path.Combine(dataDir, "es2");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, Uri.EscapeDataString(name).Replace("*", "%2A"));
			string mode = Request.Get(req.Query, "mode");
			if (string.IsNullOrEmpty(mode)) mode = "download";
			switch (mode) {
				case "download":
					if (!File.Exists(file)) return Text(404, "ERROR: file not found");
					return new Reply(200, "application/octet-stream", File.ReadAllBytes(file));
				case "upload":
					if (req.Method != "POST") return Text(400, "ERROR");
					byte[] data = req.Body;
					if (req.IsMultipart) {
						Part part = req.FindPart("data", false);
						if (part == null) return Text(400, "ERROR");
						data = part.Data;
					}
					File.WriteAllBytes(file, data);
					return Text(200, "OK");
				case "delete":
					if (!File.Exists(file)) return Text(404, "ERROR: file not found");
					File.Delete(file);
					return Text(200, "OK");
				default:
					return Text(400, "ERROR");
			}
		}

		Reply UploadGameData(Request req) {
			Part part = req.FindPart("fileUpload", true);
			if (req.Field("action") != "Upload" || part == null) return Text(400, "ERROR");
			string name = Path.GetFileName(part.FileName.Replace('\\', '/'));
			if (name == "" || name == "." || name == "..") return Text(400, "ERROR");
			string dir = Path.Combine(dataDir, "uploads");
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, name), part.Data);
			return Text(200, "OK");
		}

		Reply Table(Request req) {
			string table = req.Field("table");
			if (!TableStore.IsPlainName(table)) return Text(400, "ERROR");
			List<KeyValuePair<string, string>> where = Prefixed(req.Form, "w_");
			switch (req.Field("action")) {
				case "insert":
					Row row = new Row();
					foreach (KeyValuePair<string, string> kv in Prefixed(req.Form, "f_")) row[kv.Key] = kv.Value;
					store.Insert(table, row);
					return Text(200, "OK");
				case "select":
					StringBuilder sb = new StringBuilder();
					foreach (Row r in store.Select(table, where)) sb.Append(TableStore.Encode(r)).Append('\n');
					return Text(200, sb.ToString());
				case "delete":
					return Text(200, store.Delete(table, where).ToString());
				case "update":
					return Text(200, store.Update(table, where, Prefixed(req.Form, "s_")).ToString());
				case "count":
					return Text(200, store.Select(table, where).Count.ToString());
				default:
					return Text(400, "ERROR");
			}
		}

		static List<KeyValuePair<string, string>> Prefixed(List<KeyValuePair<string, string>> fields, string prefix) {
			List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> kv in fields)
				if (kv.Key.StartsWith(prefix, StringComparison.Ordinal))
					result.Add(new KeyValuePair<string, string>(kv.Key.Substring(prefix.Length), kv.Value));
			return result;
		}

		static List<KeyValuePair<string, string>> Where(string column, string value) {
			return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(column, value ?? "") };
		}

		static Row NewRow(string k1, string v1, string k2, string v2) {
			Row row = new Row();
			row[k1] = v1 ?? "";
			row[k2] = v2 ?? "";
			return row;
		}

		static Reply Text(int status, string body) {
			return new Reply(status, Reply.TextType, Encoding.UTF8.GetBytes(body));
		}
	}

	class Reply {
		public const string TextType = "text/plain; charset=utf-8";
		public readonly int Status;
		public readonly string ContentType;
		public readonly byte[] Body;

		public Reply(int status, string contentType, byte[] body) {
			Status = status;
			ContentType = contentType;
			Body = body;
		}
	}
}
