/*
 * The ghost race's records on the server: the table "raceshare_records" of its table store, one
 * row a player and track (track, uniqueIdentifier, nick, country, raceTime in seconds,
 * avatarCode), and the check for a ghost file in its file store (ES2.php). It sits on the race's
 * GameController object: a query answers there, queryResponse 1 with queryResponseData on success,
 * 2 on a failure. A write answers nothing; its caller waits for the coroutine itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace galladex.raceShare
{
	public class BDAccessController : MonoBehaviour
	{
		const string recordsTable = "raceshare_records";

		// How many of the best players of a track race as ghosts.
		public int maxBestPlayers = 10;

		void answer(string data)
		{
			GameController gc = GetComponent<GameController>();
			if (data == null) {
				gc.queryResponse = 2;
				return;
			}
			gc.queryResponseData = data;
			gc.queryResponse = 1;
		}

		/// <summary>
		/// The best players of the track, fastest first, one row a line with its "position" (1 for
		/// the fastest) added.
		/// </summary>
		public IEnumerator getBestPlayers(string track)
		{
			string reply = null;
			yield return StartCoroutine(tableRequest("select", (value) => { reply = value; }, "w_track", track));
			if (reply == null) {
				answer(null);
				yield break;
			}
			List<string> rows = new List<string>();
			foreach (string line in reply.Split('\n')) {
				if (line.Trim().Length > 0) {
					rows.Add(line.Trim());
				}
			}
			rows.Sort((a, b) => seconds(a).CompareTo(seconds(b)));
			StringBuilder best = new StringBuilder();
			for (int a = 0; a < rows.Count && a < maxBestPlayers; a++) {
				best.Append(rows[a]).Append("&position=").Append(a + 1).Append('\n');
			}
			answer(best.ToString());
		}

		/// <summary>
		/// Answers 1 when the server's file store holds the file.
		/// </summary>
		public IEnumerator checkForFile(string fileName)
		{
			WWW www = new WWW(CommonData.serverUrl + "ES2.php?webfilename=" + fileName);
			yield return www;
			answer(string.IsNullOrEmpty(www.error) ? string.Empty : null);
		}

		/// <summary>
		/// Not a coroutine: the race calls it as a plain method and waits for the answer, the stored
		/// time of the player on the track, or empty text when there is no record.
		/// </summary>
		public void recordExsists(string uniqueIdentifier, string track)
		{
			StartCoroutine(getRecordTime(uniqueIdentifier, track));
		}

		IEnumerator getRecordTime(string uniqueIdentifier, string track)
		{
			string reply = null;
			yield return StartCoroutine(tableRequest("select", (value) => { reply = value; }, "w_uniqueIdentifier", uniqueIdentifier, "w_track", track));
			if (reply == null) {
				answer(null);
				yield break;
			}
			string time = string.Empty;
			foreach (string line in reply.Split('\n')) {
				if (line.Trim().Length > 0) {
					Dictionary<string, string> row = CommonData.parseRow(line);
					time = row.ContainsKey("raceTime") ? row["raceTime"] : string.Empty;
					break;
				}
			}
			answer(time);
		}

		public IEnumerator insertNewRecord(string uniqueIdentifier, string track, string nick, string country, float time)
		{
			yield return StartCoroutine(tableRequest("insert", null, "f_track", track, "f_uniqueIdentifier", uniqueIdentifier, "f_nick", nick,
				"f_country", country, "f_raceTime", secondsText(time), "f_avatarCode", PlayerPrefs.GetString("myAvatarImageCode")));
		}

		public IEnumerator updateRecord(string uniqueIdentifier, string track, float time)
		{
			yield return StartCoroutine(tableRequest("update", null, "w_uniqueIdentifier", uniqueIdentifier, "w_track", track, "s_raceTime", secondsText(time)));
		}

		public IEnumerator deleteRecord(string uniqueIdentifier, string track)
		{
			yield return StartCoroutine(tableRequest("delete", null, "w_uniqueIdentifier", uniqueIdentifier, "w_track", track));
		}

		// Posts one request to the table store; retValue gets the reply text, or null on a failure.
		IEnumerator tableRequest(string action, Action<string> retValue, params string[] fields)
		{
			WWWForm form = new WWWForm();
			form.AddField("action", action);
			form.AddField("table", recordsTable);
			for (int i = 0; i + 1 < fields.Length; i += 2) {
				form.AddField(fields[i], fields[i + 1]);
			}
			WWW www = new WWW(CommonData.serverUrl + "table.php", form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log("raceshare " + action + " error : " + www.error);
			}
			if (retValue != null) {
				retValue(string.IsNullOrEmpty(www.error) ? www.text : null);
			}
		}

		static string secondsText(float time)
		{
			return time.ToString("0.0######", CultureInfo.InvariantCulture);
		}

		static float seconds(string row)
		{
			string text;
			float value;
			CommonData.parseRow(row).TryGetValue("raceTime", out text);
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.MaxValue;
		}
	}
}
