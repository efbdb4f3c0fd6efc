// Stand-in for the macOS/iOS native bundle: requestOpenFileDialogAndSaveAndResize opens the open-file
// dialog, which picks the picture file named by the setting GAME_OPEN_FILE; the coroutine
// openFileDialogToSaveAndResize waits for that pick and answers null when the file is over 1 MB
// (or missing, or not a picture), and otherwise the picture resized to the asked size.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class BBMacBundleAccess : MonoBehaviour
{
	public void requestOpenFileDialogAndSaveAndResize(float width, float height)
	{
		Debug.Log("BBMacBundleAccess open file dialog " + width + "x" + height + " : " + Environment.GetEnvironmentVariable("GAME_OPEN_FILE"));
		BBMacBundleController.picked = Environment.GetEnvironmentVariable("GAME_OPEN_FILE") ?? "";
	}
}

public static class BBMacBundleController
{
	const long maxBytes = 1024 * 1024;
	// the open dialog's pick, until the coroutine takes it
	internal static string picked;

	public static IEnumerator openFileDialogToSaveAndResize(float width, float height, Action<Texture2D> retValue)
	{
		do yield return null; while (picked == null);
		string path = picked;
		picked = null;
		Texture2D picture = new Texture2D(2, 2);
		if (!File.Exists(path) || new FileInfo(path).Length > maxBytes || !picture.LoadImage(File.ReadAllBytes(path))) {
			retValue(null);
			yield break;
		}
		Texture2D resized = new Texture2D((int)width, (int)height);
		for (int y = 0; y < resized.height; y++)
			for (int x = 0; x < resized.width; x++)
				resized.SetPixel(x, y, picture.GetPixel(x * picture.width / resized.width, y * picture.height / resized.height));
		retValue(resized);
	}
}
