// Row store for the game server stand-in: named tables of ordered string rows, each saved as <dir>/<table>.txt, one url-encoded row per line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Row = System.Collections.Generic.OrderedDictionary<string, string>;

namespace GameServer {
	class TableStore {
		readonly string dir;
		readonly Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>();

		public TableStore(string dir) {
			this.dir = dir;
		}

		public static bool IsPlainName(string name) {
			if (string.IsNullOrEmpty(name)) return false;
			foreach (char c in name)
				if (!(c == '_' || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))) return false;
			return true;
		}

		public void Insert(string table, Row row) {
			Load(table).Add(row);
			Save(table);
		}

		public List<Row> Select(string table, List<KeyValuePair<string, string>> where) {
			return Load(table).FindAll(r => Matches(r, where));
		}

		public int Delete(string table, List<KeyValuePair<string, string>> where) {
			int count = Load(table).RemoveAll(r => Matches(r, where));
			if (count > 0) Save(table);
			return count;
		}

		public int Update(string table, List<KeyValuePair<string, string>> where, List<KeyValuePair<string, string>> set) {
			List<Row> matches = Select(table, where);
			foreach (Row row in matches)
				foreach (KeyValuePair<string, string> kv in set) row[kv.Key] = kv.Value;
			if (matches.Count > 0) Save(table);
			return matches.Count;
		}

		public static string Encode(Row row) {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in row) {
				if (sb.Length > 0) sb.Append('&');
				sb.Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value ?? ""));
			}
			return sb.ToString();
		}

		static Row Decode(string line) {
			Row row = new Row();
			foreach (string pair in line.Split('&')) {
				if (pair == "") continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				row[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return row;
		}

		// A row missing a column matches only an empty filter value.
		static bool Matches(Row row, List<KeyValuePair<string, string>> where) {
			foreach (KeyValuePair<string, string> kv in where) {
				string value;
				if (!row.TryGetValue(kv.Key, out value)) value = "";
				if (value != kv.Value) return false;
			}
			return true;
		}

		string FilePath(string table) {
			return Path.Combine(dir, table + ".txt");
		}

		List<Row> Load(string table) {
			List<Row> rows;
			if (tables.TryGetValue(table, out rows)) return rows;
			rows = new List<Row>();
			string file = FilePath(table);
			if (File.Exists(file)) {
				string text = File.ReadAllText(file);
				if (text.Length > 0) {
					if (text.EndsWith('\n')) text = text.Substring(0, text.Length - 1);
					foreach (string line in text.Split('\n')) rows.Add(Decode(line.TrimEnd('\r')));
				}
			}
			tables[table] = rows;
			return rows;
		}

		void Save(string table) {
			StringBuilder sb = new StringBuilder();
			foreach (Row row in tables[table]) sb.Append(Encode(row)).Append('\n');
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath(table), sb.ToString(), new UTF8Encoding(false));
		}
	}
}
