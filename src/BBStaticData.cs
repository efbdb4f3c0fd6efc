/*
 * State shared by every scene of the game maker (which game, level, scene and player are being
 * edited or played) and the calls to the game's web server: the connection and country checks,
 * the general-info messages, the nickname, and the tables of players' games and ratings.
 * Every server call is a coroutine that reports its result through a callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using GallaDex.TrackAndTrainFramework;

public static class BBStaticData
{
	public enum GameType
	{
		FPS,
		CARRACE,
		TOYWAR,
		FLAPPY,
		BEAR,
		NEWFPSISLE,
		NEWFPSDESERT,
		HELY3D,
		DUZOMBI
	}

	public enum GeneralInfoMessage
	{
		advertising,
		useCheckMulti,
		startingMessage,
		devMessage,
		devcarmessage,
		createfpsmess
	}

	// One row of a players' games table; isMultilevel is "0" or the number of stages. A struct:
	// the editors start a row from default(PlayerGameTableAllRows) and set its fields.
	[Serializable]
	public struct PlayerGameTableAllRows
	{
		public string name;
		public string gameType;
		public string country;
		public string gameIcon;
		public string description;
		public string sceneName;
		public string levelCode;
		public string uniqueId;
		public string gameName;
		public string userIcon;
		public string es2FileIdentifier;
		public string isMultilevel;
	}

	// The rating of a game: its stars picture (null when nobody rated it) and the number of votes.
	public class RatingData
	{
		public Sprite sprite;
		public int ratedNumber;
	}

	// The bullets the player starts with, per weapon.
	public struct PlayerBulletsNumbers
	{
		public int deagle;
		public int sniper;
		public int grenade;
		public int m79;
		public int m8;
		public int mp5k;
		public int rpg;
		public int stw;
	}

	const string serverUrl = "http://www.gameserver.example/apps/socialgameing/";
	const string gamesTable = "playersgames";
	const string ratingsTable = "ratings";
	const string carRaceTable = "playerscarracegames";

	public static string sceneToLoad = string.Empty;
	public static string currentNickname = string.Empty;
	public static string currentScenename = string.Empty;
	public static string currentGameName = string.Empty;
	public static string currentPlayerNick = string.Empty;

	public static bool currentGameIsForPlay = false;
	// The game maker is the develop release (the scripts only ever set it true): the FPS editor
	// marks the placeholders it fills.
	public static bool isDevelopRelease = true;
	public static bool playingOtherGame = false;
	public static bool gotCreateNewGameAtStart = false;
	public static bool alreadyShowedCreatefpsmess = false;
	public static bool alreadyShowedStartingMessage = false;
	public static bool alreadyShowedDevMessage = false;
	public static bool alreadyShowedDevcarmessage = false;
	public static bool boughtCanPlayAlone = false;
	public static bool hasRemovedADV = false;
	public static bool useAssetBundleTest = false;

	public static int currentTrackID = 0;
	public static int creatinglevelCode = 0;
	public static int numberOfLevelsOnPlayOtherGame = 0;
	public static int currentMultilevelLevel = 0;
	public static int currentMultilevelTotalLevels = 0;

	public static GameType creatingGameType = GameType.FPS;
	public static GameType gameType = GameType.FPS;

	// FPS editor and play
	public static PlayerBulletsNumbers playerBulletsNumbers;
	public static int bulletEnemyDamage = 1;
	public static int currentPlayerLife = 200;
	public static int currentTotalPlayerLife = 200;
	public static Material playerBodyMaterial;
	public static float tiltValue = 1f;
	public static float lookAtSensitivity = 1f;

	// car race
	public static bool showFPSSpeed = false;
	public static bool wantLightColor = false;
	public static bool playInHighPerformance = false;
	public static int tempNumberOfDraggedParts = 0;
	public static int progressiveTrackRoad = 0;
	public static int currentGroundMaterial = 0;
	public static int currentRaceLapsNumber = 1;
	public static int currentRacePerformanceReduction = 0;
	public static int currentAISpeedlevel = 0;
	public static string skyBoxId = "0";
	public static string currentRendererColor = string.Empty;
	public static Material currentPlayerCarColor;
	public static Material currentComputerCarColor;
	public static Vector3 carStartAtPosition = Vector3.zero;

	// the players already rated in this session
	public static List<string> listOfRatedGamesCarRace = new List<string>();
	public static List<string> listOfRatedGamesToyWar = new List<string>();

	// The life values of the player's life dropdown, by index.
	static readonly string[] lifeValues = { "100", "200", "300", "500", "1000" };

	// The first part of the names of the four files that make one FPS level.
	public static string[] gameFileNamePrefixList = {
		getBuildingListFileName(),
		getEnemyListFileName(),
		getPlayerDataFileName(),
		getGeneralSettingsListFileName()
	};

	public static string getBuildingListFileName() { return "bulildingList_"; }
	public static string getEnemyListFileName() { return "enemyList_"; }
	public static string getPlayerDataFileName() { return "playerData_"; }
	public static string getGeneralSettingsListFileName() { return "generalSettingsList_"; }

	public static string getLifeValueFromLifeDropdown(int index)
	{
		return lifeValues[Mathf.Clamp(index, 0, lifeValues.Length - 1)];
	}

	// "rrggbb" to a colour.
	public static Color hexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r, g, b, 255);
	}

	public static string formatTime(float time)
	{
		return CommonStaticData.formatTime(time);
	}

	public static string getRandUniqueIdentifier()
	{
		const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		string id = string.Empty;
		for (int i = 0; i < 16; i++) {
			id += chars[UnityEngine.Random.Range(0, chars.Length)];
		}
		return id + DateTime.Now.Ticks;
	}

	public static Texture getTextureByCountryCode(string countryCode)
	{
		return Resources.Load("flag_" + countryCode, typeof(Texture2D)) as Texture;
	}

	// ---------------------------------------------------------------- server calls

	public static IEnumerator checkInternetConnection(Action<bool> isConnected)
	{
		WWW www = new WWW(serverUrl + "check_connection.php");
		yield return www;
		isConnected(string.IsNullOrEmpty(www.error) && www.text.Contains("OK"));
	}

	public static IEnumerator GetCountryCodeViaIP()
	{
		WWW www = new WWW(serverUrl + "get_country.php");
		yield return www;
		if (string.IsNullOrEmpty(www.error) && www.text.Trim().Length > 0) {
			PlayerPrefs.SetString("countryCode", www.text.Trim());
		} else {
			Debug.Log("GetCountryCodeViaIP error : " + www.error);
		}
	}

	// The text of a general-info message kept on the server; null when the server can't be reached.
	public static IEnumerator getGeneralInfo(GeneralInfoMessage message, Action<string> retValue)
	{
		WWWForm form = new WWWForm();
		form.AddField("message", message.ToString());
		WWW www = new WWW(serverUrl + "get_general_info.php", form);
		yield return www;
		retValue(string.IsNullOrEmpty(www.error) ? www.text : null);
	}

	public static IEnumerator getGameDetailInfo(string detail, Action<string> retValue)
	{
		WWWForm form = new WWWForm();
		form.AddField("detail", detail);
		WWW www = new WWW(serverUrl + "get_game_detail.php", form);
		yield return www;
		retValue(string.IsNullOrEmpty(www.error) ? www.text : null);
	}

	// The nickname check and insert are BBGetNickController's.
	public static IEnumerator postNickname(string nickName, Action<string> retValue)
	{
		return BBGetNickController.postNickname(nickName, retValue);
	}

	// The player's own games; null when there are none or the server can't be reached.
	public static IEnumerator getLocalPlayerGamesList(Action<PlayerGameTableAllRows[]> retValue)
	{
		yield return selectRows(gamesTable, retValue, "name", PlayerPrefs.GetString("PlayerNickName"));
	}

	public static IEnumerator getAllBuildedGames(Action<PlayerGameTableAllRows[]> retValue)
	{
		yield return selectRows(gamesTable, retValue, "isBuilded", "1");
	}

	public static IEnumerator getAllPublishedGames(Action<PlayerGameTableAllRows[]> retValue)
	{
		yield return selectRows(gamesTable, retValue, "isPublished", "1");
	}

	public static IEnumerator getAllPublishedCarRaceGames(Action<PlayerGameTableAllRows[]> retValue)
	{
		yield return selectRows(carRaceTable, retValue);
	}

	public static IEnumerator getAllPublishedToyWarGames(string table, Action<PlayerGameTableAllRows[]> retValue)
	{
		yield return selectRows(table, retValue);
	}

	public static IEnumerator insertNewGame(PlayerGameTableAllRows row, Action<bool> retValue)
	{
		List<string> fields = rowFields(row);
		fields.AddRange(new string[] { "f_isBuilded", "0", "f_isPublished", "0" });
		string reply = null;
		yield return tableRequest("insert", gamesTable, (value) => { reply = value; }, fields.ToArray());
		retValue(reply != null && reply.Contains("OK"));
	}

	// Marks the local player's game level as built; 1 when it was found.
	public static IEnumerator setGameBuilded(string gameName, string gameType, string levelCode, Action<int> retValue)
	{
		yield return updateGame(gameName, gameType, levelCode, retValue, "s_isBuilded", "1");
	}

	// Records the published file of the local player's game level; 1 when it was found.
	public static IEnumerator setPublishedGameFileName(string fileName, string gameName, string gameType, string levelCode, Action<int> retValue)
	{
		yield return updateGame(gameName, gameType, levelCode, retValue, "s_isPublished", "1", "s_es2FileIdentifier", fileName);
	}

	public static IEnumerator setUnPublished(string gameName, string gameType, string levelCode)
	{
		yield return updateGame(gameName, gameType, levelCode, (value) => { }, "s_isPublished", "0", "s_es2FileIdentifier", string.Empty);
	}

	static IEnumerator updateGame(string gameName, string gameType, string levelCode, Action<int> retValue, params string[] set)
	{
		List<string> fields = new List<string> { "w_name", PlayerPrefs.GetString("PlayerNickName"), "w_gameName", gameName, "w_gameType", gameType, "w_levelCode", levelCode };
		fields.AddRange(set);
		string reply = null;
		yield return tableRequest("update", gamesTable, (value) => { reply = value; }, fields.ToArray());
		int updated = 0;
		retValue(reply != null && int.TryParse(reply.Trim(), out updated) && updated > 0 ? 1 : 0);
	}

	// The personal image shown on billboard <id> of a player's game: the image saved on this device
	// (or downloaded with the game); null when there is none.
	public static IEnumerator getTextureForBillboard(string id, string nick, Action<Texture2D> retValue)
	{
		string fileName = nick + "#PersImgId#tmpPersonalImage#" + id + ".png";
		yield return null;
		retValue(ES2.Exists(fileName) ? ES2.LoadImage(fileName) : null);
	}

	public static IEnumerator insertNewCarRaceGame(string fileName, PlayerGameTableAllRows row, Action<bool> retValue)
	{
		yield return insertNewToyWarGame(carRaceTable, fileName, row, retValue);
	}

	public static IEnumerator deleteCarRaceGame(string nick, int levelCode, Action<bool> retValue)
	{
		string reply = null;
		yield return tableRequest("delete", carRaceTable, (value) => { reply = value; }, "w_name", nick, "w_levelCode", levelCode.ToString());
		int deleted = 0;
		retValue(reply != null && int.TryParse(reply.Trim(), out deleted) && deleted > 0);
	}

	// A row of one of the per-game tables (toy war, helicopter, new FPS, dungeon...).
	public static IEnumerator insertNewToyWarGame(string table, string es2FileIdentifier, PlayerGameTableAllRows row, Action<bool> retValue)
	{
		row.es2FileIdentifier = es2FileIdentifier;
		string reply = null;
		yield return tableRequest("insert", table, (value) => { reply = value; }, rowFields(row).ToArray());
		retValue(reply != null && reply.Contains("OK"));
	}

	public static IEnumerator deleteToyWarGame(GameType type, string nick, int levelCode)
	{
		yield return tableRequest("delete", tableOf(type), (value) => { }, "w_name", nick, "w_levelCode", levelCode.ToString());
	}

	// The per-game table of each kind of game, as the games lists name them.
	static string tableOf(GameType type)
	{
		switch (type) {
		case GameType.TOYWAR: return "playerstoywargames";
		case GameType.FLAPPY: return "playersflappygames";
		case GameType.BEAR: return "playersbeansgames";
		case GameType.NEWFPSDESERT: return "newfps_forest";
		case GameType.NEWFPSISLE: return "newfps_isle";
		case GameType.HELY3D: return "playersheli3dgame";
		case GameType.DUZOMBI: return "zombi_dun";
		case GameType.CARRACE: return carRaceTable;
		default: return gamesTable;
		}
	}

	// One vote (stars) for a player's game of one kind.
	public static IEnumerator setRatingValue(string nick, string kind, GameType gameType, int value)
	{
		yield return tableRequest("insert", ratingsTable, (reply) => { }, "f_nick", nick, "f_kind", kind, "f_gameType", gameType.ToString(), "f_value", value.ToString());
	}

	// Deletes the local player's rows of one game level; 1 when the server carried the delete out,
	// matched rows or not (a multilevel game is deleted level by level, 0 to 6).
	public static IEnumerator deleteGame(string gameName, string gameType, string levelCode, Action<int> retValue)
	{
		string reply = null;
		yield return tableRequest("delete", gamesTable, (value) => { reply = value; },
			"w_name", PlayerPrefs.GetString("PlayerNickName"), "w_gameName", gameName, "w_gameType", gameType, "w_levelCode", levelCode);
		int deleted = 0;
		retValue(reply != null && int.TryParse(reply.Trim(), out deleted) ? 1 : 0);
	}

	// The number of votes for one player's game of one kind, and the stars of their average.
	public static IEnumerator getRatingValue(string nick, string typeText, GameType gameType, Action<RatingData> retValue)
	{
		RatingData data = new RatingData();
		List<Dictionary<string, string>> votes = null;
		yield return tableRequest("select", ratingsTable, (value) => { votes = parseRows(value); }, "w_nick", nick, "w_kind", typeText);
		if (votes != null && votes.Count > 0) {
			float total = 0;
			foreach (Dictionary<string, string> vote in votes) {
				float v = 0;
				float.TryParse(vote.ContainsKey("value") ? vote["value"] : "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v);
				total += v;
			}
			data.ratedNumber = votes.Count;
			data.sprite = Resources.Load<Sprite>("rating_" + Mathf.RoundToInt(total / votes.Count));
		}
		retValue(data);
	}

	public static IEnumerator insertNewApkrequest(string table, string es2FileIdentifier, string email, PlayerGameTableAllRows row, Action<bool> retValue)
	{
		List<string> fields = rowFields(row);
		fields.Add("f_es2FileIdentifier"); fields.Add(es2FileIdentifier);
		fields.Add("f_email"); fields.Add(email);
		string reply = null;
		yield return tableRequest("insert", table, (value) => { reply = value; }, fields.ToArray());
		retValue(reply != null && reply.Contains("OK"));
	}

	// A copy of the texture scaled to the given size (nearest pixel).
	public static Texture2D Resize(Texture2D source, int newWidth, int newHeight)
	{
		Texture2D result = new Texture2D(newWidth, newHeight, TextureFormat.RGBA32, false);
		for (int y = 0; y < newHeight; y++) {
			for (int x = 0; x < newWidth; x++) {
				result.SetPixel(x, y, source.GetPixel(x * source.width / newWidth, y * source.height / newHeight));
			}
		}
		result.Apply();
		return result;
	}

	// ---------------------------------------------------------------- tables on the server

	// Posts one request to the server's table store; the reply text, or null on a failure.
	static IEnumerator tableRequest(string action, string table, Action<string> retValue, params string[] fields)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action);
		form.AddField("table", table);
		for (int i = 0; i + 1 < fields.Length; i += 2) {
			form.AddField(fields[i], fields[i + 1]);
		}
		WWW www = new WWW(serverUrl + "table.php", form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log("table " + action + " " + table + " error : " + www.error);
			retValue(null);
		} else {
			retValue(www.text);
		}
	}

	// The rows of a table that have the given column values; null when none or on a failure.
	static IEnumerator selectRows(string table, Action<PlayerGameTableAllRows[]> retValue, params string[] where)
	{
		string[] fields = new string[where.Length];
		for (int i = 0; i + 1 < where.Length; i += 2) {
			fields[i] = "w_" + where[i];
			fields[i + 1] = where[i + 1];
		}
		List<Dictionary<string, string>> rows = null;
		yield return tableRequest("select", table, (value) => { rows = parseRows(value); }, fields);
		if (rows == null || rows.Count == 0) {
			retValue(null);
			yield break;
		}
		PlayerGameTableAllRows[] result = new PlayerGameTableAllRows[rows.Count];
		for (int i = 0; i < rows.Count; i++) {
			object row = new PlayerGameTableAllRows();
			foreach (FieldInfo f in typeof(PlayerGameTableAllRows).GetFields()) {
				f.SetValue(row, rows[i].ContainsKey(f.Name) ? rows[i][f.Name] : string.Empty);
			}
			result[i] = (PlayerGameTableAllRows)row;
		}
		retValue(result);
	}

	// The insert fields ("f_<column>", value) of a row.
	static List<string> rowFields(PlayerGameTableAllRows row)
	{
		List<string> fields = new List<string>();
		foreach (FieldInfo f in typeof(PlayerGameTableAllRows).GetFields()) {
			fields.Add("f_" + f.Name);
			fields.Add((string)f.GetValue(row) ?? string.Empty);
		}
		return fields;
	}

	// Rows come one a line, as column=value pairs joined by '&', both URL-encoded.
	static List<Dictionary<string, string>> parseRows(string text)
	{
		if (text == null) {
			return null;
		}
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (string line in text.Split('\n')) {
			if (line.Trim().Length == 0) {
				continue;
			}
			Dictionary<string, string> row = new Dictionary<string, string>();
			foreach (string pair in line.Trim().Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq > 0) {
					row[Uri.UnescapeDataString(pair.Substring(0, eq).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				}
			}
			rows.Add(row);
		}
		return rows;
	}
}
