// Stand-in for the asset-bundle scene loader (LoadScenes) and its AssetBundleManager. The scenes
// are built by the player, so a bundle fetched from the web is only downloaded (through WWW, to the
// game server stand-in) before the scene of that name is loaded.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenes : MonoBehaviour
{
	public string sceneAssetBundle;
	public string sceneName;
	public bool useWeb;
	public string webUrl;

	public IEnumerator executeStart()
	{
		if (useWeb) {
			AssetBundles.AssetBundleManager.downLoadProgress = 0f;
			WWW bundle = new WWW(webUrl + sceneAssetBundle);
			yield return bundle;
			if (!string.IsNullOrEmpty(bundle.error)) Debug.LogError("Error downloading bundle " + sceneAssetBundle + ": " + bundle.error);
			AssetBundles.AssetBundleManager.downLoadProgress = 1f;
		}
		yield return SceneManager.LoadSceneAsync(sceneName);
	}
}

namespace AssetBundles
{
	public static class AssetBundleManager
	{
		public static float downLoadProgress;
	}
}
