using UnityEngine;
using System.Collections;

/// <summary>
/// Takes the game's icon from the screen for the build (BBGameController). It stays in the global
/// namespace, where it wins over Unity's static UnityEngine.ScreenCapture.
/// </summary>
public class ScreenCapture : MonoBehaviour {

	public int iconSize = 256;
	[HideInInspector]
	public Texture2D iconImage;
	[HideInInspector]
	public string filename = string.Empty;

	public IEnumerator takeScreen ()
	{
		// The pixels can be read only once the frame is drawn.
		yield return new WaitForEndOfFrame();

		int size = Mathf.Min(iconSize, Mathf.Min(Screen.width, Screen.height));
		iconImage = new Texture2D(size, size, TextureFormat.RGB24, false);
		iconImage.ReadPixels(new Rect((Screen.width - size) / 2, (Screen.height - size) / 2, size, size), 0, 0);
		iconImage.Apply();

		// The name the games lists load the player's icon by (BBloadGamesController).
		filename = BBStaticData.creatingGameType.ToString() + "_gameIcon_" + PlayerPrefs.GetString("PlayerNickName") + ".png";
	}
}
