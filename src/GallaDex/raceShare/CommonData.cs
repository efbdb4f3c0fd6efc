/*
 * The ghost race's shared data and helpers: the level to race, the player's unique identifier
 * (PlayerPrefs "RandUIdentifier"), the leaderboard rows of the server's reply and their local
 * cache, text files in the data folder, the ghost files on the server (ES2.php, by file name), and
 * the text form of a recorded run: "#(x, y, z)#...#" for positions, "#(x, y, z, w)#...#" for
 * rotations (Vector3/Quaternion.ToString).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using GallaDex.TrackAndTrainFramework;

namespace galladex.raceShare
{
	public static class CommonData
	{
		public const string serverUrl = "http://www.gameserver.example/apps/raceshare/";
		const string uniqueIdentifierKey = "RandUIdentifier";

		/// <summary>
		/// The level the race scene builds (an index into its level arrays), set by the levels menu.
		/// </summary>
		public static int raceLevelToPlay = 0;

		public static bool isUniqueIdentifierSaved()
		{
			return getUniqueIdentifier().Length > 0;
		}

		/// <summary>
		/// Letters and digits only: the identifier is part of file names, and the race splits those
		/// names on '_'.
		/// </summary>
		public static string createRandUniqueIdentifier()
		{
			return Guid.NewGuid().ToString("N");
		}

		public static void saveRandUniqueIdentofier(string id)
		{
			PlayerPrefs.SetString(uniqueIdentifierKey, id);
			PlayerPrefs.Save();
		}

		public static string getUniqueIdentifier()
		{
			return PlayerPrefs.GetString(uniqueIdentifierKey);
		}

		/// <summary>
		/// The leaderboard of BDAccessController.getBestPlayers: one row a line, best first, as
		/// url-encoded column=value pairs. With updateCache the reply becomes the local cache of its
		/// track ("<track>_raceChacheData"), which isChachedData compares the next reply with.
		/// </summary>
		public static List<GameController.SharedPlayerPersonalData> getActivePlayersList(string data, bool updateCache)
		{
			List<GameController.SharedPlayerPersonalData> players = new List<GameController.SharedPlayerPersonalData>();
			string track = null;
			foreach (string line in data.Split('\n')) {
				if (line.Trim().Length == 0) {
					continue;
				}
				Dictionary<string, string> row = parseRow(line);
				track = valueOf(row, "track");
				GameController.SharedPlayerPersonalData p = new GameController.SharedPlayerPersonalData();
				p.country = valueOf(row, "country");
				p.raceTime = valueOf(row, "raceTime");
				p.nick = valueOf(row, "nick");
				p.position = valueOf(row, "position");
				p.uniqueIdentifier = valueOf(row, "uniqueIdentifier");
				p.avatarCode = valueOf(row, "avatarCode");
				players.Add(p);
			}
			if (updateCache && track != null) {
				saveTextFile(track + "_raceChacheData", data);
			}
			return players;
		}

		/// <summary>
		/// True when the list holds the same players with the same times, in the same order, as the
		/// track's cache: their ghost files have not changed, so the local copies can be used.
		/// </summary>
		public static bool isChachedData(List<GameController.SharedPlayerPersonalData> players, string track)
		{
			string cacheFile = track + "_raceChacheData";
			if (!CommonStaticData._fileExists(cacheFile)) {
				return false;
			}
			List<GameController.SharedPlayerPersonalData> cached = getActivePlayersList(loadSaveTextFile(cacheFile), false);
			if (cached.Count != players.Count) {
				return false;
			}
			for (int a = 0; a < players.Count; a++) {
				if (cached[a].uniqueIdentifier != players[a].uniqueIdentifier || cached[a].raceTime != players[a].raceTime) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The text of a file in the data folder, empty when there is none.
		/// </summary>
		public static string loadSaveTextFile(string fileName)
		{
			string path = Path.Combine(Application.persistentDataPath, fileName);
			return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
		}

		public static void saveTextFile(string fileName, string data)
		{
			File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), data);
		}

		/// <summary>
		/// Downloads a file of the server's file store and hands its text to retValue, or empty text
		/// on a failure.
		/// </summary>
		public static IEnumerator getWebStringFromFile(string fileName, MonoBehaviour owner, Action<string> retValue)
		{
			WWW www = new WWW(serverUrl + "ES2.php?webfilename=" + fileName);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log(owner.name + " getWebStringFromFile " + fileName + " error : " + www.error);
				retValue(string.Empty);
			} else {
				retValue(www.text);
			}
		}

		/// <summary>
		/// Uploads text as a file of the server's file store, replacing one of that name; with
		/// keepLocalCopy it is also written to the data folder.
		/// </summary>
		public static IEnumerator PostStringToFile(string fileName, string data, bool keepLocalCopy, MonoBehaviour owner)
		{
			if (keepLocalCopy) {
				saveTextFile(fileName, data);
			}
			WWWForm form = new WWWForm();
			form.AddBinaryData("data", Encoding.UTF8.GetBytes(data), fileName);
			WWW www = new WWW(serverUrl + "ES2.php?webfilename=" + fileName + "&mode=upload", form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log(owner.name + " PostStringToFile " + fileName + " error : " + www.error);
			}
		}

		public static List<Vector3> getV3ListFromString(string data)
		{
			List<Vector3> list = new List<Vector3>();
			foreach (float[] v in numbersList(data)) {
				list.Add(new Vector3(v[0], v[1], v[2]));
			}
			return list;
		}

		public static List<Quaternion> getQUAListFromString(string data)
		{
			List<Quaternion> list = new List<Quaternion>();
			foreach (float[] v in numbersList(data)) {
				list.Add(new Quaternion(v[0], v[1], v[2], v[3]));
			}
			return list;
		}

		// "#(1.0, 2.0, 3.0)#(4.0, 5.0, 6.0)#" gives {1,2,3} and {4,5,6}.
		static List<float[]> numbersList(string data)
		{
			List<float[]> list = new List<float[]>();
			foreach (string part in data.Split('#')) {
				string numbers = part.Trim().Trim('(', ')');
				if (numbers.Length == 0) {
					continue;
				}
				string[] items = numbers.Split(',');
				float[] v = new float[items.Length];
				for (int i = 0; i < items.Length; i++) {
					v[i] = float.Parse(items[i], CultureInfo.InvariantCulture);
				}
				list.Add(v);
			}
			return list;
		}

		/// <summary>
		/// A row of the server's table store: column=value pairs joined by '&', both url-encoded.
		/// </summary>
		public static Dictionary<string, string> parseRow(string line)
		{
			Dictionary<string, string> row = new Dictionary<string, string>();
			foreach (string pair in line.Trim().Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq > 0) {
					row[Uri.UnescapeDataString(pair.Substring(0, eq).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				}
			}
			return row;
		}

		static string valueOf(Dictionary<string, string> row, string column)
		{
			string value;
			return row.TryGetValue(column, out value) ? value : string.Empty;
		}
	}
}
