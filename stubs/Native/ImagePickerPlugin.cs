// Stand-in for the native image picker plug-in (gallery and camera) and for the device's picture
// store: the pictures are the PNG/JPG files of the folder named by the setting GAME_PICTURES_DIR
// (default: the "pictures" folder inside the data folder), numbered 1, 2, ... in name order.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class ImagePickerPlugin : MonoBehaviour
{
	Action<string, bool> callback;
	string pickedPath;

	public void SetCallback(Action<string, bool> callback) { this.callback = callback; }
	public void Init() { }

	/// <summary>Picks a picture by its id, as the device's picker answers.</summary>
	public void Pick(string id)
	{
		pickedPath = GetImagePathFromId(id);
		if (callback != null) callback("pick", pickedPath != null);
	}

	public string GetImagePath() { return pickedPath; }

	public string GetImagePathFromId(string id)
	{
		string[] files = DevicePictures.Files();
		int n;
		return int.TryParse(id, out n) && n >= 1 && n <= files.Length ? files[n - 1] : null;
	}
}

static class DevicePictures
{
	internal static string Folder {
		get { return Environment.GetEnvironmentVariable("GAME_PICTURES_DIR") ?? Path.Combine(Application.persistentDataPath, "pictures"); }
	}

	internal static string[] Files()
	{
		if (!Directory.Exists(Folder)) return new string[0];
		string[] kinds = { ".png", ".jpg", ".jpeg" };
		return Directory.GetFiles(Folder).Where(f => kinds.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal).ToArray();
	}
}
